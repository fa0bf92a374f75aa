/*
 * Base class for the screens of the More menu. MoreManager must set the manager through SetManager
 * before Back is called; OpenMoreSub activates the object only when the requested type equals its
 * own moreType.
 */
using UnityEngine;

public abstract class MoreSub : MonoBehaviour
{
	public MoreType moreType;
	protected MoreManager moreManager;
	
	public virtual void SetManager(MoreManager moreManager)
	{
		this.moreManager = moreManager;		
	}
	
	protected virtual void Back()
	{
		// The screen is removed from the AppManager's record before the main screen opens.
		moreManager.RemoveMoreType(moreType);
		moreManager.OpenMoreSub(MoreType.Main);
	}
	
	public void OpenMoreSub(MoreType moreType)
	{
		gameObject.SetActive(this.moreType == moreType);
	}

	public virtual void LoginSuccessForIOS()
	{
		
	}
}
