/*
 * Holds references to the diamond store's item grid and its first purchase item.
 */
using UnityEngine;

public class JMPurchaseDiamondWindow : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public UIGrid itemsGrid;

	public GameObject firstPurchaseItemObj;
}
