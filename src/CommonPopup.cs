/*
 * Base for popups. SetPopupManager registers the popup with a PopupManager, and Close reverses
 * that by decrementing the open count, removing and destroying the object and unloading unused
 * assets. Textures load asynchronously from the image cache. Each starts at alpha 0 and is
 * assigned and sized once its image arrives, and the first SetTexture load plays the popup's
 * sound. The SetTextures coroutine loads a batch one image at a time, and ShowSprites fades the
 * sprite panel in after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CommonPopup : MonoBehaviour {

    protected PopupManager manager;

    public UITexture background;
    public UIPanel sprites;
    public float spritesShowDelay;

    public AudioClip audioClip;
    

    public bool isRemovablePopup = true;

    private bool soundPlay = true;

    protected void SetPopupManager(PopupManager popupManager) {

        // A null manager is ignored, and the popup stays unregistered.
        if (popupManager == null) {
            return;
        }

        manager = popupManager;
        manager.AddPopup(gameObject);
    }

    protected void SetBackground(string bgPath) {
        SetTexture(background, bgPath);
    }

    protected void ShowSprites() {

        // Skips when there is no panel or it is already fully shown; otherwise the panel is hidden
        // and the fade starts.
        if (sprites == null || sprites.alpha == 1) {
            return;
        }

        sprites.alpha = 0;
        StartCoroutine(FadeInSprites());
    }

    private void PlaySound() {

        if (audioClip == null) {
            return;
        }

        // A new AudioSource is added on each call, and a panLevel of 0 makes it play as 2D sound.
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.panLevel = 0;
        source.clip = audioClip;
        source.Play();
    }

    private IEnumerator FadeInSprites() {
        yield return new WaitForSeconds(spritesShowDelay);

        // Adds 0.05 per frame after the delay, so a fade from 0 takes about 20 frames.
        while (sprites.alpha < 1) {
            yield return null;
            sprites.alpha += 0.05f;
        }
        
    }

    protected void SetTexture(UITexture texture, string imagePath) {
        texture.alpha = 0;

        Util.GetCacheImage(imagePath, value => {
            texture.mainTexture = value;

            // soundPlay is cleared after the first completed load, so a popup that sets several
            // textures plays its sound once.
            if (soundPlay) {
                PlaySound();
                soundPlay = false;
            }

            Util.SetImage(texture);
            
            texture.MakePixelPerfect();
        });
    }
    
    /// <summary>
    /// Loads in dictionary order and polls every 0.5 s until the current image's callback sets
    /// isLoadEnd, so the next load starts only after the previous one has arrived.
    /// </summary>
    protected IEnumerator SetTextures(Dictionary<string, UITexture> textureDic) {

        foreach (KeyValuePair<string, UITexture> kvp in textureDic) {

            UITexture texture = kvp.Value;
            string imagePath = kvp.Key;

            texture.alpha = 0;

            bool isLoadEnd = false;

            Util.GetCacheImage(imagePath, value => {
                texture.mainTexture = value;
                Util.SetImage(texture);
                texture.MakePixelPerfect();
                isLoadEnd = true;
            });

            while (!isLoadEnd) {
                yield return new WaitForSeconds(0.5f);
            }
        }
        yield return null;
    }

    public virtual void Close() {
        // Relies on manager having been set by SetPopupManager.
        manager.OpenedPopupCount--;
        manager.RemovePopup(gameObject);
        DestroyObject(gameObject);
        Resources.UnloadUnusedAssets();
    }
}
