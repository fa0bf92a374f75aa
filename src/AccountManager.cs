/*
 * Keeps the account panel's sprites in step with the login state reported by ExternalInterface and
 * handles the login/logout button. SetImage picks logout or login art for the account row
 * depending on IsLogin, and it also resets the fixed art of the registration row. SetImage runs on
 * enable, on application pause or resume, and two seconds after a logout. When the user is logged
 * in, LoginLogout logs out at once. When logged out, it sends the user to the kids lock popup or
 * straight to login, depending on a stored preference.
 */
using System.Collections;
using UnityEngine;

public class AccountManager : MoreSub
{

    public UISprite accountCharacter;
    public UISprite accountText;
    public UISprite accountButton;
    public UISprite accountBg;
    public UISprite accountBaloon;

    public UISprite registCharacter;
    public UISprite registText;
    public UISprite registButton;
    public UISprite registBg;
    public UISprite registBaloon;

    public void OnEnable()
    {
        SetImage();
    }

    void SetImage()
    {
        UIAtlas mainAtlas = Resources.Load<UIAtlas>("Atlas/Main");
        UIAtlas alarmAtlas = Resources.Load<UIAtlas>("Atlas/Alarm");

        // Only the three account-row sprites depend on login state; the background and balloon
        // sprites below are the same either way.
        if (ExternalInterface.Instance.IsLogin())
        {
            Util.SetSprite(alarmAtlas, accountCharacter, "obj_logout_2");
            Util.SetSprite(mainAtlas, accountText, "txt_logout");
            Util.SetSprite(mainAtlas, accountButton, "obj_logout_1");
        }
        else
        {
            Util.SetSprite(alarmAtlas, accountCharacter, "obj_login_2");
            Util.SetSprite(mainAtlas, accountText, "txt_login");
            Util.SetSprite(mainAtlas, accountButton, "obj_login_1");
        }

        Util.SetSprite(Resources.Load<UIAtlas>("Atlas/EnvSetting"), accountBg, "bt_set_account");
        Util.SetSprite(mainAtlas, accountBaloon, "obj_account_1");

        Util.SetSprite(Resources.Load<UIAtlas>("Atlas/EnvSetting"), registBg, "bt_set_account");
        Util.SetSprite(alarmAtlas, registCharacter, "obj_join_2");
        Util.SetSprite(mainAtlas, registText, "txt_join");
        Util.SetSprite(mainAtlas, registButton, "obj_join_1");
        Util.SetSprite(mainAtlas, registBaloon, "obj_account_1");
    }

    /// <summary>
    /// Unity calls this both when the app pauses and when it resumes, so returning from an external
    /// screen refreshes the login art.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        SetImage();
    }

    public void LoginLogout()
    {
        if (ExternalInterface.Instance.IsLogin())
        {
            ExternalInterface.Instance.LogOut();
            ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.YOU_PORORO_LOGOUT);
            // The account row is redrawn after a two-second wait through the LoginLogOut
            // coroutine, not straight after LogOut.
            StartCoroutine(LoginLogOut());
        }
        else
        {
            // A nonzero pLockOnOff preference means the kids lock must be passed before login
            // starts; it reads 0 when the key was never set.
            int pLockOnOff = PlayerPrefs.GetInt("pLockOnOff", 0);
            if (pLockOnOff != 0)
            {
                moreManager.OpenKidsLockSelectionPopup(kidsLockType.login);
            }
            else
            {
                moreManager.PororoTVLogin();
            }

        }
    }

    IEnumerator LoginLogOut()
    {
        yield return new WaitForSeconds(2);
        SetImage();
    }

    public void RegistPororoTV()
    {
        ExternalInterface.Instance.RegistPororoTV();
    }

    /// <summary>
    /// Switches only the account row to logout art and does not query IsLogin; the registration row
    /// is left as it is.
    /// </summary>
    public override void LoginSuccessForIOS()
    {
        UIAtlas alarmAtlas = Resources.Load<UIAtlas>("Atlas/Alarm");
        UIAtlas mainAtlas = Resources.Load<UIAtlas>("Atlas/Main");
        Util.SetSprite(alarmAtlas, accountCharacter, "obj_logout_2");
        Util.SetSprite(mainAtlas, accountText, "txt_logout");
        Util.SetSprite(mainAtlas, accountButton, "obj_logout_1");
    }

    public void LogOutSuccessForIOS()
    {
        StartCoroutine(LoginLogOut());
    }
}
