/*
 * Abstract base for panel managers: subclasses must handle call, pick-up, hang-up and menu
 * opening, get the AppManager via SetAppManager, and inherit empty defaults for the other
 * callbacks; OpenMenu with a MoreType ignores it and forwards.
 */
using UnityEngine;


public abstract class BasePanelManager : MonoBehaviour {

	protected AppManager appManager;

	public virtual void SetAppManager(AppManager appManager) {
		this.appManager = appManager;
	}

	public abstract void PororoCall(CTPororoPhone character);
	public abstract void PickUp();
	public abstract void HangUp(MenuType menuType);
	public virtual void OpenMenu(MenuType menuType, MoreType moreType) {
		OpenMenu(menuType);
	}
	public abstract void OpenMenu(MenuType menuType);
	public virtual void ZipEnd(bool isSuccess, string id) {}
	public virtual void Refresh() {}
	public virtual void LoginSuccessForIOS() {}
	public virtual void NoUseIcloudEnd(string s) {}

}
