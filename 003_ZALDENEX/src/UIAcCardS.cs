/*
 * Wraps the card selection screen (AJUICardSelect) in a device-contents window. Each static opener
 * instantiates a placeholder prefab, attaches this component and opens the selection screen in one
 * of two modes, then forces a partial garbage collection and unloads unused assets. Picking a card
 * or finding the list empty both lead to Btn_Return, which changes the layout, disposes the
 * selection screen and raises DidReturn. The send-select mode also pushes a cursor, which must be
 * popped exactly once.
 */
using UnityEngine;

public class UIAcCardS : IUIAcDeviceContents
{
    public System.Action DidReturn;
    public System.Action DidEnter;

    private bool m_isPushCursor;

    /// <summary>
    /// 「カード情報を送る」「カード情報を要求する」
    /// </summary>
    public static UIAcCardS Open(AJUICardSelect.EOpenTarget target)
    {
        GameObject obj = Instantiate(MCSceneAssets.Load(AccessDefine.PrefabRoot + "UIDummy")) as GameObject;
        UIAcCardS com = obj.AddComponent<UIAcCardS>();
        com.Init(target);

        System.GC.Collect(1);
        Resources.UnloadUnusedAssets();

        return com;
    }

    /// <summary>
    /// 「カード情報フィッティング」
    /// </summary>
    public static UIAcCardS OpenSendSelect(AttachmentInfo[] list)
    {
        GameObject obj = Instantiate(MCSceneAssets.Load(AccessDefine.PrefabRoot + "UIDummy")) as GameObject;
        UIAcCardS com = obj.AddComponent<UIAcCardS>();
        com.Init(list);

        System.GC.Collect(1);
        Resources.UnloadUnusedAssets();

        return com;
    }

    private void Init(AJUICardSelect.EOpenTarget target)
    {
        AJUICardSelect ajui = AJUICardSelect.Open(target);
        // DidEnter is raised before Btn_Return, so listeners see the choice before DidReturn
        // fires.
        ajui.DidEnter += () =>
        {
            if (DidEnter != null) DidEnter();
            Btn_Return();
        };

        ajui.DidEmpty += () =>
        {
            //表示カードなし
            Btn_Return();
        };
        
		if( target == AJUICardSelect.EOpenTarget.eSend )
		{
			SetInfoText("RECENT_FIX_MESSAGE_024", true);
		}
		else
		{
			SetInfoText("RECENT_FIX_MESSAGE_020", true);
		}
    }

    private void Init(AttachmentInfo[] list)
    {
        // Pushed here and popped on selection. m_isPushCursor records whether the pop is still
        // owed, so OnDestroy can balance it if the window closes some other way.
        PSP2KeyInput.PushCurrentCursor();
        m_isPushCursor = true;
        AJUICardSelect ajui = AJUICardSelect.OpenSendSelect(list);
        ajui.DidEnter += () =>
        {
            PSP2KeyInput.PopCurrentCursor();
            m_isPushCursor = false;
            if (DidEnter != null) DidEnter();
            Btn_Return();
        };
        SetInfoText("RECENT_FIX_MESSAGE_024", true);
    }

    protected override void SelfDispose()
    {
        DidReturn = null;
        DidEnter = null;
        base.SelfDispose();
    }

    protected override void Btn_Return()
    {
        ChangeLayout(false, () =>
        {
            // This finds whichever AJUICardSelect exists in the scene, which is the one opened in
            // Init when it is the only instance.
            var ajui = FindObjectOfType(typeof(AJUICardSelect)) as AJUICardSelect;
            ajui.Dispose();
            if (DidReturn != null) DidReturn();
        });
	}
	
	protected override void OnDestroy()
	{
        if (m_isPushCursor)
        {
            PSP2KeyInput.PopCurrentCursor();
        }
		base.OnDestroy();
	}
}
