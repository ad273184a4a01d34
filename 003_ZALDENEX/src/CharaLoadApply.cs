/*
 * Once the app has finished starting, loads a character texture onto this object, using either the
 * player's avatar or the one looked up by CHARA_NO, and passes INVERT and DidApply on to the asset
 * loader. The load is requested once, and APLLY_LOCK postpones it for as long as it is set.
 */
using UnityEngine;

public class CharaLoadApply : MonoBehaviour
{
    public bool MY_CHARA = true;
    public int CHARA_NO = 3;
    public bool INVERT;
    public bool APLLY_LOCK;
    public System.Action DidApply;

    enum EState
    {
        eApplying,
        eApplied,
    }

    private EState m_State = EState.eApplying;

    public UITexture GetTex()
    {
        return this.gameObject.GetComponent<UITexture>();
    }

    // Use this for initialization
    private void Start()
    {
        this.m_State = EState.eApplying;
    }

    // Update is called once per frame
    private void Update()
    {
        if (APLLY_LOCK)
        {
            return;
        }

        if (this.m_State == EState.eApplying &&
            ZALDENEXApp.SharedInstance.IsStartEnd)
        {
            AvatarInfo info = null;

            if (MY_CHARA == true)
            {
                info = AvatarInfo.GetInfoByID(AppMng.Inst.GameMng.PlayerInfo.PlayerIcon);
            }
            else
            {
				info = AvatarInfo.GetInfoByNo(this.CHARA_NO);
            }

            string path = info.CharTexName;
            ZALDENEXApp.SharedInstance.CharaAssets.LoadAsset(this.gameObject, path, INVERT, DidApply);
            // Marked applied right after the request, so this component never requests the load
            // again.
            this.m_State = EState.eApplied;
        }
    }
}
