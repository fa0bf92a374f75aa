/*
 * When enabled, reads both flags from PlayerPrefs (lock defaults to 0, music to 1) and pushes them
 * to the two option panels. It shows the lock panel unless Util.IsAppleMarket is true.
 */
using UnityEngine;
public class SetupManager : MoreSub
{
	public const string BGM_ON_OFF		= "bgmOnOff";
	public const string PLOCK_ON_OFF	= "pLockOnOff";
	
	public UILabel versionInfo;
	public BGMOptionSetup bgmOptionSetup;
	public PLockOptionSetup pLockOptionSetup;
		
	public const int PURCHASE_LOCK_DEFALUT = 0;
	
	public override void SetManager(MoreManager moreManager)
	{
		base.SetManager(moreManager);
	}
	
	void OnEnable()
	{
		SetInfos();
	}
	
	private void SetInfos()
	{
		int pLockFlag	 = PlayerPrefs.GetInt(PLOCK_ON_OFF, PURCHASE_LOCK_DEFALUT);
		int bgmFlag		 = PlayerPrefs.GetInt(BGM_ON_OFF, 1);		
		
		// This also re-saves the flag and calls AppManager.PlayBgm each time the panel is enabled.
		bgmOptionSetup.SetInfos(bgmFlag);
		pLockOptionSetup.SetInfos(pLockFlag);		
		
		if(!Util.IsAppleMarket())
		{	
			NGUITools.SetActive(pLockOptionSetup.gameObject, true);
		}
	}
}
