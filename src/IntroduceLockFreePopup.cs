/*
 * Shows or hides the popup by toggling its own GameObject.
 */
using UnityEngine;

public class IntroduceLockFreePopup : CommonMessagePopup {

    void HideMenu()   {
        gameObject.SetActive(false);
    }

    public void ShowMenu()    {
        gameObject.SetActive(true);
    }
}
