/*
 * A push switch that saves its state as 1 or 0 in PlayerPrefs, under a key that a subclass sets
 * through SetRegistryKey; SetInfos only restores the display from a saved value.
 */
using UnityEngine;

public class CommonSetup : CallSetup
{
	private string regKey = string.Empty;
	
	protected override void PushOnOff()
	{
		base.PushOnOff ();
		SetSprite();
		SetRegistry();
	}
	
	protected void SetRegistryKey(string key)
	{
		regKey = key;
	}

	public override void SetInfos (int pushOnOff)
	{
		pushImgOnOff = pushOnOff == 0;
		// This calls the base PushOnOff rather than this class's override, so restoring the state
		// writes nothing back to PlayerPrefs.
		base.PushOnOff ();
		SetSprite();
	}
	
	protected override void SetRegistry()
	{
		PlayerPrefs.SetInt(regKey, pushImgOnOff ? 1 : 0);
		int result = PlayerPrefs.GetInt(regKey);
	}
}
