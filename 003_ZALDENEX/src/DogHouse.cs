using System;
using UnityEngine;

/// <summary>
/// Dog house of the prison stage: appears for a dog card; the first hit opens it and gives the
/// player the dog (a rare card gives the special dog, which can be sent twice).
/// </summary>
public class DogHouse : GimmickBase
{
	/// <summary>Index of the dog house model in HuntAssetDefine.PRISON_OBJ_NAME.</summary>
	private const int HOUSE_OBJ_INDEX = 2;

	private HuntCardInfo m_CardInfo;
	private UIGimmickPrison m_Prison;

	public static void Create( HuntDefine.EStage stage, HuntCardInfo info, UIGimmickPrison prison, Action<GameObject> didLoad )
	{
		string objName = stage.ToString() + HuntAssetDefine.PRISON_OBJ_NAME[HOUSE_OBJ_INDEX];
		ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab( 0, objName, ( int idx, GameObject modelObj ) =>
		{
			GameObject obj = null;
			if( modelObj != null )
			{
				obj = GameObject.Instantiate<GameObject>( modelObj );
				DogHouse house = obj.AddComponent<DogHouse>();
				house.m_CardInfo	= info;
				house.m_Prison		= prison;
				house.m_Init		= true;
			}
			if( didLoad != null )
			{
				didLoad( obj );
			}
		});
	}

	public override void HitCalc()
	{
		if( !m_Init || m_InValid )
		{
			return;
		}
		m_InValid = true;
		bool isSpecial = m_CardInfo != null && m_CardInfo.Rank != CardDefine.ERank.eNRank;
		int effectID = isSpecial ? 1 : 0;
		m_Prison.PlayGetDogEffect( effectID, isSpecial ? 2 : 1 );
		m_IsEnd = true;
		Destroy( gameObject );
	}
}
