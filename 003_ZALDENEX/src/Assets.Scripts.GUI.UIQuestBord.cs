/*
 * Quest detail window. Open instantiates the quest detail prefab, attaches this view, and fills
 * its labels from the template data for the given id. Every button is hidden and routed to
 * onClose, with Button_Erase kept visible. onClose only raises DidClose, so the owner is expected
 * to call Dispose.
 */
using System;
using Object = UnityEngine.Object;

using UnityEngine;


public class UIQuestBord : MCView, IDisposable
{
/// <summary>
/// 終了時処理
/// </summary>
public Action DidClose;


/// <summary>
/// 画面生成
/// </summary>
public static UIQuestBord Open( int templateId )
{
    GameObject obj = Object.Instantiate(Resources.Load(PrefabRoot.Quest + "UIQuestDetail")) as GameObject;
    UIQuestBord instance = obj.AddComponent<UIQuestBord>();
    instance.Init( templateId );

    return instance;
}

/// <summary>
/// 削除
/// </summary>
public void Dispose()
{
    this.DidClose = null;
    // 画面の削除
    Destroy(this.gameObject);
}

/// <summary>
/// 初期化
/// </summary>
private void Init( int templateId )
{
    InitInternalLabel( false );
    InitInternalButton( false );

    foreach( UIButtonMessage button in this.Buttons.Values )
    {
        button.gameObject.SetActive( false );
        button.functionName  = "onClose";
        button.target = gameObject;
    }

    this.Buttons["Button_Erase"].gameObject.SetActive(true);		/// ウィンドウ閉じるボタンだけは表示状態にしておく

    UIAnchor transitionControll = this.transform.GetComponentInChildren<UIAnchor>();
    BoxCollider colider = transitionControll.gameObject.AddComponent<BoxCollider>();
    colider.size = new Vector3( 1280, 840, 1 );

    // クエスト情報の取得
    try {
        // Any exception while reading the templates or filling the labels lands in the catch,
        // which shows an error dialog. The number label is zero-padded, so 7 shows as No.0007.
        ZALDENEX.Net.Tm_quest_list tmQuestList =  ZALDENEXApp.SharedInstance.ParamManager.GetTmQuestList(templateId, false);
        ZALDENEX.Net.Tm_quest_text_list tmQuestTextList =  ZALDENEXApp.SharedInstance.ParamManager.GetTmQuestTextList(templateId, false);

        // クエスト番号の取得
        Labels["Label_QuestNum"].text = "No." + tmQuestList.number.ToString("0000");
        Labels["Label_QuestName"].text = LocalizeName.QuestTitle(templateId);
        Labels["Label_Messege"].text = LocalizeName.QuestClientMessage(templateId);
        Labels["Label_QuestDitail"].text = LocalizeName.QuestSummary(templateId);
        Labels["Label_RequestOwner"].text = Localization.Localize(tmQuestTextList.client_name_1);
        Labels["Label_Time"].enabled = false;
        Labels["Text_TimeLimit"].enabled = false;
    }
    catch {
        Dialog_SystemOk window = Dialog_SystemOk.Open("指定のクエストIDが見つかりません", true, true);
        // Pressing OK closes the dialog and raises DidClose, but the window itself stays until
        // Dispose.
        window.DidOk += delegate() { window.Dispose();  onClose(); };
    }
}

/// <summary>
/// 初期化
/// </summary>
void Start()
{
}

/// <summary>
/// 更新処理
/// </summary>
void Update()
{
}

/// <summary>
/// 閉じる
/// </summary>
void onClose()
{
    // Without a subscriber, tapping a button does nothing.
    if( DidClose != null )
    {
        DidClose();
    }
}
}
