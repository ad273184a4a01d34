/*
 * Runs the enemy encounter as a step machine driven from Update. PlayEncount loads the 3D model
 * and plays its appear clip in eAppear; when that clip stops, the step moves to eAttack and on the
 * next frame to eEnd with isSceneJump set. PlayDoorEncount hands the model to MEnemyAnim2DMng and
 * pauses the machine until SetEnablePlay starts the 2D clip; then eIdle moves to e2DAttack and to
 * eEnd when that clip ends. Init must run first, because it finds the shadow and the 2D manager by
 * scene path.
 */
using UnityEngine;
using System;

public class MEnemyAnimMng : MonoBehaviour
{
	private enum EAnimStep
	{
		eAppear,
		eAttack,
		eIdle,
		e2DAttack,
		eEnd,
	}

	private GameObject		m_Model = null;
	private HEnemyShadow	m_Shadow = null;
	private Animation		m_Anim = null;
	/// <summary>
	/// Starts at eEnd, so Update does nothing until a load callback sets a step.
	/// </summary>
	private EAnimStep		m_AnimStep = EAnimStep.eEnd;

	/// <summary>
	/// eMax means no current enemy; Update skips all steps while it holds.
	/// </summary>
	private M3DEnemyDefine.EEnemyType m_Enemy = M3DEnemyDefine.EEnemyType.eMax;

	private Timer			m_Timer = new Timer();

	/// <summary>
	/// Loaded into m_Timer when the appear clip starts.
	/// </summary>
	public float			REACHED_TIME = 2.5f;	// 移動時間
	public Vector3			NEAR_POS = new Vector3(0f, 0f, 3.8f);
	public Vector3			FAR_POS	= new Vector3(0f, 0f, 18f);

	public float			IDLE_TIME		= 2f;

	private MEnemyAnim2DMng	Enm2DMng { get; set; }
	/// <summary>
	/// False between PlayDoorEncount and SetEnablePlay; during that time Update skips all steps and
	/// the timer.
	/// </summary>
	private bool			m_isPlayEnable = true;
	public bool				isDisp { get; private set; }
	public bool				isLoad { get; private set; }

	public bool				isAnim
	{
		get
		{
			// In the 2D steps the answer comes from the 2D manager, since m_Anim belongs only to
			// the 3D model.
			if (m_AnimStep == EAnimStep.eIdle 
				|| m_AnimStep == EAnimStep.e2DAttack)
			{
				return Enm2DMng.isAnim;
			}

			if (m_Anim == null || !isDisp)
			{
				return false;
			}

			return m_Anim.isPlaying;
		}
	}

	public bool				isSceneJump { get; private set; }

	void Start()
	{
	}

	void Update()
	{
		if (m_Enemy == M3DEnemyDefine.EEnemyType.eMax ||
			!m_isPlayEnable)
		{
			return;
		}

		switch (m_AnimStep)
		{			
			case EAnimStep.eAppear:
				UpdatePos();
				break;
			case EAnimStep.eIdle:
				UpdateIdle();
				break;
			case EAnimStep.eAttack:
				// Reached the frame after the appear clip stops; no clip is started here, so it
				// normally passes straight to eEnd.
				if (!isAnim)
				{
					m_AnimStep = EAnimStep.eEnd;
					isSceneJump = true;
				}
				break;
			case EAnimStep.e2DAttack:
				if (!Enm2DMng.isAnim)
				{
					m_AnimStep = EAnimStep.eEnd;
					isSceneJump = true;
				}
				break;

			case EAnimStep.eEnd:
				break;
		}

		m_Timer.Update();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		isLoad = false;
		// GameObject.Find needs these paths to exist in the scene; each Init call adds another
		// HEnemyShadow component.
		m_Shadow = GameObject.Find("MBG01/Mdl_Enemy/Shadow").gameObject.AddComponent<HEnemyShadow>();
		Enm2DMng = GameObject.Find("RoomScr/Mdl_Enemy").gameObject.GetComponent<MEnemyAnim2DMng>();

		Enm2DMng.Init();

		// Leaves both managers hidden, with no enemy set.
		AnimEnd();
	}

	#region オブジェクト管理

	public void PlayEncount(M3DEnemyDefine.EEnemyType enemy)
	{
		m_Enemy = enemy;
		PlayAppearance(m_Enemy);
		return;
	}

	public void PlayDoorEncount(M3DEnemyDefine.EEnemyType enemy)
	{
		m_Enemy = enemy;
		m_isPlayEnable = false;
		PlayIdle(m_Enemy);
		return;
	}

	public void SetEnablePlay()
	{
		// Only the first call after a door encounter arms the timer and starts the 2D clip; later
		// calls just keep play enabled.
		if (!m_isPlayEnable)
		{
			m_Timer.Set(IDLE_TIME);
			Enm2DMng.PlayAnim(m_Enemy);
		}

		m_isPlayEnable = true;
	}

