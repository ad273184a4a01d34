/*
 * Shows a quest difficulty with up to five star objects. Values up to five show a single matching
 * star, and values above five show the last star with five gold or silver sub-stars. Init must
 * cache the children before SetStar is called.
 */
using UnityEngine;

public class QUILevelStar : MonoBehaviour
{
	/// <summary>
	/// The static field is set before any instance exists, so the array holds five slots.
	/// </summary>
	private GameObject[ ] m_MarkStar = new GameObject[ MARK_STAR_NUM ];

	//!< @brief　星の最大数
	private static readonly int	MARK_STAR_NUM	=	5;	

	/*!
	 * @brief 初期化
	 */
	public void Init()
	{
		for( int i = 0; i < MARK_STAR_NUM; i++ )
		{
			string name = "Mark_Star_" + ( i + 1 ).ToString();
			
			m_MarkStar[ i ] = transform.FindChild( name ).gameObject;
		}
	}

	/*!
	 * @brief 難易度設定
	 */
	public void SetStar( int difficultNum )
	{
		// Example: difficulty 3 shows only Mark_Star_3; zero or a negative value hides every star.
		if( difficultNum <= MARK_STAR_NUM )
		{
			for( int i = 0; i < MARK_STAR_NUM; i++ )
			{
				//--------154--------[ミッションの詳細以外でランクに応じたクエストの表示]
				//画像が入っていなくTextureWrapMode.Repeat になっていると行頭の用に表示され、気持ち悪い
				//非表示に切り替えるように
				m_MarkStar[ i ].SetActive( i == difficultNum - 1 );
			}
		}
		else
		{
			// 一応５以上の表記にすることができるようにしておく
			for( int i = 0; i < MARK_STAR_NUM - 1 ; i++ )
			{
				//==========154==========[ミッションの詳細以外でランクに応じたクエストの表示]
				m_MarkStar[ i ].SetActive( false );
			}
			
			int gold_pos = MARK_STAR_NUM - 1;

			m_MarkStar[ gold_pos ].SetActive( true );

			// Example: difficulty 7 leaves 2, so two sub-stars turn gold and three silver. Any
			// value of 10 or more makes all five gold.
			difficultNum -= MARK_STAR_NUM;	// 基礎分は引いておく
            //--------154--------[ミッションの詳細以外でランクに応じたクエストの表示]
			// 格納されている難易度の星をcreateBundle に置いておいたものに変更していく
			for( int j = 0; j < MARK_STAR_NUM; j++ )
			{
				// Sub-star names use two-digit indices 01 to 05.
				GameObject starObj = m_MarkStar[ gold_pos ].transform.FindChild( "difficult_star_silver_" + ( j + 1 ).ToString( "00" ) ).gameObject;
				
				if( j < difficultNum )
				{
					starObj.GetComponent< UISprite >().spriteName = "difficult_star_gold";
				}
				else
				{
					starObj.GetComponent< UISprite >().spriteName = "difficult_star_silver";
				}
			}
		}
	}
}
