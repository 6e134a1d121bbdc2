/*
 * Spawns a projectile effect that flies between two row positions, with one prefab per cube
 * element type. Both public Invoke methods with a damage value feed into InvokeAttackingEffectExt.
 * It picks the direction from the magic flag and derives start and end heights from the row
 * indices. It then parents the new object to the UI camera and hands the positions and damage data
 * to its BuletScript.
 */
using UnityEngine;

public class AttackEffect : MonoBehaviour {
	public GameObject attackEffectFirePrefab;
	public GameObject attackEffectWaterPrefab;
	public GameObject attackEffectMetalPrefab;
	public GameObject attackEffectStonePrefab;
	public GameObject attackEffectWoodPrefab;
	public GameObject attackEffectBlackPrefab;
	public GameObject attackEffectLightPrefab;
	
	/// <summary>
	/// Set in Start, so GetInstance returns null until an AttackEffect has started, and the most
	/// recently started one replaces any earlier one.
	/// </summary>
	static AttackEffect _instance;

	// Use this for initialization
	void Start () {
		_instance = this;
	}

	public static AttackEffect GetInstance()
	{
		return _instance;
	}

	void InvokeAttackingEffectExt(int fromIndex, int toIndex, int type, bool magic, int damageAmt)
	{
		int startX;
		int startY;
		int endX;
		int endY;
		
		// Magic shots go from x -435 to 380; otherwise the same two values are swapped so the
		// effect flies the other way.
		if (magic)
		{
			startX = -435;
			endX = 380;		
		}
		else
		{
			startX = 380;		
			endX = -435;
		}
		
		// Rows are 90 units apart below a top of 200: index 0 gives y 200, index 2 gives y 20.
		startY = 200 - fromIndex * 90;
		endY = 200 - toIndex * 90;
		
		GameObject buletObject = null;
		switch (type){
		case (int)GameConstants.CUBE_FIRE:
			buletObject = (GameObject)GameObject.Instantiate (attackEffectFirePrefab);
			break;
		case (int)GameConstants.CUBE_WATER:
			buletObject = (GameObject)GameObject.Instantiate (attackEffectWaterPrefab);
			break;
		case (int)GameConstants.CUBE_METAL:
			buletObject = (GameObject)GameObject.Instantiate (attackEffectMetalPrefab);
			break;
		case (int)GameConstants.CUBE_WOOD:
			buletObject = (GameObject)GameObject.Instantiate (attackEffectWoodPrefab);
			break;
		case (int)GameConstants.CUBE_STONE:
			buletObject = (GameObject)GameObject.Instantiate (attackEffectStonePrefab);
			break;
		case (int)GameConstants.CUBE_BLACK:
			buletObject = (GameObject)GameObject.Instantiate (attackEffectBlackPrefab);
			break;
		case (int)GameConstants.CUBE_LIGHT:
			buletObject = (GameObject)GameObject.Instantiate (attackEffectLightPrefab);
			break;
		}
		// A type with no matching case spawns nothing and the call ends without error.
		if (buletObject == null)
				return;
		
        // Reparenting makes the coordinates above local to the camera, and localScale is then
        // forced back to 1 because setting a parent keeps world scale.
        buletObject.transform.parent = UIManager.GetInstance().GetCamera().transform;
		buletObject.transform.localScale = new Vector3(1, 1, 1);

		
		BuletScript buletScript = buletObject.GetComponent(typeof(BuletScript)) as BuletScript;
		buletScript.SetStartPosition(startX, startY, endX, endY, toIndex);
		
		buletScript.SetAttackData(damageAmt, magic,type);
	}

	public void InvokeAttackingEffect(int fromIndex, int toIndex, int type, int damageValue)
	{
		InvokeAttackingEffectExt(fromIndex, toIndex, type, true, damageValue);
	}

	public void InvokeBeAttackingEffect(int fromIndex, int toIndex, int type, int damageValue)
	{
		InvokeAttackingEffectExt(fromIndex, toIndex, type, false, damageValue);
	}

	public void InvokeAttackEffect(int index, int type)
	{

	}

	public void InvokeBeAttackEffect(int index, int type)
	{
	}
}
