/*
 * One row of the present dialog for a single friend. Create instantiates the row prefab and
 * removes its UIPanel, so the row draws in the dialog's panel. Init fills in the name, icon and
 * present count and wires the present button to Btn_Present, which asks the current hunt result
 * scene to send a present to that friend.
 */
using UnityEngine;

public class HRUIPresentList : MonoBehaviour
{
	SceneHuntResult		m_Scene;
    ZALDENEX.FriendInfo		m_FriendInfo;
    UILabel				m_Label_Name;
    UILabel				m_Label_Present;

	[SerializeField]
	private PSP2CursorBase	cursor			= null;
	[SerializeField]
	private GameObject		infoIconAnchor	= null;

    public static HRUIPresentList Create(ZALDENEX.FriendInfo info)
    {
        GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("HuntResult/List/FriendList")) as GameObject;
        UIPanel	panel = obj.transform.GetComponentInChildren<UIPanel>();
        if(panel != null)
        {
            GameObject.Destroy(panel);
        }
        HRUIPresentList scr = obj.GetComponent<HRUIPresentList>();
        scr.Init(info);
        return scr;
    }

	public void Dispose()
    {
        GameObject.Destroy(gameObject);
    }

    public void Init(ZALDENEX.FriendInfo info)
    {
		m_Scene = GameMng.Inst.ThisScene<SceneHuntResult>();
		m_FriendInfo = info;
		m_Label_Name = transform.FindChild( "Label_Name" ).gameObject.GetComponent<UILabel>();
		m_Label_Present = transform.FindChild( "Label_Prezent" ).gameObject.GetComponent<UILabel>();
		GameObject btnPresent = transform.FindChild( "Button_Present" ).gameObject;
        UIButtonMessage btnMes = UtilBtn.AttachBtnMes(btnPresent, this.gameObject, "Btn_Present");
        // The button stays disabled until the dialog finishes opening.
        btnMes.SetEnable(false);

        m_Label_Name.text = m_FriendInfo.PlayerName;
        // This name drives the grid's name sort. Subtracting from the max values makes higher
        // present counts, and then later registration dates, give smaller numbers that come first,
        // as long as the numbers keep the same width.
        gameObject.name = (int.MaxValue - m_FriendInfo.PresentHuntCount) + "_reg_" + (ulong.MaxValue - info.RegisterDate).ToString();
        AvatarInfo avatar = AvatarInfo.GetInfoByID(info.IconId);
        UISprite sprite = transform.FindChild("Sprite_Face").gameObject.GetComponent<UISprite>();
        ZALDENEXApp.SharedInstance.CharaAssets.LoadIcon(sprite, avatar.ThumbTexName );

        m_Label_Present.text = info.PresentHuntCount.ToString();
    }

    public void ResetComponent()
    {
        UIPanel uiPanel = GetComponent<UIPanel>();
        if(uiPanel != null)
        {
            GameObject.Destroy(uiPanel);
        }
    }

    void Start()
    {

    }

    void Btn_Present()
    {
		m_Scene.FriendPresentHunt( m_FriendInfo.PlayerId );
    }
}
