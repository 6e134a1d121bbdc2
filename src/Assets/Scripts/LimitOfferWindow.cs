/*
 * Shows a limited-time offer. Start fills the seven count labels once with quantities from
 * LimitTimeProductManager, and every frame the remaining-time label is refreshed.
 */
using UnityEngine;
/// <summary>
/// limit offer window class
/// </summary>
public class LimitOfferWindow : MonoBehaviour {
	public GameObject item1Obj;
	public GameObject item2Obj;
	public GameObject item3Obj;
	public GameObject item4Obj;
	public GameObject item5Obj;
	public GameObject item6Obj;
	public GameObject item7Obj;
	
	public UILabel itemCountLabel1;
	public UILabel itemCountLabel2;
	public UILabel itemCountLabel3;
	public UILabel itemCountLabel4;
	public UILabel itemCountLabel5;
	public UILabel itemCountLabel6;
	public UILabel itemCountLabel7;
	
	public UILabel timeLabel;
	
	// Use this for initialization
	void Start () {
		int boostNum1;
		int boostNum2;
		int boostNum3;
		int boostNum4;
		int boostNum5;
		int boostNum6;
		int boostNum7;
		
		// The seven out values map in order to itemCountLabel1 through itemCountLabel7. Each is
		// shown with a leading plus sign, so 3 becomes "+3".
		LimitTimeProductManager.GetInstance().GetOfferNums(
			out boostNum1, out boostNum2, out boostNum3, out boostNum4, out boostNum5, out boostNum6, out boostNum7);
		
		itemCountLabel1.text = "+" + boostNum1;
		itemCountLabel2.text = "+" + boostNum2;
		itemCountLabel3.text = "+" + boostNum3;
		itemCountLabel4.text = "+" + boostNum4;
		itemCountLabel5.text = "+" + boostNum5;
		itemCountLabel6.text = "+" + boostNum6;
		itemCountLabel7.text = "+" + boostNum7;
	}
	
	// Update is called once per frame
	void Update () {
		// This is rewritten every frame, so the label follows the manager's countdown without any
		// timer of its own.
		timeLabel.text = LimitTimeProductManager.GetInstance().GetTimeLeftString();
	}
}
