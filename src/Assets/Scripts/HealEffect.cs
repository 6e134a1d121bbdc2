/*
 * Spawns a heal effect under the UI camera, moving between two slots on the AI or player side, and
 * hands the positions and heal amount to its HealScript.
 */
using UnityEngine;

public class HealEffect : MonoBehaviour {
	public GameObject healEffectPrefab;
	private static HealEffect _instance;

	void Start() {
		_instance = this;
	}

	public static HealEffect GetInstance() {
		return _instance;
	}

	public void InvokHealingEffect(int fromIndex, int toIndex, bool ai, int healAmt) {
		int orignalXPos;
		int origYPos;
		int targetXPos;
		int targetYPos;
		// The side alone picks x, so the effect moves only vertically: 360 for the AI and -400
		// otherwise.
		if (ai) {
			orignalXPos = 360;
			targetXPos = 360;
		} else {
			orignalXPos = -400;
			targetXPos = -400;
		}
		// Slots are 90 units apart going down from y 200, so index 0 is at 200 and index 2 is at
		// 20.
		origYPos = 200 - fromIndex * 90;
		targetYPos = 200 - toIndex * 90;
		GameObject clone = null;
		clone = (GameObject)Instantiate(healEffectPrefab);
		clone.transform.parent = UIManager.GetInstance().GetCamera().transform;
		clone.transform.localScale = new Vector3(1 , 1, 1);
		HealScript script = clone.GetComponent(typeof(HealScript)) as HealScript;
		script.SetStartPosition(orignalXPos, origYPos, targetXPos, targetYPos, toIndex);
		script.SetAttackData(healAmt, ai);
	}
}