	/// <summary>
	/// 出現アニメーション再生
	/// </summary>
	/// <param name="enemy"></param>
	/// <returns></returns>
	private bool PlayAppearance(M3DEnemyDefine.EEnemyType enemy)
	{
		if (enemy >= M3DEnemyDefine.EEnemyType.eMax)
		{
			isDisp = false;
			gameObject.SetActive(false);
			return false;
		}

		gameObject.SetActive(true);
		gameObject.transform.localPosition = Vector3.zero;
		// Doubled scale on this object; the instance below keeps local scale 1, and that value is
		// what the shadow receives.
		gameObject.transform.localScale = new Vector3(2, 2, 2);
		// isLoad stays true until the callback finishes; a null prefab returns early, leaving
		// isLoad true and the step unchanged.
		isLoad = true;
		// Appear
		GC.Collect(1);
        ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab(0, M3DEnemyDefine.ENEMY_OBJ_NAME[(int)enemy],
			(int idx, GameObject prefabs) =>
			{
				if (prefabs == null)
				{
					return;
				}

				GameObject obj			= Instantiate(prefabs) as GameObject;
				m_Model					= transform.FindChild(M3DEnemyDefine.ENEMY_OBJ_NAME[(int)enemy]).gameObject;
				// Remove any instance left from an earlier appearance before adding the new one.
				for (int i = m_Model.transform.childCount - 1; i >= 0; i--)
				{
					Transform old = m_Model.transform.GetChild(i);
					// Matching uses the new instance's name, which Instantiate suffixes with
					// "(Clone)", so only earlier instances of the same prefab are removed.
					if (old.name != obj.name) { continue; }
					old.gameObject.SetActive(false);
					old.parent = null;
					Destroy(old.gameObject);
				}
				obj.transform.parent	= m_Model.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = new Vector3(0, 0, -0.0625f);
				obj.transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);

				int layer = LayerMask.NameToLayer("TransparentFX");
				obj.layer = layer;

				MeshRenderer[] meshs		= obj.transform.GetComponentsInChildren<MeshRenderer>();
				SkinnedMeshRenderer[] skinMeshs = obj.transform.GetComponentsInChildren<SkinnedMeshRenderer>();

				foreach (MeshRenderer mesh in meshs)
				{
					mesh.gameObject.layer = layer;
				}

				foreach (SkinnedMeshRenderer skinMesh in skinMeshs)
				{
					skinMesh.gameObject.layer = layer;
				}
					
				PlayAnimation(obj.gameObject, M3DEnemyDefine.ENEMY_ANIM_APPEAER[(int)enemy]);

				m_Shadow.gameObject.SetActive(true);
				m_Shadow.Init(obj, obj.transform.localScale.x);
				m_Shadow.gameObject.transform.localRotation = Quaternion.AngleAxis(270, Vector3.right);

				m_Timer.Set(REACHED_TIME);

				isDisp = true;
				// isDisp and the step are set only after the clip starts, so the first Update in
				// eAppear has a valid m_Anim.
				m_AnimStep = EAnimStep.eAppear;

				isLoad = false;
			}
		);

		return true;
	}

	/// <summary>
	/// 待機アニメーション再生
	/// </summary>
	private bool PlayIdle(M3DEnemyDefine.EEnemyType enemy)
	{
		if (enemy >= M3DEnemyDefine.EEnemyType.eMax)
		{
			isDisp = false;
			gameObject.SetActive(false);
			return false;
		}

		gameObject.SetActive(true);

		isLoad = true;
		// The 2D manager loads the model; the step changes only in its didLoad callback.
		Enm2DMng.PlayIdle(enemy, ref m_Shadow, () =>
		{
			m_Timer.Set(IDLE_TIME);

			isDisp = true;
			m_AnimStep = EAnimStep.eIdle;

			isLoad = false;
		});

		return true;
	}

	/// <summary>
	/// 表示終了
	/// </summary>
	public void AnimEnd()
	{
		isDisp = false;

		if (m_Anim != null) { m_Anim.Stop(); }
		m_Anim	= null;

		m_Enemy = M3DEnemyDefine.EEnemyType.eMax;

		isSceneJump = false;

		gameObject.SetActive(false);

		// Also resets the 2D manager, which deactivates its own object.
		Enm2DMng.AnimEnd();
	}
	#endregion

	private void PlayAnimation(GameObject obj, string animName)
	{
		m_Anim = obj.GetComponent<Animation>();
		m_Anim.Play(animName);
	}
	private void UpdatePos()
	{
		if (!m_Anim.isPlaying)
		{
			m_AnimStep = EAnimStep.eAttack;
		}
	}

	private void UpdateIdle()
	{
		if (!Enm2DMng.isAnim)
		{
			m_AnimStep = EAnimStep.e2DAttack;
		}
	}
}
