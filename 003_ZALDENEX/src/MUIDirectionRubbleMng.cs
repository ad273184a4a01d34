/*
 * Manages rubble effects: Init stores the root holding the face button and picks the first rubble
 * prefab; SetFace swaps the button sprite and effect prefab to match the debris face, and
 * AddEffect spawns the chosen prefab as a child.
 */
using UnityEngine;

/// <summary>
/// ラスボス方向示す瓦礫演出の管理
/// </summary>
public class MUIDirectionRubbleMng : MonoBehaviour
{	
	// 瓦礫本体
	public GameObject[]	m_RubbleObj		= new GameObject[3];

	// 現在のエフェクト
	GameObject	m_EffObj;

	// BtnGimicFaceRootのポインタ
	Transform	m_Root;

	void Start(){}

	// 更新
	void Update(){}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(Transform root)
	{
		transform.localPosition	= Vector3.zero;
		m_Root					= root;
		m_EffObj				= m_RubbleObj[0];
	}

	/// <summary>
	/// 現在のエフェクトを生成して追加する
	/// </summary>
	public void AddEffect()
	{
		GameObject ins= (GameObject)Instantiate(m_EffObj);
		ins.transform.parent		= transform;
		ins.transform.localPosition	= Vector3.zero;
		// Each spawned effect is a child of this object, so ChildNum includes it while it exists.
		ins.AddComponent<PlayWaitParticle>();
	}

	/// <summary>
	/// 瓦礫置き場の画像を付け替える
	/// </summary>
	public string SetFace(MissionDebriInfo info)
	{
		string spriteName=string.Empty;
		UIButtonScale imageButton	= m_Root.GetComponentInChildren<UIButtonScale>();
		
		// 建物種類
		spriteName	= FaceSpriteName(info.Face);
		imageButton.GetComponentInChildren<UISlicedSprite>().spriteName	= spriteName;
		// Face, cast to int, must index m_RubbleObj, three entries by default; eWood maps to
		// gareki_01, eIron to gareki_02, anything else to gareki.
		m_EffObj	= m_RubbleObj[(int)info.Face];

		return spriteName;
	}

	/// <summary>
	/// 建物アイコンのスプライト名
	/// </summary>
	private string FaceSpriteName(MissionDebriInfo.EFace face)
	{
		switch(face)
		{
		case MissionDebriInfo.EFace.eWood:
			return "gareki_01";
		case MissionDebriInfo.EFace.eIron:
			return "gareki_02";
		default:
			return "gareki";
		}
	}

	/// <summary>
	///  子所持数を返す
	/// </summary>
	public int ChildNum()
	{
		return transform.childCount;
	}
}
