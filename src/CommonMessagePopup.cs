/*
 * Message popup base that adds close and OK buttons and a message texture, loaded together with
 * the background through SetTextures.
 */
using UnityEngine;

public class CommonMessagePopup : CommonPopup {

    public UISprite closeBtn;
    public UISprite okBtn;

    public UITexture message;

    protected void SetTextures(string bgPath, string msgPath) {
        SetBackground(bgPath);
        SetTexture(message, msgPath);
    }

    protected virtual void CommonOk() { }

    

    
}
