/*
 * Points every UIAnchor on this same GameObject, not on its children, at the given camera for
 * positioning.
 */
using UnityEngine;

public class UIMHPlayerBase : MonoBehaviour
{
    public void OverrideAnchor( Camera target )
    {
        // アンカー情報のカメラを再設定.
        UIAnchor[] anchorComponents = GetComponents<UIAnchor>();

        foreach( UIAnchor anchor in anchorComponents )
        {
            anchor.uiCamera = target;
        }
    }
}
