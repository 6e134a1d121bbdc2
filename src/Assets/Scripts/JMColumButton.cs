/*
 * Each frame, shows button3Obj while PurchaseTotalTimes is zero or less, and shows button4Obj once
 * it is positive.
 */
using UnityEngine;

public class JMColumButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		if (GameEngine.GetInstance().PurchaseTotalTimes <= 0)
		{
			this.button3Obj.SetActive(true);
			this.button4Obj.SetActive(false);
		}
		else
		{
			this.button3Obj.SetActive(false);
			this.button4Obj.SetActive(true);
		}
	}

	public GameObject button3Obj;

	public GameObject button4Obj;
}
