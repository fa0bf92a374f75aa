/*
 * A news push switch whose state is saved under the "PushOnOff" key, which CallSetupManager reads
 * as PUSH_ON_OFF.
 */
using UnityEngine;

public class NewsSetup : CommonSetup
{
	public override void SetInfos (int pushOnOff)
	{
		// The key must be set before the base SetInfos runs, so that later toggles save under it.
		SetRegistryKey("PushOnOff");
		base.SetInfos (pushOnOff);		
	}
}
