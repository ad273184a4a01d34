using UnityEngine;

/// <summary>
/// The sight of the hunt: each frame it casts a ray from the map camera through the centre of the
/// screen and tells what the shot would hit (an enemy, a thrown object, a gimmick or the ground).
/// </summary>
public class UITarget : MonoBehaviour
{
	private const float RAY_DISTANCE = 1000f;

	private Camera m_Camera;
	private RaycastHit m_HitInfo;

	/// <summary>
	/// What the sight is on.
	/// </summary>
	public HuntDefine.EHitColi HitColi { get; private set; }

	/// <summary>
	/// Where the ray hit, when HitColi is not eNone.
	/// </summary>
	public RaycastHit HitInfo
	{
		get { return m_HitInfo; }
	}

	/// <summary>
	/// True while the sight is on something a shot acts on (an enemy, a thrown object, a gimmick).
	/// </summary>
	public bool IsTarget
	{
		get
		{
			return HitColi == HuntDefine.EHitColi.eEnemy || HitColi == HuntDefine.EHitColi.eThrow || HitColi == HuntDefine.EHitColi.eGimmick;
		}
	}

	/// <summary>
	/// Takes the camera the sight looks through.
	/// </summary>
	public void Init(Camera camera)
	{
		m_Camera = camera;
	}

	void Update()
	{
		HitColi = HuntDefine.EHitColi.eNone;
		if (m_Camera == null)
		{
			return;
		}
		Ray ray = m_Camera.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f));
		if (!Physics.Raycast(ray, out m_HitInfo, RAY_DISTANCE))
		{
			return;
		}
		if (m_HitInfo.collider.GetComponent<HEnemyColi>() != null)
		{
			HitColi = HuntDefine.EHitColi.eEnemy;
		}
		else if (m_HitInfo.collider.GetComponent<ThrowBase>() != null)
		{
			HitColi = HuntDefine.EHitColi.eThrow;
		}
		else if (m_HitInfo.collider.GetComponent<GimmickBase>() != null)
		{
			HitColi = HuntDefine.EHitColi.eGimmick;
		}
		else
		{
			HitColi = HuntDefine.EHitColi.eGround;
		}
	}
}
