/*
 * Drives one button of the multiplayer hunt operation selection list. Init removes the auto-layout
 * panel, parents and names the button, and keeps the MultiPlayOperationInfo. It then fills in the
 * name, vitality cost, clear mark and icon, and onClick reports the stored index to the didClick
 * callback. MultiHuntOperationListBtnUpdate is called repeatedly: it refreshes the remaining-time
 * label for limited operations from the kept info and applies one alpha to all adjustment sprites
 * and labels.
 */
using UnityEngine;
using System;


/// <summary>
/// マルチ狩り 調査選択リスト要素
/// </summary>
public class MultiHuntOperationListBtn : MonoBehaviour
{
    /// <summary> 調査名表記ラベル </summary>
    [SerializeField]
    private UILabel             m_LabelOperationName;
    /// <summary>
    /// Remaining-time text, filled only by the update method and visible only for limited
    /// operations.
    /// </summary>
    [SerializeField]
    private UILabel             m_LabelTimeLimit;

    [SerializeField]
    private UILabel             m_LabelVitality;

    /// <summary> クリア済みマーク </summary>
    [SerializeField]
    private GameObject          m_ObjClearMark;

    /// <summary>  マーキング </summary>
    [SerializeField]
    private GameObject          m_SelectedMarker;

    // テクスチャ
    [SerializeField]
    private UISprite            m_SpriteOperationIcon;
    [SerializeField]
    private UISprite            m_SpriteLimitOperationIcon;

    /// <summary> 表示調整用スプライト </summary>
    [SerializeField]
    private UISprite[]          m_Sprite;

    /// <summary> 表示調整用ラベル </summary>
    [SerializeField]
    private UILabel[]           m_Label;

    // 引数:メンバーのインデックス
    private Action<int>         m_didClick;

    // ステージ情報
    private MultiPlayOperationInfo  m_OperarionInfo;

    // インデックス
    private int                 m_Index = -1;


    /// <summary>
    /// 初期化
    /// 仮設定
    /// </summary>
    public void Init( int                           Idx,
                      GameObject                    parent,
                      MultiPlayOperationInfo info,
                      Action<int>                   didClick )
    {
        // 先にオートレイアウトを外す
        UIPanel l_panel = this.transform.GetComponent<UIPanel>();

        if ( l_panel != null )
        {
            Destroy( l_panel );
        }

        m_Index = Idx;
        // Kept so the update method can read the time limit later; Init must run before that
        // method is called.
        m_OperarionInfo = info;
        m_didClick = didClick;

        // 名前の再設定
        this.gameObject.name = "Operation" + Idx.ToString( "0000" );


        // 親オブジェクトの場所指定
        this.gameObject.transform.parent = parent.transform;
        this.gameObject.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
        this.gameObject.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );


        // 名前
        m_LabelOperationName.SetLavelWithScaling( info.OperationName );

        // キャストコスト
        m_LabelVitality.SetLavelWithScaling( info.Vitality.ToString() );

        // クリアした印
        m_ObjClearMark.SetActive( info.Cleared );

        // マーキング
        m_SelectedMarker.SetActive( false );

        
        // EventFlg 2 selects the limited-operation icon instead of the normal one.
        if ( m_OperarionInfo.EventFlg == 2 )
        {
            m_SpriteLimitOperationIcon.enabled = true;
            m_SpriteOperationIcon.enabled = false;

            m_LabelTimeLimit.enabled = true;
        }
        else
        {
            m_SpriteLimitOperationIcon.enabled = false;
            m_SpriteOperationIcon.enabled = true;

            m_LabelTimeLimit.enabled = false;
        }



        // This check runs last, so the label's final visibility follows IsLimited alone.
        if ( m_OperarionInfo.IsLimited != false )
        {
            m_LabelTimeLimit.enabled = true;
        }
        else
        {
            m_LabelTimeLimit.enabled = false;
        }
    }



    /// <summary>
    /// 表示選択調査の視認用
    /// </summary>
    public void SelectedMarkerChangeDisp( bool disp )
    {
        m_SelectedMarker.SetActive( disp );
    }



    /// <summary>
    /// OnOperationClick
    /// </summary>
    private void onClick()
    {
        if ( m_didClick != null )
        {
            // Sends the list index given to Init.
            m_didClick( m_Index );
        }
    }


    public void MultiHuntOperationListBtnUpdate( float alpha )
    {
        // 制限時間更新
        if ( m_OperarionInfo.IsLimited != false )
        {
            // Each part is padded to two digits, e.g. a RestDay of 3 becomes 03, and the four
            // parts are placed into the localized format.
            m_LabelTimeLimit.SetLavelWithScaling( string.Format( Localization.Localize( "MULTIPLAY_MAINMENU_000" ),
                                                                 m_OperarionInfo.TimeLimit.RestDay.ToString( "00" ),
                                                                 m_OperarionInfo.TimeLimit.RestHour.ToString( "00" ),
                                                                 m_OperarionInfo.TimeLimit.RestMin.ToString( "00" ),
                                                                 m_OperarionInfo.TimeLimit.RestSec.ToString( "00" ) ) );
        }
        


        // スプライト
        for ( int i = 0; i < m_Sprite.Length; ++i )
        {
            // The same alpha is applied to every sprite and label, so the whole button fades
            // together.
            m_Sprite[ i ].alpha = alpha;
        }
        	
        // ラベル
        for ( int i = 0; i < m_Label.Length; ++i )
        {
            m_Label[ i ].alpha = alpha;
        }


    }


    /// <summary>
    /// OnDestry
    /// </summary>
    private void OnDestroy()
    {
        // Drops the callback, so a destroyed button no longer holds the listener.
        m_didClick = null;
    }
}
