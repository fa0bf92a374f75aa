/*
 * Tab button that carries one MainPurchaseType. When selected, it asks the MainPurchaseTapManager
 * given through SetInfos to switch to that type.
 */
using UnityEngine;

public class MainPurchaseTapItem : MonoBehaviour
{
	public MainPurchaseType mainPurchaseType;
	private MainPurchaseTapManager mainPurchaseTabManager;

	public void SetInfos (MainPurchaseTapManager mainPurchaseTabManager)
	{
		this.mainPurchaseTabManager = mainPurchaseTabManager;
	}
	
	public void Select ()
	{
		mainPurchaseTabManager.Select (mainPurchaseType);
	}
}
