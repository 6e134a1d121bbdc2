// Stand-in for Unity's WWW (no network here): placeholder until the data-server stand-in is written.
namespace UnityEngine {
	public class WWW {
		public bool isDone => true;
	}
}
