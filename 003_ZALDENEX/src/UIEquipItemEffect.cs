/*
 * Plays the gear-mixing machine animation for an equipment upgrade. Play instantiates the prefab.
 * Awake deactivates it and starts two async loads, the machine model and the icon atlas, and
 * reactivates it only when both have finished, so Start runs only after that. Start parents the
 * model under the panel, attaches the sub-prefabs, fills icons and level labels from the public
 * equip fields, picks the success or failure result, and sets its animator trigger. Update then
 * calls m_PhaseFunc each frame: first a wait for the fade-in, then Phase_Main, which plays timed
 * sounds for each animator state and loops the material-insert state once per sacrificed equip. A
 * tap skips to the result, and a tap after the result finishes fades out and destroys the object.
 */
using UnityEngine;
using System;

public class UIEquipItemEffect : MonoBehaviour
{
    // Animation秒数定義
    private const float LENGTH_ANIM1 = 3f;
    private const float LENGTH_ANIM2 = 0.417f;
    private const float LENGTH_ANIM3 = 4.583f;
    private const float LENGTH_ANIM4 = 3f;
    // SEフラグ定義
    private enum SE_FLAG
    {
        /// <summary>
        /// Each value is a bit position in m_SeFlag marking one sound as played. RESULT1 and
        /// RESULT2 are shared by the success and failure sounds because only one of those branches
        /// runs.
        /// </summary>
        DOOR_OPEN = 0,
        DOOR_CLOSE1,
        MATERIAL_INSERT,
        EFFECT1,
        EFFECT2,
        EFFECT3,
        EXHAUST,
        FINISH,
        DOOR_CLOSE2,
        RESULT1,
        RESULT2,
    };


    //**************************************************
    // Public
    //**************************************************
    public EquipInfo m_OldEquipBase;
    /// <summary>
    /// Read in Start, so these fields must be set before Start runs.
    /// </summary>
    public EquipInfo m_NewEquipBase;
    public EquipInfo[] m_SelectedEquips;

    /// <summary>
    /// Called from OnDestroy, whether the object is destroyed after the result or in Start because
    /// the model is missing.
    /// </summary>
    public Action m_OnDestroy = null;

    //**************************************************
    // Private
    //**************************************************
    Animator m_Animator;

    UISprite m_UISprite_EquipItem = null;
    UISprite m_UISprite_SacrificeItem = null;
    UILabel m_UILabel_BeforeLv = null;
    UILabel m_UILabel_AfterLv = null;

    UIButtonMessage m_UIBtnMsg = null;

    /// <summary>
    /// The per-frame handler. Setting it to null stops all per-frame work.
    /// </summary>
    Action m_PhaseFunc = null;

    bool m_bResult = false;
    /// <summary>
    /// Counts finished loads in Awake and is reset to 0 in Start.
    /// </summary>
    int m_Step = 0;
    /// <summary>
    /// Index of the sacrificed equip currently shown. It is advanced each time the material-insert
    /// animation loops.
    /// </summary>
    int m_Count = 0;
    /// <summary>
    /// Bitmask of SE_FLAG bits for sounds already played.
    /// </summary>
    int m_SeFlag = 0;
    /// <summary>
    /// The result trigger ("LvUp" or "Failed") and its state name, both built in Start.
    /// </summary>
    string m_ResultTransitionName;
    string m_ResultStateName;

    ItemIconAtlas m_Atlas;

    GameObject m_GearMixMachineModel = null;


    // SEタイミング設定用(UnityEditor上から秒数設定)
    [SerializeField]
    [Range(0, LENGTH_ANIM1)]
    float m_SeTime_SND3014;
    /// <summary>
    /// Each timing is divided by its animation length to get a fraction compared with
    /// normalizedTime. For example, 1.6 / 3 ≈ 0.533, so door close 1 plays once the first animation
    /// is about 53% done.
    /// </summary>
    [SerializeField]
    [Range(0, LENGTH_ANIM1)]
    float m_SeTime_SND3015_1 = 1.6f;
    [SerializeField]
    [Range(0, LENGTH_ANIM2)]
    float m_SeTime_SND3001;
    [SerializeField]
    [Range(0, LENGTH_ANIM3)]
    float m_SeTime_SND3016 = 0f;
    [SerializeField]
    [Range(0, LENGTH_ANIM3)]
    float m_SeTime_SND3012 = 0.5f;
    [SerializeField]
    [Range(0, LENGTH_ANIM3)]
    float m_SeTime_SND3003 = 0.9f;
    [SerializeField]
    [Range(0, LENGTH_ANIM3)]
    float m_SeTime_SND3004 = 3.2f;
    [SerializeField]
    [Range(0, LENGTH_ANIM4)]
    float m_SeTime_SND3015_2 = 0.6f;
    [SerializeField]
    [Range(0, LENGTH_ANIM4)]
    float m_SeTime_SND3017;
    [SerializeField]
    [Range(0, LENGTH_ANIM4)]
    float m_SeTime_SND3018 = 1.4f;
    [SerializeField]
    [Range(0, LENGTH_ANIM4)]
    float m_SeTime_SND3019 = 2f;
    [SerializeField]
    [Range(0, LENGTH_ANIM4)]
    float m_SeTime_SND3020 = 1f;
    [SerializeField]
    [Range(0, LENGTH_ANIM4)]
    float m_SeTime_SND3021 = 1.1f;


