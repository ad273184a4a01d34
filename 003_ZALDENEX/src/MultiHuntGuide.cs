/*
 * A guide panel that stays invisible and cannot be closed until its sprite atlas has loaded
 * asynchronously. The component's enabled flag acts as the loading gate. The load callback places
 * two localized sprites, one below the other, makes the panel visible and enables the close
 * button. Closing invokes the callback once and then destroys the object.
 */
using System;

using UnityEngine;
public class MultiHuntGuide : MonoBehaviour
{
    [SerializeField]
    private UIButton _btnClose;
    [SerializeField]
    private UIPanel _pnlDragRoot;
    [SerializeField]
    private UISprite[] m_Sprites;

    private Action m_DidClose;

    public MultiHuntGuide()
    {
    }

    public static MultiHuntGuide Open(Action didClose)
    {
        var dialog = UnityEngine.Object.Instantiate(MCSceneAssets.Load("MultiHunt/Prepare/Parts/UIMultiHuntGuide")) as GameObject;
        var item = dialog.GetComponent<MultiHuntGuide>();
        item.Init(didClose);
        return item;
    }

    private void Init(Action didClose)
    {
        this.m_DidClose = didClose;

        UIButtonExtension.SetEnable(this._btnClose, false);
        this._pnlDragRoot.alpha = 0f;
        // LoadAtlas turns enabled off again right away; it is set back on only once the atlas has
        // arrived.
        this.enabled = true;
        this.LoadAtlas();
    }

    public void LoadAtlas()
    {
        // Blocks onClose until the atlas callback has run.
        this.enabled = false;
        string itemResourceName = "MultiHuntGuide_001";
        ZALDENEXApp.SharedInstance.ItemIconAssets.LoadAtlas(itemResourceName, false, delegate (UIAtlas atlas)
        {
            this.SetAtlas(atlas);
            UIButtonExtension.SetEnable(this._btnClose, true);
            this._pnlDragRoot.alpha = 1f;
            this.enabled = true;
        });
    }

    public void SetAtlas(UIAtlas atlas)
    {
        this.m_Sprites[0].atlas = atlas;
        this.m_Sprites[0].spriteName = Localization.Localize("TEX_MULTIHUNT_100");
        this.m_Sprites[0].MakePixelPerfect();

        this.m_Sprites[1].atlas = atlas;
        this.m_Sprites[1].spriteName = Localization.Localize("TEX_MULTIHUNT_101");
        this.m_Sprites[1].MakePixelPerfect();
        // Places the second sprite directly below the first, offset by the first sprite's y scale.
        this.m_Sprites[1].transform.localPosition = new Vector3(0f, -this.m_Sprites[0].transform.localScale.y);
    }

    private void onClose()
    {
        // Ignores close requests while the atlas is still loading.
        if (!this.enabled)
        {
            return;
        }
        if (this.m_DidClose != null)
        {
            this.m_DidClose();
        }
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public void forceClose()
    {
        this.onClose();
    }

    private void OnDestroy()
    {
        this.m_DidClose = null;
    }
}
