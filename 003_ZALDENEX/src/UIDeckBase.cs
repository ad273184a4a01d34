/*
 * Base for deck UI panels; for either button type, it tints every child sprite white when enabled
 * and gray when disabled.
 */
using UnityEngine;

public abstract class UIDeckBase : MCView {
    protected void SetButtonColor(UIButton button, bool bEnabled) {
        UISprite[] sprites = button.GetComponentsInChildren<UISprite>();
        foreach(UISprite Sprite in sprites) {
            Sprite.color = (bEnabled)? Color.white : Color.gray;
        }
    }

    protected void SetButtonColor(UIImageButton button, bool bEnabled) {
        UISprite[] sprites = button.GetComponentsInChildren<UISprite>();
        foreach (UISprite Sprite in sprites) {
            Sprite.color = (bEnabled) ? Color.white : Color.gray;
        }
    }
}