    //**************************************************
    // Static Function
    //**************************************************
    public static UIEquipItemEffect Play()
    {
        GameObject _gObj = (GameObject)(Instantiate(MCSceneAssets.Load("Equip/UIEquipItemEffect")));
        return _gObj.GetComponent<UIEquipItemEffect>();
    }

    //**************************************************
    // Method
    //**************************************************
    void Awake()
    {
        gameObject.SetActive(false);
        // The counter is advanced even when the load returns null, so the object still activates
        // and Start then destroys it.
        ZALDENEXApp.SharedInstance.MapAssets.LoadMapPrefab("Gear000", (GameObject gObj) =>
            {
                if (gObj != null)
                {
                    m_GearMixMachineModel = Instantiate(gObj) as GameObject;
                }
                // Prefix increment: whichever callback arrives second brings m_Step to 2 and
                // activates the object, in either order.
                gameObject.SetActive((++m_Step) == 2);
            });

        m_Atlas = new ItemIconAtlas();
        m_Atlas.Init(() =>
            {
                gameObject.SetActive(++m_Step == 2);
            });
    }

    void Start()
    {

        // Without the model there is nothing to animate. Destroying here still fires m_OnDestroy.
        if (m_GearMixMachineModel == null)
        {
            Debug.LogError("UIEquipItemEffect error : m_GearMixMachineModel == null");
            Destroy(gameObject);
            return;
        }

        m_PhaseFunc = Phase_FadeIn;
        m_Step = 0;

        Transform _panelTransform = transform.FindChild("Camera/Anchor/Panel");

        // Setting parent keeps the world transform, so the model's local values are saved first
        // and restored afterward to keep them relative to the panel.
        Transform _gearMMTransform = m_GearMixMachineModel.transform;
        Vector3 _pos = _gearMMTransform.localPosition;
        Vector3 _rot = _gearMMTransform.localEulerAngles;
        Vector3 _scale = _gearMMTransform.localScale;

        _gearMMTransform.parent = _panelTransform;
        _gearMMTransform.localPosition = _pos;
        _gearMMTransform.localEulerAngles = _rot;
        _gearMMTransform.localScale = _scale;

        Transform _bgTransform = (Instantiate(MCSceneAssets.Load("Equip/UIEquipItemEffect_Sub/BG")) as GameObject).transform;
        Transform _euipItemTransform = (Instantiate(MCSceneAssets.Load("Equip/UIEquipItemEffect_Sub/EquipItem")) as GameObject).transform;
        Transform _sacrificeItemTransform = (Instantiate(MCSceneAssets.Load("Equip/UIEquipItemEffect_Sub/SacrificeItem")) as GameObject).transform;
        Transform _lvInfoTransform = (Instantiate(MCSceneAssets.Load("Equip/UIEquipItemEffect_Sub/Text_LvInfo")) as GameObject).transform;
        _bgTransform.parent = _gearMMTransform.FindChild("BG");
        _euipItemTransform.parent = _gearMMTransform.FindChild("EquipItem");
        _sacrificeItemTransform.parent = _gearMMTransform.FindChild("SacrificeItem");
        _lvInfoTransform.parent = _gearMMTransform.FindChild("Text_LvInfo");

        // Each sub-prefab is placed at the origin of its anchor child with unit scale.
        ResetTransform(_bgTransform);
        ResetTransform(_euipItemTransform);
        ResetTransform(_sacrificeItemTransform);
        ResetTransform(_lvInfoTransform);

        m_Animator = _gearMMTransform.GetComponent<Animator>();
        m_UISprite_EquipItem = _euipItemTransform.FindChild("Icon_Item").GetComponent<UISprite>();
        m_UISprite_SacrificeItem = _sacrificeItemTransform.FindChild("Icon_Item").GetComponent<UISprite>();
        m_UILabel_BeforeLv = _lvInfoTransform.FindChild("Label_BeforeLv").GetComponent<UILabel>();
        m_UILabel_AfterLv = _lvInfoTransform.FindChild("Label_AfterLv").GetComponent<UILabel>();


        m_UIBtnMsg = _panelTransform.FindChild("Button_Screen").GetComponent<UIButtonMessage>();


        GraphicsMng.Inst.Fade.In(0.3f);
        // The screen button stays off until Phase_FadeIn sees the fade end.
        m_UIBtnMsg.enabled = false;

        if (m_OldEquipBase != null)
        {
            m_Atlas.SetSprite(m_UISprite_EquipItem, null, (int)EEquipItemAtlas.UI128, m_OldEquipBase.EquipTemplateID, CardResourceDefine.ESpriteType.eIcon);
            m_UILabel_BeforeLv.text = Localization.Localize("GEARMIX_BEFORE_LV", m_OldEquipBase.Level.ToString());
        }

        if (m_NewEquipBase != null)
        {
            m_UILabel_AfterLv.text = Localization.Localize("GEARMIX_AFTER_LV", m_NewEquipBase.Level.ToString());
        }

        if (m_SelectedEquips != null)
        {
            // Only the first sacrificed icon is set here. Phase_Main swaps in the later ones.
            m_Atlas.SetSprite(m_UISprite_SacrificeItem, null, (int)EEquipItemAtlas.UI128, m_SelectedEquips[0].EquipTemplateID, CardResourceDefine.ESpriteType.eIcon);
        }

        // All transition triggers are cleared before the result trigger is set.
        m_Animator.ResetTrigger("SacrificeItem");
        m_Animator.ResetTrigger("LvUp");
        m_Animator.ResetTrigger("Failed");
        m_Animator.ResetTrigger("Top");

        // Success needs both equips set and a higher level, for example 4 to 5, which gives "LvUp"
        // and the state "EguipItemEffect_anim4_LvUp". Level 5 to 5, or a missing equip, gives
        // "Failed".
        m_bResult = (m_OldEquipBase != null && m_NewEquipBase != null && m_OldEquipBase.Level < m_NewEquipBase.Level);
        m_ResultTransitionName = (m_bResult ? "LvUp" : "Failed");

        m_ResultStateName = "EguipItemEffect_anim4_" + m_ResultTransitionName;

        m_Animator.SetTrigger(m_ResultTransitionName);

    }

