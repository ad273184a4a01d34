/*
 * Fills this object's UISprite with an icon once the app has finished starting: the player's own
 * avatar, another avatar chosen by temp ID or number, or a quest icon. Update runs a small state
 * machine. eApplying requests the load, eScaling waits for the atlas to arrive when AUTO_SCALING
 * is on, and eApplied does nothing until Reset returns the state to eApplying.
 */
using UnityEngine;

public class CharaIconLoadApply : MonoBehaviour
{
    public bool MY_CHARA = true;
    public int CHARA_NO;
    public int CHARA_TEMP_ID;
    public bool QUEST_ICON;                                         // クエストアイコンか
    public bool QUEST_HUNT;                                         // 討伐クエストアイコンか
    public QuestDefine.EQuestCategory QUEST_CATEGORY;               // クエストカテゴリー
    public bool AUTO_SCALING = false;                               // 自動で1倍のビットマップフォントに変える
    
    enum EState
    {
        eApplying,
        eScaling,
        eApplied,
    }

    private EState m_State = EState.eApplying;

    public void Reset()
    {
        // The next Update requests the icon again.
        this.m_State = EState.eApplying;

    }

    // Use this for initialization
    private void Start()
    {
        this.m_State = EState.eApplying;
    }

    public void forcedUpdate()
    {
        // Runs one state step immediately instead of waiting for the next frame.
        Update();
    }

    // Update is called once per frame
    private void Update()
    {
        if (this.m_State == EState.eScaling)
        {
            UISprite loaded = this.gameObject.GetComponent<UISprite>();
            // Polled every frame until an atlas has been assigned.
            if (loaded.atlas != null)
            {
                ToDefaultWidth(loaded);
                this.m_State = EState.eApplied;
            }
            return;
        }

        if (this.m_State == EState.eApplying &&
            ZALDENEXApp.SharedInstance.IsStartEnd)
        {
            UISprite icon = this.gameObject.GetComponent<UISprite>();
            // Cleared so that the check after the load can tell whether LoadIcon set an atlas
            // immediately.
            icon.atlas = null;

            if (this.QUEST_ICON == false)
            {
                AvatarInfo info = null;

                if (MY_CHARA == true)
                {
                    info = AvatarInfo.GetInfoByID(AppMng.Inst.GameMng.PlayerInfo.PlayerIcon);
                }
                else
                {
                    // A positive temp ID takes precedence over the number.
                    if (this.CHARA_TEMP_ID > 0)
                    {
                        info = AvatarInfo.GetInfoByID(this.CHARA_TEMP_ID);
                    }
                    else
                    {
                        info = AvatarInfo.GetInfoByNo(this.CHARA_NO);
                    }
                }

                string path = info.ThumbTexName;
                ZALDENEXApp.SharedInstance.CharaAssets.LoadIcon(icon, path);
            }
            else
            {
                string path = LocalizeName.QuestIcon(QUEST_HUNT, QUEST_CATEGORY);
                ZALDENEXApp.SharedInstance.CharaAssets.LoadIcon(icon, path);
            }

            // A still-empty atlas means the icon isn't there yet, so scaling is deferred to the
            // eScaling polling.
            if (AUTO_SCALING && icon.atlas == null)
            {
                this.m_State = EState.eScaling;
                return;
            }

            if (AUTO_SCALING)
            {
                ToDefaultWidth(icon);
            }

            this.m_State = EState.eApplied;
        }
    }

    /// <summary>
    /// MakePixelPerfect changes the scale, and the relative change in x is then applied again in
    /// the opposite direction to both axes, giving a factor of 2 − cur/prev. For example, with prev
    /// 100 and a pixel-perfect 80, temp is 0.2 and x becomes 96. Z is set to 1.
    /// </summary>
    private void ToDefaultWidth(UISprite icon)
    {
        Vector3 prevScale = icon.transform.localScale;
        icon.MakePixelPerfect();
        float curScaleX = icon.transform.localScale.x;
        float temp = 1f - (curScaleX / prevScale.x);
        icon.transform.localScale = new Vector3(icon.transform.localScale.x * (1f + temp), icon.transform.localScale.y * (1f + temp), 1f);
    }
}
