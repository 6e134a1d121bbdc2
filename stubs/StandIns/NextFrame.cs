// Not a stand-in of its own: runs a service stand-in's answer in the next frame of the engine, as a network service
// answers later than the call (so an answer that makes the caller ask again does not recurse).
using System;
using UnityEngine;

namespace StandIns {
	class NextFrame : MonoBehaviour {
		Action answer;

		internal static void Run(Action answer) {
			new GameObject("NextFrame").AddComponent<NextFrame>().answer = answer;
		}

		void Update() {
			Destroy(gameObject);
			answer();
		}
	}
}
