/*
 * Purchase popup whose StartDownload only closes it and starts no download.
 */
using UnityEngine;

public class ContentsBuyDualPopup : BaseBuyPopup {



    public override void StartDownload() {

        Close();
    }

}