    void OnDestroy()
    {
        if (m_OnDestroy != null)
        {
            m_OnDestroy();
        }
    }

    void Update()
    {

        if (m_PhaseFunc != null)
        {
            m_PhaseFunc();
        }
    }

    /// <summary>
    /// The button is enabled and Phase_Main starts only once no fade is running.
    /// </summary>
    void Phase_FadeIn()
    {

        if (!GraphicsMng.Inst.Fade.isFade)
        {
            m_UIBtnMsg.enabled = true;
            m_PhaseFunc = Phase_Main;
        }

    }

    /// <summary>
    /// Each branch matches the current layer-0 state by name, and PlaySe fires each sound once its
    /// fraction of the state has elapsed.
    /// </summary>
    void Phase_Main()
    {

        if (m_Animator.GetCurrentAnimatorStateInfo(0).IsName("EguipItemEffect_anim1")) {
            // 「扉開」
            PlaySe(SE_FLAG.DOOR_OPEN, SoundDefine.SE.SND3014, m_SeTime_SND3014 / LENGTH_ANIM1);

            // 「扉閉1」
            PlaySe(SE_FLAG.DOOR_CLOSE1, SoundDefine.SE.SND3015, m_SeTime_SND3015_1 / LENGTH_ANIM1);
        }
        else if (m_Animator.GetCurrentAnimatorStateInfo(0).IsName("EguipItemEffect_anim2")) {
            
            // 「素材投入」
            PlaySe(SE_FLAG.MATERIAL_INSERT, SoundDefine.SE.SND3001, 
                m_SeTime_SND3001 / LENGTH_ANIM2);
            
            // At the end of the insert state, the state restarts from 0 while equips remain. With
            // 3 equips it plays three times: m_Count reaches 1 and 2 on the restarts, and 3 sets
            // SacrificeItem. With a null array the trigger is set after the first pass.
            if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f) {

                if (m_SelectedEquips != null && ++m_Count < m_SelectedEquips.Length) {
                    m_Animator.Play(m_Animator.GetCurrentAnimatorStateInfo(0).nameHash, 0, 0f);//素材投入のアニメーションをループさせる
                    m_SeFlag &= ~(1 << (int)SE_FLAG.MATERIAL_INSERT); //素材投入のSEを鳴らすためにフラグをリセットする
                    
                    // 素材アイコン変更 ---
                    if (m_SelectedEquips != null) {
                        m_Atlas.SetSprite(m_UISprite_SacrificeItem, null, (int)EEquipItemAtlas.UI128, m_SelectedEquips[m_Count].EquipTemplateID, CardResourceDefine.ESpriteType.eIcon);
                    }
                } else {
                    m_Animator.SetTrigger("SacrificeItem");
                }

            }
        }
        else if (m_Animator.GetCurrentAnimatorStateInfo(0).IsName("EguipItemEffect_anim3")) {
            
            // 「エフェクト1st」
            PlaySe(SE_FLAG.EFFECT1, SoundDefine.SE.SND3016, 
                m_SeTime_SND3016 / LENGTH_ANIM3);

            // 「エフェクト2nd」
            PlaySe(SE_FLAG.EFFECT2, SoundDefine.SE.SND3012, 
                m_SeTime_SND3012 / LENGTH_ANIM3);

            // 「エフェクト3rd」
            PlaySe(SE_FLAG.EFFECT3, SoundDefine.SE.SND3003, 
                m_SeTime_SND3003 / LENGTH_ANIM3);

            // 「排出」
            PlaySe(SE_FLAG.EXHAUST, SoundDefine.SE.SND3004, 
                m_SeTime_SND3004 / LENGTH_ANIM3);
        }
        else if (m_Animator.GetCurrentAnimatorStateInfo(0).IsName(m_ResultStateName)){
            
            // 「終了」
            PlaySe(SE_FLAG.FINISH, SoundDefine.SE.SND3017, 
                m_SeTime_SND3017 / LENGTH_ANIM4);

            // 「扉閉2」
            PlaySe(SE_FLAG.DOOR_CLOSE2, SoundDefine.SE.SND3015, 
                m_SeTime_SND3015_2 / LENGTH_ANIM4);

            // 強化成功/失敗SE
            if (m_bResult) {
                PlaySe(SE_FLAG.RESULT1, SoundDefine.SE.SND3018, 
                    m_SeTime_SND3018 / LENGTH_ANIM4);
                PlaySe(SE_FLAG.RESULT2, SoundDefine.SE.SND3019, 
                    m_SeTime_SND3019 / LENGTH_ANIM4);
            } else {
                PlaySe(SE_FLAG.RESULT1, SoundDefine.SE.SND3020, 
                    m_SeTime_SND3020 / LENGTH_ANIM4);
                PlaySe(SE_FLAG.RESULT2, SoundDefine.SE.SND3021, 
                    m_SeTime_SND3021 / LENGTH_ANIM4);
            }
            
        }


    }

    /// <summary>
    /// Before the result state, a tap stops all sounds and jumps straight to that state. Inside it,
    /// a tap does nothing until the state has finished. Then it fades, destroys the object in the
    /// fade callback, and disables the button and the phase so later taps and frames do nothing.
    /// </summary>
    void OnBtnClick() {

        if (!m_Animator.GetCurrentAnimatorStateInfo(0).IsName(m_ResultStateName)){
            SoundMng.Inst.SE.StopAll();
            m_Animator.Play(m_ResultStateName);
        }
        else {
            if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f) {
                GraphicsMng.Inst.Fade.OutIn(()=>{
                    Destroy(this.gameObject);
                }, 0.3f, 0.3f);
                m_UIBtnMsg.enabled = false;

                m_PhaseFunc = null;
            }
        }
    }




    //**************************************************
    // Private Function
    //**************************************************
    void PlaySe(SE_FLAG _flag, SoundDefine.SE _se, float _time) {
        if((m_SeFlag & (1 << (int)_flag)) == 0) {
            if(m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= _time) {
                SoundMng.Inst.SE.Play( _se, false, false);
                m_SeFlag |= (1 << (int)_flag);
            }
        }
    }
    /// <summary>
    /// Zero local position and rotation with unit scale.
    /// </summary>
    void ResetTransform(Transform _transform) {
        _transform.localPosition = Vector3.zero;
        _transform.localEulerAngles = Vector3.zero;
        _transform.localScale = Vector3.one;
    }


}
