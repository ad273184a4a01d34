/*
 * Shows or hides a frame sprite by setting its alpha to 1 or 0; the UISprite on this object is
 * looked up on first use and cached.
 */
using UnityEngine;

public class IconFrameApply : MonoBehaviour
{
    private UISprite m_Frame;
    private readonly float DISABLE = 0;
    private readonly float ENABLE = 1;

    //--------------------------------------------------------------
    // 公開メソッド
    //--------------------------------------------------------------

    public void SwitchDisp(bool isDisp)
    {
        if (this.m_Frame == null)
        {
            this.m_Frame = this.gameObject.GetComponent<UISprite>();
        }
        this.m_Frame.alpha = isDisp ? ENABLE : DISABLE;
    }
}
