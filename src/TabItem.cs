/*
 * Passes a tap to the Toggle that Toggle.Awake registers through SetManager.
 */
using UnityEngine;

public class TabItem : MonoBehaviour {

	protected Toggle manager;
	
	public void SetManager(Toggle manager)
	{
		this.manager = manager;
	}
	
	public void Select()
	{
		manager.Select(this);
	}
}
