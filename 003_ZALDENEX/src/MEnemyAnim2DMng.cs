/*
 * Shows an enemy model under this object and plays one of its clips on demand. PlayIdle activates
 * the object, loads the enemy's prefab asynchronously and replaces any earlier instance under the
 * matching child. It also puts the renderers on the Room layer, keeps the model hidden and reports
 * through didLoad. PlayAnim then reveals the model and plays the clip from the enemy table. isAnim
 * is true only while shown and playing, and AnimEnd stops playback and deactivates the object.
 */
using UnityEngine;
using System;

public class MEnemyAnim2DMng : MonoBehaviour
{	
	/// <summary>
	/// Each loaded instance is renamed to this, so later loads can find and remove it and PlayAnim
	/// can locate it.
	/// </summary>
	private const string ENEMY_OBJ_NAME = "mdl_enm";

	/// <summary>
	/// オブジェクト情報
	/// </summary>
	private GameObject		m_Model = null;
	private Animation		m_Anim = null;

	public float			IDLE_TIME = 2f;

	/// <summary>
	/// 表示フラグ
	/// </summary>
	public bool			isDisp { get; private set; }

	/// <summary>
	/// アニメーションフラグ
	/// </summary>
	public bool			isAnim
	{
		get
		{
			// Stays false until PlayAnim has set m_Anim, and again after AnimEnd.
			if (m_Anim == null || !isDisp)
			{
				return false;
			}

			return m_Anim.isPlaying;
		}

		private set { }
	}

	/// <summary>
	/// シーン復帰フラグ
	/// </summary>
	public bool			isSceneJump { get; private set; }

	void Start()
	{
	}

	void Update()
	{
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		AnimEnd();
	}

	/// <summary>
	/// 表示終了
	/// </summary>
	public void AnimEnd()
	{
		isDisp = false;

		if (m_Anim != null) { m_Anim.Stop(); }
		m_Anim	= null;

		isSceneJump = false;

		gameObject.SetActive(false);
	}

	/// <summary>
	/// 待機アニメーション再生
	/// </summary>
	public bool PlayIdle(M3DEnemyDefine.EEnemyType enemy, ref HEnemyShadow shadow, Action didLoad)
	{
		// eMax or above hides the object and returns false before the tables are indexed.
		if (enemy >= M3DEnemyDefine.EEnemyType.eMax)
		{
			isDisp = false;
			gameObject.SetActive(false);
			return false;
		}

		gameObject.SetActive(true);

		// Appear
		GC.Collect(1);
		ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab(0, M3DEnemyDefine.ENEMY_OBJ_NAME[(int)enemy],
			(int idx, GameObject prefabs) =>
			{
				// The child named after the prefab must already exist under this object.
				m_Model = transform.FindChild(M3DEnemyDefine.ENEMY_OBJ_NAME[(int)enemy]).gameObject;

				// Remove any instance left from an earlier display before adding the new one.
				for (int i = m_Model.transform.childCount - 1; i >= 0; i--)
				{
					Transform old = m_Model.transform.GetChild(i);
					if (old.name != ENEMY_OBJ_NAME) { continue; }
					old.gameObject.SetActive(false);
					old.parent = null;
					Destroy(old.gameObject);
				}

				GameObject obj			= Instantiate(prefabs) as GameObject;
				obj.transform.parent	= m_Model.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);

				int layer = LayerMask.NameToLayer("Room");
				obj.layer = layer;

				MeshRenderer[] meshs = obj.transform.GetComponentsInChildren<MeshRenderer>();
				SkinnedMeshRenderer[] skinMeshs = obj.transform.GetComponentsInChildren<SkinnedMeshRenderer>();

				foreach (MeshRenderer mesh in meshs)
				{
					mesh.gameObject.layer = layer;
				}

				foreach (SkinnedMeshRenderer skinMesh in skinMeshs)
				{
					skinMesh.gameObject.layer = layer;
				}

				obj.name = ENEMY_OBJ_NAME;

				// Autoplay is disabled so the clip only starts when PlayAnim asks for it.
				obj.GetComponent<Animation>().playAutomatically = false;

				// The model stays hidden until PlayAnim; isDisp is set before didLoad, so the
				// caller already sees it as displayed.
				m_Model.SetActive(false);

				isDisp = true;

				didLoad();
			}
		);

		return true;
	}

	public void PlayAnim(M3DEnemyDefine.EEnemyType enemy)
	{
		// Nothing plays unless a PlayIdle load has set m_Model.
		if (m_Model == null) { return; }

		m_Model.SetActive(true);

		Transform objAnim = m_Model.transform.FindChild(ENEMY_OBJ_NAME);
		if (objAnim == null) { return; }

		PlayAnimation(objAnim.gameObject, M3DEnemyDefine.ENEMY_ANIM_APPEAER[(int)enemy]);
	}

	private void PlayAnimation(GameObject obj, string animName)
	{
		m_Anim = obj.GetComponent<Animation>();
		m_Anim.Play(animName);
	}
}
