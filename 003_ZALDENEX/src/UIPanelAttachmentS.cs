/*
 * Extends the attachment entry with type and amount labels. Cards show the personality name and
 * level. Cocktails hide the level and type widgets and show a quantity instead.
 */
using UnityEngine;
/// <summary>
/// アタッチメントログ表示を行うためのクラス
/// </summary>
public class UIPanelAttachmentS : IUIAcAttachment
{
	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init(AttachmentInfo info, ItemIconAtlas atlas)
	{			
		base.Init( info, atlas );
		
		InitInternalLabel();
		InitInternalSprite();
		
		if( Info.isCard ){
			Labels[ "Label_Type" ].text = CardDefine.GetPersonality( (CardDefine.EPersonality)Info.Personal );

			// [#42459] apple審査回避のため、強化データがない場合は未強化表示を行う
			if( Info.isLevel )	{
				Labels[ "Label_Num"  ].text = Info.Level.ToString();
			}else {
				Labels[ "Label_Num" ].text = "1~";
			}
		}
		
		if( Info.isCocktail ){
			Sprites[ "Text_Level_S" ].gameObject.SetActive( false );
			Sprites[ "Text_Type" ].gameObject.SetActive( false );
			Labels[ "Label_Type" ].gameObject.SetActive( false );
			// Runs after the card branch, so a cocktail's quantity overwrites any level text.
			Labels[ "Label_Num" ].text = PresentName.GetQuantity( info.PresentType, info.Num, -1 );
		}
		
		//UISprite panelを削除
		UIPanel panel = transform.GetComponent< UIPanel >();
		if( panel != null )
		{
			Destroy( panel );
		}
	}
}
