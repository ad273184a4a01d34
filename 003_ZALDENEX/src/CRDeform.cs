/*
 * Reaction that swaps the card's art to a new card when a battle log entry reports the matching
 * event and success. After a fixed pause it loads the new card's art onto both the main and defeat
 * sprites and updates the field level. Every exit path calls AnimEnd.
 */
using UnityEngine;
using System.Collections;
using static ZALDENEX.Net.ServerDefine;

public class CRDeform : ICardReaction
{
	private const float DefaultDelay = 0.25f;
	
	//=================================================================================
	//フィールド
	//=================================================================================
	[SerializeField]
	private UISprite	m_MainCard;
	[SerializeField]
	private UISprite	m_Defeat;
	[SerializeField]
	private CBUIFieldCard _Field;
	
	//=================================================================================
	//メソッド
	//=================================================================================
	protected override void Init()
	{
		base.Init();
		
	}
	protected override IEnumerator SetAnim( bool isQuick, float delay = 0, params object[] args )
	{
		// args[0] must be a BattleLogData, otherwise the cast throws.
		BattleLogData data = (BattleLogData)args[0];
		
		EditCardTex editTex = GetComponent<EditCardTex>();
		// Unless the entry reports this event, the reaction ends at once, without waiting for the
		// delay.
		if( data.IsEvent( PRESENT_SENDTYPE_MULTIPLAY_REWARD_ONETIME_MATCH ) == false )
		{
			AnimEnd();
			yield break;
		}
		
		if( delay > 0f )
		{
			yield return new WaitForSeconds(delay);
		}
		if( data.isSuccess == false )
		{
			AnimEnd();
			yield break;
		}
		// The pause is 0.25 s, halved to 0.125 s in quick mode.
		yield return new WaitForSeconds(DefaultDelay*((isQuick)?0.5f:1f));
		if( data.isSuccess )
		{
			CardInfo info = new CardInfo(data.Card_TemplateId);
			// カードのアトラス設定
			var resData = CardResources.GetResourceData( info.BaseCardID );

			string path = CardResources.GetPrefabPath( info.BaseCardID );
			// Both sprites get the same card-sized art from the new card's prefab path.
			editTex.LoadToSetAtlas( CardResourceDefine.ESpriteType.eCard, path, ref m_MainCard, resData.GetSlicedName(CardResourceDefine.ESpriteType.eCard) );
			editTex.LoadToSetAtlas( CardResourceDefine.ESpriteType.eCard, path, ref m_Defeat, resData.GetSlicedName(CardResourceDefine.ESpriteType.eCard) );
			_Field.SetLevel( info.Level );
		}
		AnimEnd();
	}
	private void Start () {
	
	}
	private void Update () {
	
	}
}
