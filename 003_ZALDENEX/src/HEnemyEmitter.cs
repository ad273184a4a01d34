/*
 * Spawns and tracks the enemies of one hunt round. Init loads the enemy and stage gimmick prefabs
 * asynchronously, builds or finds the tagged emit points of five kinds, and resets the per-kind
 * counters. Update then creates one enemy at a time until the live count reaches EnemyMax, or
 * keeps a single enemy alive in the first tutorial. Each creation draws the next hunt card, picks
 * an enemy type by weighted chance, and reserves a free emit point under the new enemy's index. It
 * instantiates the enemy only after the card assets finish preloading. DeleteEnemy reverses that
 * bookkeeping by freeing the point and lowering the matching counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HEnemyEmitter : MonoBehaviour
{
	//EnemyBase
	private ArrayList m_EnemyArray			= new ArrayList();

	private const string MODEL_BASE_NAME	= "en";

	//生成制御
	private bool m_Init						= false;
	/// <summary>
	/// Set once every gimmick prefab load has called back, or at once when the stage has no gimmick
	/// models; Update spawns nothing until both this and m_Init are true.
	/// </summary>
	private bool m_InitGimmick				= false;
	private bool m_Stop						= false;
	/// <summary>
	/// Per-type spawn weights indexed by EEnemyType, copied from HuntDefine.ENEMY_TYPE_APP_RATE at
	/// the end of every Init.
	/// </summary>
	private float[] m_EnemyTypeRate			= new float[HuntDefine.ENEMY_TYPE_APP_RATE.Length];
	/// <summary>
	/// True from the start of a creation until enemyCreateEnd, which keeps Update from starting a
	/// second creation while asset preloading is still pending.
	/// </summary>
	private bool m_isNowCreatingEnemy		= false;
	/// <summary>
	/// False until the first walker of the round has been placed; GetCreateWalkerPos uses it to put
	/// that walker on the first qualifying point.
	/// </summary>
	private bool m_FirstWalker				= false;

	private	int m_InitCount					= 0;
	private int m_InitGimmickCount			= 0;
	/// <summary>
	/// Each kind keeps a live count (Num) and a cap (Max); the cap is the number of emit points of
	/// that kind found in Init.
	/// </summary>
	private int m_EnemyWalkNum 				= 0;
	private int m_EnemyWalkMax 				= 0;
	private int m_EnemyHuntNum 				= 0;
	private int m_EnemyHuntMax 				= 0;
	private int m_EnemyAtkNum 				= 0;
	private int m_EnemyAtkMax 				= 0;
	private int m_EnemyTopNum 				= 0;
	private int m_EnemyTopMax 				= 0;
	private int m_EnemyRoofNum 				= 0;
	private int m_EnemyRoofMax 				= 0;

	//位置制御
	private GameObject m_CamObj				= null;
	private Camera m_Camera					= null;
	private HEnemyEmitPos[] m_EmitPos_Walk	= null;
	private HEnemyEmitPos[] m_EmitPos_Hunt	= null;
	private HEnemyEmitPos[] m_EmitPos_Atk	= null;
	private HEnemyEmitPos[] m_EmitPos_Top	= null;
	private HEnemyEmitPos[] m_EmitPos_Roof	= null;
	/// <summary>
	/// One flag per walker area of three points; true while a walker occupies the area, so at most
	/// one walker stands in each area.
	/// </summary>
	private bool[] m_WalkEnable				= null;

	//Prefab
	private Dictionary<string, GameObject> ENEMY_LIST	= new Dictionary<string, GameObject>();

	//Prefab
	private int m_EnemyIndex				= 0;
	/// <summary>
	/// Gimmick prefabs stored at the index they were requested with in Init; EnemyAllStun reads
	/// slot 1 and InitAttach the casino medal slot.
	/// </summary>
	private GameObject[] GIMMICK_LIST		= null;

	private int m_StageGimmick				= 0;
	/// <summary>
	/// Silhouette of the card being spawned; GetRateOfType reads it to decide which enemy types
	/// that card may become.
	/// </summary>
	private CardDefine.ESilhouette m_Silhouette	= CardDefine.ESilhouette.eMan;

	private bool m_isTutorial_1st			= false;

	[SerializeField]
	private UIMng m_UIMng					= null;
	[SerializeField]
	private UIGimmickMng m_UIGimmickMng		= null;
	[SerializeField]
	private GimmickEmitter m_GimmickEmitter	= null;

	//アタッチ
	[SerializeField]
	public GameObject HP_GAUGE_PARENT		= null;
	[SerializeField]
	public GameObject HP_GAUGE				= null;
	[SerializeField]
	public GameObject HIT_EFFECT_NORMAL		= null;
	[SerializeField]
	public GameObject HIT_EFFECT_CRITICAL	= null;
	[SerializeField]
	public GameObject SMOKE_EFFECT			= null;
	[SerializeField]
	public GameObject SHADOW				= null;
	[SerializeField]
	public GameObject BREAK_POINT			= null;
	[SerializeField]
	public GameObject THROW_LUMP			= null;
	[SerializeField]
	public GameObject THROW_STICK			= null;
	[SerializeField]
	public GameObject THROW_BALL			= null;


//--------------------------------------------------------------------------------------------------
//Public
//--------------------------------------------------------------------------------------------------
	public bool IsInitEnd { get; private set; }
	public int EnemyCount { get; private set; }
	public int EnemyMax   { get; private set; }

	public void Resume()
	{
		m_Stop = false;
	}

	public void Stop()
	{
		m_Stop = true;
	}

	private void SetTutorialState()
	{
		// The first tutorial counts as active until the hunt-1 tutorial step is recorded as done.
		m_isTutorial_1st = !TutorialMng.Inst.IsDone(TutorialDefine.ETutorialRivision.eHunt1Complete);
	}

	/// <summary>
	/// Must run before Update can spawn anything: it sets the camera, builds emit points, starts
	/// the prefab loads and resets the counters. In the first tutorial the emitter is stopped and
	/// IsInitEnd is set here, so spawning waits for Resume.
	/// </summary>
	public void Init(int stage, int stageGimmick, GameObject cam)
	{
		IsInitEnd = false;
		m_StageGimmick	= stageGimmick;
		m_CamObj		= cam;
		m_Camera		= m_CamObj.GetComponent<Camera>();
		m_FirstWalker	= false;

		SetTutorialState();

		if (m_isTutorial_1st)
		{
			Stop();
			CreateEmitTutorialPos();
			IsInitEnd = true;
		}
		else
		{
			CreateEmitPos();
		}

		ZALDENEX.Net.Tm_hunt_list huntlist = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList(GameMng.Inst.HuntInfo.StartHuntTempleteID);
		// Without a hunt template entry the round falls back to three enemies on the field.
		EnemyMax = huntlist != null ? huntlist.zombie_count : 3;

		string[] enemyModelList = GameMng.Inst.HuntInfo.GetHuntEnemyModelList();

		for (int ii = 0; ii < enemyModelList.Length; ii++)
		{
			// Loads finish through callbacks, so m_Init turns true when the callback count equals
			// the model count, failures included; a missing model reboots the app instead of being
			// stored. The callback's modelId is the loop index, used to map back to the model
			// name.
			ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab(ii, enemyModelList[ii], (modelId, modelObj) =>
			{
				m_InitCount ++;
				m_Init = m_InitCount == enemyModelList.Length ? true : false;

				if (modelObj == null)
				{
					ZALDENEXApp.SharedInstance.Reboot();
					return;
				}

				ENEMY_LIST.Add(enemyModelList[modelId], modelObj);
			});
		}

		// Stages without gimmick models get an empty array, and m_InitGimmick is set true right
		// away since no callback will arrive.
		int gimmickObjCount = GetGimmickModelCount();
		GIMMICK_LIST = new GameObject[gimmickObjCount];

		m_InitGimmick = GIMMICK_LIST.Length <= 0 ? true : false;
		for (int ii = 0; ii < gimmickObjCount; ii++)
		{
			string modelName = GetGimmickModelName(ii);
			ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab(ii, modelName, (index, modelObj) =>
			{
				m_InitGimmickCount ++;
				m_InitGimmick = m_InitGimmickCount == gimmickObjCount ? true : false;

				if (modelObj == null)
				{
					ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.Fatal);
					return;
				}

				GIMMICK_LIST[index] = modelObj;
			});
		}

		m_EnemyWalkNum = 0;
		m_EnemyWalkMax = 0;
		m_EnemyHuntNum = 0;
		m_EnemyHuntMax = 0;
		m_EnemyAtkNum = 0;
		m_EnemyAtkMax = 0;
		m_EnemyTopNum = 0;
		m_EnemyTopMax = 0;
		m_EnemyRoofNum = 0;
		m_EnemyRoofMax = 0;
		m_EnemyIndex = 0;
		// m_WalkEnable holds three areas, one per group of three walk points (point index / 3).
		m_WalkEnable = new bool[3];

		GameObject[] walkEmitPos = GameObject.FindGameObjectsWithTag("EnemyEmitWalkPos");
		m_EnemyWalkMax = walkEmitPos.Length;
		m_EmitPos_Walk = new HEnemyEmitPos[m_EnemyWalkMax];
		// fieldOfView is in degrees and is converted to radians before the cosine, so a 60 degree
		// view gives 0.5; the first tutorial uses a fixed 10 instead.
		float areaRange = m_isTutorial_1st ? 10f : Mathf.Cos(m_Camera.fieldOfView / 180.0f * Mathf.PI);

		// Walk points are expected to carry HEnemyEmitPos already (CreateEmitPos and
		// CreateEmitTutorialPos add it), so it is fetched rather than added. The loop index
		// becomes the point's index, which DeleteEnemy and GetCreateWalkerPos divide by three to
		// get the area.
		for (int i = 0; i < walkEmitPos.Length; i++)
		{
			m_EmitPos_Walk[i] = walkEmitPos[i].GetComponent<HEnemyEmitPos>();
			m_EmitPos_Walk[i].Init(i, m_CamObj, areaRange);
		}

		GameObject[] huntEmitPos = GameObject.FindGameObjectsWithTag("EnemyEmitHuntPos");
		m_EnemyHuntMax = huntEmitPos.Length;
		m_EmitPos_Hunt = new HEnemyEmitPos[m_EnemyHuntMax];

		for (int i = 0; i < huntEmitPos.Length; i++)
		{
			// Hunt and attack points get a new HEnemyEmitPos each and are initialised without an
			// index; top and roof points below receive their find-order index.
			m_EmitPos_Hunt[i] = huntEmitPos[i].AddComponent<HEnemyEmitPos>();
			m_EmitPos_Hunt[i].Init(m_CamObj, areaRange);
		}

		GameObject[] AtkEmitPos = GameObject.FindGameObjectsWithTag("EnemyEmitAtkPos");
		m_EnemyAtkMax = AtkEmitPos.Length;
		m_EmitPos_Atk = new HEnemyEmitPos[m_EnemyAtkMax];

		for (int i = 0; i < AtkEmitPos.Length; i++)
		{
			m_EmitPos_Atk[i] = AtkEmitPos[i].AddComponent<HEnemyEmitPos>();
			m_EmitPos_Atk[i].Init(m_CamObj, areaRange);
		}

		GameObject[] topEmitPos = GameObject.FindGameObjectsWithTag("EnemyEmitTopPos");
		m_EnemyTopMax = topEmitPos.Length;
		m_EmitPos_Top = new HEnemyEmitPos[m_EnemyTopMax];

		for (int i = 0; i < topEmitPos.Length; i++)
		{
			m_EmitPos_Top[i] = topEmitPos[i].AddComponent<HEnemyEmitPos>();
			m_EmitPos_Top[i].Init(i, m_CamObj, areaRange);
		}

		GameObject[] roofEmitPos = GameObject.FindGameObjectsWithTag("EnemyEmitRoofPos");
		m_EnemyRoofMax = roofEmitPos.Length;
		m_EmitPos_Roof = new HEnemyEmitPos[m_EnemyRoofMax];

		for (int i = 0; i < roofEmitPos.Length; i++)
		{
			m_EmitPos_Roof[i] = roofEmitPos[i].AddComponent<HEnemyEmitPos>();
			m_EmitPos_Roof[i].Init(i, m_CamObj, areaRange);
		}

		for (int ii = 0; ii < m_EnemyTypeRate.Length; ii++)
		{
			m_EnemyTypeRate[ii] = HuntDefine.ENEMY_TYPE_APP_RATE[ii];
		}
	}

	/// <summary>
	/// Undoes the bookkeeping of one enemy: frees the emit point holding its index, lowers the
	/// counter of its type and drops it from m_EnemyArray. The object is destroyed only when
	/// isDestroy is true. The enemy must carry HEnemyBase.
	/// </summary>
	public void DeleteEnemy(GameObject enemy, bool isDestroy = false)
	{
		HEnemyBase cs = enemy.GetComponent<HEnemyBase>();
		int index = cs.Index;
		HuntDefine.EEnemyType type = cs.EnemyType;

		switch (type)
		{
		case HuntDefine.EEnemyType.eWalker:
		case HuntDefine.EEnemyType.eParachute:
			// Walkers and parachute enemies share the walk points. Freeing a walk point also
			// clears its area flag; for example, point 4 clears area 4 / 3 = 1, letting
			// GetCreateWalkerPos use that area again.
			foreach (HEnemyEmitPos walkEmitPos in m_EmitPos_Walk)
			{
				if (walkEmitPos.UnsetEnemyIndex(index))
				{
					int area = walkEmitPos.GetEmitPosIndex() / 3;
					m_WalkEnable[area] = false;

					break;
				}
			}
			m_EnemyWalkNum --;
			break;
		case HuntDefine.EEnemyType.eHunter:
			foreach (HEnemyEmitPos huntEmitPos in m_EmitPos_Hunt)
			{
				if (huntEmitPos.UnsetEnemyIndex(index))
				{
					break;
				}
			}
			m_EnemyHuntNum --;
			break;
		case HuntDefine.EEnemyType.eAttacker:
			foreach (HEnemyEmitPos atkEmitPos in m_EmitPos_Atk)
			{
				if (atkEmitPos.UnsetEnemyIndex(index))
				{
					break;
				}
			}
			m_EnemyAtkNum --;
			break;
		case HuntDefine.EEnemyType.eStrTop:
			foreach (HEnemyEmitPos topEmitPos in m_EmitPos_Top)
			{
				if (topEmitPos.UnsetEnemyIndex(index))
				{
					break;
				}
			}
			m_EnemyTopNum --;
			break;
		case HuntDefine.EEnemyType.eStrRoof:
			foreach (HEnemyEmitPos roofEmitPos in m_EmitPos_Roof)
			{
				if (roofEmitPos.UnsetEnemyIndex(index))
				{
					break;
				}
			}
			m_EnemyRoofNum --;
			break;
		}

		m_EnemyArray.Remove(enemy);

		if (isDestroy)
		{
			Destroy(enemy);
		}
	}

	public void DeleteEnemyAll()
	{
		// Collects by the Enemy tag, so every object with that tag is run through DeleteEnemy and
		// destroyed.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

		foreach (GameObject enemy in enemies)
		{
			DeleteEnemy(enemy, true);
		}
	}

	public void EnemyAllBreak()
	{
		HEnemyBase[] enemies = FindObjectsOfType<HEnemyBase>();

		foreach (HEnemyBase enemy in enemies)
		{
			if (enemy.IsDead())
				continue;
			
			enemy.SetBreak();
		}
	}

	public void EnemyAllStun(float timer)
	{
		HEnemyBase[] enemies = FindObjectsOfType<HEnemyBase>();
		
		foreach (HEnemyBase enemy in enemies)
		{
			if (enemy.IsDead())
				continue;
			
			// Each living enemy gets gimmick prefab 1 attached to its head for timer seconds and
			// is stunned for the same time.
			HEnemyAttach.Create(enemy.gameObject, GIMMICK_LIST[1], HEnemyAttach.EParts.eHead, timer);
			enemy.SetStun(timer, false);
		}
	}

	/// <summary>
	/// Returns the living enemies whose ViewingInScoop is true, or null rather than an empty array
	/// when there are none, so callers must check for null.
	/// </summary>
	public HEnemyBase[] GetEnemyInViewList()
	{
		HEnemyBase[] enemies = FindObjectsOfType<HEnemyBase>();
		ArrayList inViewEnemies = new ArrayList();

		foreach (HEnemyBase enemy in enemies)
		{
			if (enemy.IsDead())
				continue;
			
			if (!enemy.ViewingInScoop)
				continue;
			
			inViewEnemies.Add(enemy);
		}

		if (inViewEnemies.Count <= 0)
			return null;
		else
			return (HEnemyBase[])inViewEnemies.ToArray(typeof(HEnemyBase));
	}

	/// <summary>
	/// Linear search for the point whose reserved enemy index matches; null when no point holds it.
	/// </summary>
	private HEnemyEmitPos GetEmitPos(int index, HEnemyEmitPos[] source)
	{
		foreach (HEnemyEmitPos state in source)
		{
			if (state.IsMatchEnemyIndex(index))
			{
				return state;
			}
		}

		return null;
	}

	/// <summary>
	/// Searches the point array that matches the enemy's type, the same grouping DeleteEnemy uses;
	/// other types give null.
	/// </summary>
	public HEnemyEmitPos GetEnemyEmitPos(HEnemyBase targetEnemy)
	{
		switch (targetEnemy.EnemyType)
		{
		case HuntDefine.EEnemyType.eWalker:
		case HuntDefine.EEnemyType.eParachute:
			return GetEmitPos(targetEnemy.Index, m_EmitPos_Walk);
		case HuntDefine.EEnemyType.eAttacker:
			return GetEmitPos(targetEnemy.Index, m_EmitPos_Atk);
		case HuntDefine.EEnemyType.eHunter:
			return GetEmitPos(targetEnemy.Index, m_EmitPos_Hunt);
		case HuntDefine.EEnemyType.eStrRoof:
			return GetEmitPos(targetEnemy.Index, m_EmitPos_Roof);
		case HuntDefine.EEnemyType.eStrTop:
			return GetEmitPos(targetEnemy.Index, m_EmitPos_Top);
		default:
			return null;
		}
	}

//--------------------------------------------------------------------------------------------------
//ボス
//--------------------------------------------------------------------------------------------------
	public HEnemyBase CreateBoss(HuntDefine.EBoss boss, Vector3 pos)
	{
		return null;
	}

//--------------------------------------------------------------------------------------------------
//Private
//--------------------------------------------------------------------------------------------------
	void Start()
	{
		// The tutorial check also runs here so the emitter is stopped even if Init has not run
		// yet.
		SetTutorialState();
		
		if (m_isTutorial_1st)
		{
			Stop();
		}
	}


	void Update()
	{
		// Nothing spawns until both prefab sets are loaded, while stopped, or while a creation is
		// waiting for its assets.
		if (!m_Init || !m_InitGimmick || m_Stop || m_isNowCreatingEnemy)
			return;

		if (m_isTutorial_1st)
		{
			// Hunters and attackers are not counted in the tutorial; one enemy is kept alive at a
			// time.
			EnemyCount = m_EnemyWalkNum + m_EnemyTopNum + m_EnemyRoofNum;
			if (EnemyCount < 1)
			{
				CreateTutorialEnemy();
			}
		}
		else
		{
			EnemyCount = m_EnemyWalkNum + m_EnemyHuntNum
				+ m_EnemyAtkNum + m_EnemyTopNum + m_EnemyRoofNum;
		
			// Only one enemy is started per frame. IsInitEnd turns true the first time the field
			// is full and stays true after enemies are removed, since only Init clears it.
			if (EnemyCount < EnemyMax)
			{
				CreateEnemy();
			}
			else
			{
				IsInitEnd = true;
			}

		}
	}


	/// <summary>
	/// Casino and BallPark load two gimmick models; every other stage loads none.
	/// </summary>
	private int GetGimmickModelCount()
	{
		switch ((HuntDefine.EStage)m_StageGimmick)
		{
		case HuntDefine.EStage.eNewYork:
		case HuntDefine.EStage.eJungle:
		case HuntDefine.EStage.eCarrier:
			return 0;
		case HuntDefine.EStage.eCasino:
			return 2;
		case HuntDefine.EStage.eBallPark:
			return 2;
		default:
			return 0;
		}
	}

	private string GetGimmickModelName(int idx)
	{
		switch ((HuntDefine.EStage)m_StageGimmick)
		{
		case HuntDefine.EStage.eNewYork:
		case HuntDefine.EStage.eJungle:
		case HuntDefine.EStage.eCarrier:
		case HuntDefine.EStage.ePrison:
		case HuntDefine.EStage.eMetroEx:
			return null;
		case HuntDefine.EStage.eCasino:
			// Concatenating the enum prepends its name, so the result is eCasino followed by
			// CASINO_OBJ_NAME[idx].
			return ((HuntDefine.EStage)m_StageGimmick) + HuntAssetDefine.CASINO_OBJ_NAME [idx];
		case HuntDefine.EStage.eBallPark:
			return ((HuntDefine.EStage)m_StageGimmick) + HuntAssetDefine.BALLPARK_OBJ_NAME [idx];
		default:
			return null;
		}
	}

	/// <summary>
	/// Creates the single tutorial walk point. Dividing by 360 halves the angle, so the 25 given
	/// becomes 12.5 degrees; at radius 13 that puts the point near (2.81, 0, 12.69).
	/// </summary>
	private void CreateEmitTutorialPos()
	{
		float angle = 25.0f;
		float dist = 4.0f;
		float posX = (dist + 9) * Mathf.Sin(Mathf.PI * angle / 360.0f);
		float posZ = (dist + 9) * Mathf.Cos(Mathf.PI * angle / 360.0f);

		GameObject player = GameObject.Find("First Person Controller/Main Camera") as GameObject;
		
		GameObject newObj = Instantiate(MCSceneAssets.Load("Hunt/Enemy/EnemyEmitWalkPos")) as GameObject;
		// The facing is taken from the prefab's spawn position toward the camera and flattened to
		// the ground plane, before the point is moved to its final position.
		Vector3 dirVec = m_CamObj.transform.position - newObj.transform.position;
		dirVec.y = 0;
		dirVec.Normalize();
		newObj.transform.position = new Vector3(posX, 0, posZ);
		newObj.transform.forward = dirVec;
		// The point is parented under the object found at the main camera path.
		ParentChild.MakeParentChild(player, newObj);
		newObj.AddComponent<HEnemyEmitPos>();
	}

	/// <summary>
	/// Lays out nine walk points on three rings, three points 120 degrees apart per ring at radius
	/// 9 + 4 * row. Row 0 starts at 0 degrees; rows 1 and 2 start at half the field of view and add
	/// a random 25 to 45 degree shift, drawn anew per row and multiplied by the row number, all
	/// turned the same random way. With a 60 degree view, the positive side and a shift of 30, row
	/// 1 lies at 60, 180 and 300 degrees on radius 13; if row 2 also draws 30, it lies at 90, 210
	/// and 330 degrees on radius 17.
	/// </summary>
	private void CreateEmitPos()
	{
		Vector3[,] posArray = new Vector3[3, 3];
		float limitRandom = Random.value < 0.5f ? 1.0f : -1.0f;
		float baseAngle = 0;
		float adjustAngle = 0;
		
		for (int row = 0; row < 3; row++)
		{
			if (row > 0)
			{
				baseAngle = m_Camera.fieldOfView / 2 * limitRandom;
				adjustAngle = Random.Range(25.0f * limitRandom, 45.0f * limitRandom);
			}

			for (int col = 0; col < 3; col++)
			{
				float angle = baseAngle + 120.0f * col + adjustAngle * row;
				float dist = 4.0f * row;
				float posX = (dist + 9) * Mathf.Sin(Mathf.PI * angle / 180.0f);
				float posZ = (dist + 9) * Mathf.Cos(Mathf.PI * angle / 180.0f);
				posArray[row, col] = new Vector3(posX, -1000, posZ);
			}
		}

		for (int r = 0; r < 3; r++)
		{
			for (int c = 0; c < 3; c++)
			{
				GameObject newObj = Instantiate(MCSceneAssets.Load("Hunt/Enemy/EnemyEmitWalkPos")) as GameObject;
				newObj.transform.position = posArray[r, c];
				// Row 0, column 0 is flagged as the first point, which GetCreateWalkerPos accepts
				// even when it is not otherwise enabled.
				if (r == 0 && c == 0)
				{
					HEnemyEmitPos parent = newObj.AddComponent<HEnemyEmitPos>();
					parent.SetFirstPoint(true);
				}
				else
				{
					newObj.AddComponent<HEnemyEmitPos>();
				}
			}
		}
	}

	/// <summary>
	/// Spawns the next tutorial enemy. Every card but the last of the field deck comes out as a
	/// walker at walk point 0 lowered to y -1000. The last card, where m_EnemyIndex equals DeckNum
	/// - 1, comes out as a roof enemy at roof point 1 at its own height. With a five-card deck,
	/// indices 0 to 3 walk and index 4 is the roof enemy.
	/// </summary>
	private void CreateTutorialEnemy()
	{
		if (ENEMY_LIST.Count <= 0)
			return;

		// From here on every exit path must call enemyCreateEnd, or Update never starts another
		// enemy.
		m_isNowCreatingEnemy = true;

		GameObject popEnemy = null;
		HuntCardInfo info = null;
		int damageCount = 0;
		
		GetPopTutorialEnemy(ref popEnemy, ref info, ref damageCount);
		if (popEnemy == null)
		{
			enemyCreateEnd();
			return;
		}

		m_Silhouette = info.Silhouette;

		HEnemyEmitPos emitPos = GetCreateTutorialPos();
		if (emitPos == null)
		{
			enemyCreateEnd();
			return;
		}
		Vector3 vecEmitPos = emitPos.transform.position;
		HuntDefine.EEnemyType type = HuntDefine.EEnemyType.eStrRoof;

		if (m_EnemyIndex != (GameMng.Inst.PlayerInfo.Deck.FieldDeck.DeckNum - 1))
		{
			vecEmitPos.y = -1000;
			type = HuntDefine.EEnemyType.eWalker;
		}

		// The point is reserved under the current index before the asynchronous preload. InitEnemy
		// gives the enemy that same index because m_EnemyIndex only advances in its callback and
		// only one creation runs at a time.
		emitPos.SetEnemyIndex(m_EnemyIndex);
		InitEnemy(info, damageCount, type, ()=>{
			GameObject enemy = Instantiate(popEnemy, vecEmitPos, Quaternion.identity) as GameObject;

			InitEnemyModel((int)info.Silhouette, enemy);

			return enemy.GetComponent<HEnemyBase>();
		});
	}

	/// <summary>
	/// Spawns the next card of the hunt. A missing card, a missing model or non-positive HP ends
	/// the attempt without spawning, and Update tries again next frame.
	/// </summary>
	private void CreateEnemy()
	{
		if (ENEMY_LIST.Count <= 0)
			return;

		m_isNowCreatingEnemy = true;

		GameObject popEnemy = null;
		HuntCardInfo info = null;
		int damageCount = 0;
		
		GetPopEnemy(ref popEnemy, ref info, ref damageCount);

		if (popEnemy == null || info == null || damageCount <= 0)
		{
			enemyCreateEnd();
			return;
		}

		m_Silhouette = info.Silhouette;

		HuntDefine.EEnemyType type = (HuntDefine.EEnemyType)GetEnemyType();
		
		HEnemyEmitPos emitPos = null;
		
		switch (type)
		{
		case HuntDefine.EEnemyType.eWalker:
			emitPos = GetCreateWalkerPos();
			break;
		case HuntDefine.EEnemyType.eHunter:
			emitPos = GetCreateHunterPos();
			break;
		case HuntDefine.EEnemyType.eAttacker:
			emitPos = GetCreateAttackerPos();
			break;
		case HuntDefine.EEnemyType.eStrTop:
			emitPos = GetCreateStraightPos(true);
			break;
		case HuntDefine.EEnemyType.eStrRoof:
			emitPos = GetCreateStraightPos(false);
			break;
		}
		
		// When the chosen type has no free point, the enemy falls back to a walker. If no walk
		// area is free either, the card index is stepped back so the same card is drawn on the
		// next try.
		if (emitPos == null)
		{
			type = HuntDefine.EEnemyType.eWalker;
			emitPos = GetCreateWalkerPos();
			if (emitPos == null)
			{
				GameMng.Inst.HuntInfo.DecrimentHuntCardListIdx();
				enemyCreateEnd();
				return;
			}
		}
		
		emitPos.SetEnemyIndex(m_EnemyIndex);
		
		InitEnemy(info, damageCount, type, ()=>{
			// Only the y and w components of the point's rotation quaternion are kept; x and z are
			// zeroed.
			Quaternion rot = emitPos.transform.rotation;
			rot.x = 0;
			rot.z = 0;
			GameObject enemy = Instantiate(popEnemy, emitPos.transform.position, rot) as GameObject;

			InitEnemyModel((int)info.Silhouette, enemy);
			InitAttach(info, enemy);

			return enemy.GetComponent<HEnemyBase>();
		});
	}
	
	/// <summary>
	/// Adds the behaviour component unless the instance already has one: HEnemyTutorial in the
	/// first tutorial, otherwise HEnemyBird for silhouette value 4 and HEnemyCommon for the rest.
	/// </summary>
	private void InitEnemyModel(int idx, GameObject modelObj)
	{
		if (m_isTutorial_1st)
		{
			if (modelObj.GetComponent<HEnemyTutorial>() != null)
			{
				return;
			}
			modelObj.AddComponent<HEnemyTutorial>();
		}
		else
		{
			if (modelObj.GetComponent<HEnemyBase>() != null)
			{
				return;
			}
			if ( idx == 4 )
			{
				modelObj.AddComponent<HEnemyBird>();
			}
			else
			{
				modelObj.AddComponent<HEnemyCommon>();
			}
		}
	}

	/// <summary>
	/// While any hunter or attacker is alive, and for the first enemy of the round, the type is
	/// walker. Otherwise a type is drawn in proportion to GetRateOfType.
	/// </summary>
	private int GetEnemyType()
	{
		if ((m_EnemyHuntNum + m_EnemyAtkNum) > 0)
			return (int)HuntDefine.EEnemyType.eWalker;

		if (m_EnemyIndex == 0)
			return (int)HuntDefine.EEnemyType.eWalker;

		float sumRate = 0;

		for (HuntDefine.EEnemyType type = HuntDefine.EEnemyType.eWalker; ((int)type) < (int)HuntDefine.EEnemyType.eMax; type++)
		{
			sumRate += GetRateOfType(type);
		}

		// Example: weights of walker 50, hunter 20, attacker 30 and the others 0 give a sum of
		// 100; a draw of 60 passes walker (50) and stops at hunter (70).
		float random = Random.Range(1.0f, sumRate);

		sumRate = 0;

		int result = 0;

		for (HuntDefine.EEnemyType type = HuntDefine.EEnemyType.eWalker; ((int)type) < (int)HuntDefine.EEnemyType.eMax; type++)
		{
			sumRate += GetRateOfType(type);
			if (random < sumRate)
			{
				result = (int)type;
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// A type's weight is its entry in m_EnemyTypeRate, or 0 when the hunt's switch for it is off,
	/// the checked counter has reached its cap, or the silhouette rules it out. Hunter, top and
	/// roof need a man, woman or giant silhouette; attackers take any silhouette but bird.
	/// </summary>
	private float GetRateOfType(HuntDefine.EEnemyType type)
	{
		switch (type)
		{
		case HuntDefine.EEnemyType.eWalker:
			if (GameMng.Inst.HuntInfo.GetEnemySwitch(type) && m_EnemyAtkNum < m_EnemyAtkMax)
			{
				return m_EnemyTypeRate[(int)HuntDefine.EEnemyType.eWalker];
			}
			break;
		case HuntDefine.EEnemyType.eHunter:
			if (GameMng.Inst.HuntInfo.GetEnemySwitch(type) && m_EnemyHuntNum < m_EnemyHuntMax)
			{
				if (m_Silhouette == CardDefine.ESilhouette.eMan ||
				    m_Silhouette == CardDefine.ESilhouette.eWoman ||
				    m_Silhouette == CardDefine.ESilhouette.eGiant)
				{
					return m_EnemyTypeRate[(int)HuntDefine.EEnemyType.eHunter];
				}
			}
			break;
		case HuntDefine.EEnemyType.eAttacker:
			if (GameMng.Inst.HuntInfo.GetEnemySwitch(type) && m_EnemyAtkNum < m_EnemyAtkMax)
			{
				if (m_Silhouette != CardDefine.ESilhouette.eBird)
				{
					return m_EnemyTypeRate[(int)HuntDefine.EEnemyType.eAttacker];
				}
			}
			break;
		case HuntDefine.EEnemyType.eStrTop:
			if (GameMng.Inst.HuntInfo.GetEnemySwitch(type) && m_EnemyTopNum < m_EnemyTopMax)
			{
				if (m_Silhouette == CardDefine.ESilhouette.eMan ||
				    m_Silhouette == CardDefine.ESilhouette.eWoman ||
				    m_Silhouette == CardDefine.ESilhouette.eGiant)
				{
					return m_EnemyTypeRate[(int)HuntDefine.EEnemyType.eStrTop];
				}
			}
			break;
		case HuntDefine.EEnemyType.eStrRoof:
			if (GameMng.Inst.HuntInfo.GetEnemySwitch(type) && m_EnemyRoofNum < m_EnemyRoofMax)
			{
				if (m_Silhouette == CardDefine.ESilhouette.eMan ||
				    m_Silhouette == CardDefine.ESilhouette.eWoman ||
				    m_Silhouette == CardDefine.ESilhouette.eGiant)
				{
					return m_EnemyTypeRate[(int)HuntDefine.EEnemyType.eStrRoof];
				}
			}
			break;
		}

		return 0;
	}

	/// <summary>
	/// Preloads the card's hunt assets and only then, in the callback, creates the enemy through
	/// getEnemyBase, initialises it with the current m_EnemyIndex and counts it under its type.
	/// Because the counters change only here, Update's count leaves out an enemy still loading;
	/// m_isNowCreatingEnemy covers that gap.
	/// </summary>
	private void InitEnemy(HuntCardInfo huntCardInfo, int damageCount, HuntDefine.EEnemyType enemyType,
		System.Func<HEnemyBase> getEnemyBase)
	{
		bool isEnablePointMesh = true;
		ZALDENEXApp.SharedInstance.CardAssets.PreLoadHunt(huntCardInfo.CardTemplateID, isEnablePointMesh, () =>
		{
			HEnemyBase cs = getEnemyBase();

			cs.Init(m_EnemyIndex, huntCardInfo, damageCount, enemyType);

			m_EnemyArray.Add(cs.gameObject);
			// m_EnemyIndex is a running serial for the round and is also the key emit points use
			// to match enemies.
			m_EnemyIndex ++;
			
			switch (enemyType)
			{
			case HuntDefine.EEnemyType.eWalker:
				m_EnemyWalkNum ++;
				break;
			case HuntDefine.EEnemyType.eHunter:
				m_EnemyHuntNum ++;
				break;
			case HuntDefine.EEnemyType.eAttacker:
				m_EnemyAtkNum ++;
				break;
			case HuntDefine.EEnemyType.eStrTop:
				m_EnemyTopNum ++;
				break;
			case HuntDefine.EEnemyType.eStrRoof:
				m_EnemyRoofNum ++;
				break;
			}

			enemyCreateEnd();
		});
	}

	/// <summary>
	/// Adds stage-specific extras per enemy. On the casino stage, medal cards get the medal gimmick
	/// on their HP gauge. On the carrier stage, cards with a lot index of 0 or more spawn relief
	/// goods at the gimmick emitter's position.
	/// </summary>
	private void InitAttach(HuntCardInfo info, GameObject enemy)
	{
		switch ((HuntDefine.EStage)m_StageGimmick)
		{
		case HuntDefine.EStage.eCasino:
			if (info.IsMedal)
			{
				HEnemyAttach.Create(enemy, GIMMICK_LIST[(int)HuntDefine.EStageCasino.eOBJ_ATTACH_MEDAL], HEnemyAttach.EParts.eHPGauge, 0f);
			}
			break;
		case HuntDefine.EStage.eCarrier:
			if (info.LotIndex >= 0)
			{
				ReliefGoods.Create((HuntDefine.EStage)m_StageGimmick, info, m_UIMng, m_UIGimmickMng, m_GimmickEmitter.GetGimmickPosition());
			}
			break;
		default:
			break;
		}
	}

	private HEnemyEmitPos GetCreateTutorialPos()
	{
		if (m_EnemyIndex == (GameMng.Inst.PlayerInfo.Deck.FieldDeck.DeckNum - 1))
		{
			return m_EmitPos_Roof[1];
		}
		return m_EmitPos_Walk[0];
	}
	
	/// <summary>
	/// Candidates are points that are enabled, or the flagged first point, in an area with no
	/// walker yet. The first walker of the round takes the first candidate in array order and
	/// clears its first-point flag; later walkers pick at random. The chosen point's area stays
	/// marked occupied until DeleteEnemy frees it.
	/// </summary>
	private HEnemyEmitPos GetCreateWalkerPos()
	{
		ArrayList enableEmitPos = new ArrayList();
		
		foreach (HEnemyEmitPos state in m_EmitPos_Walk)
		{
			if (state.IsEnableEmit() || state.GetFirstPoint())
			{
				int area = state.GetEmitPosIndex() / 3;

				if (!m_WalkEnable[area])
				{
					enableEmitPos.Add(state);
				}
			}
		}

		// Null when every area is occupied or no point qualifies, which sends CreateEnemy to its
		// walker fallback or makes it give up on the card.
		if (enableEmitPos.Count == 0)
			return null;

		int order = Random.Range(0, enableEmitPos.Count);

		if (!m_FirstWalker)
		{
			order = 0;
			m_FirstWalker = true;
			((HEnemyEmitPos)enableEmitPos[order]).SetFirstPoint(false);
		}

		m_WalkEnable[((HEnemyEmitPos)enableEmitPos[order]).GetEmitPosIndex() / 3] = true;

		return ((HEnemyEmitPos)enableEmitPos[order]);
	}

	/// <summary>
	/// Random pick among enabled hunt points; null when none is enabled.
	/// </summary>
	private HEnemyEmitPos GetCreateHunterPos()
	{
		ArrayList enableEmitPos = new ArrayList();

		foreach (HEnemyEmitPos state in m_EmitPos_Hunt)
		{
			if (state.IsEnableEmit())
			{
				enableEmitPos.Add(state);
			}
		}

		if (enableEmitPos.Count == 0)
			return null;

		int order = Random.Range(0, enableEmitPos.Count);

		return ((HEnemyEmitPos)enableEmitPos[order]);
	}

	private HEnemyEmitPos GetCreateAttackerPos()
	{
		ArrayList enableEmitPos = new ArrayList();
		
		foreach (HEnemyEmitPos state in m_EmitPos_Atk)
		{
			if (state.IsEnableEmit())
			{
				enableEmitPos.Add(state);
			}
		}
		
		if (enableEmitPos.Count == 0)
			return null;
		
		int order = Random.Range(0, enableEmitPos.Count);
		
		return ((HEnemyEmitPos)enableEmitPos[order]);
	}

	/// <summary>
	/// Top and roof points share this selector; isTop chooses the array.
	/// </summary>
	private HEnemyEmitPos GetCreateStraightPos(bool isTop)
	{
		ArrayList enableEmitPos = new ArrayList();

		HEnemyEmitPos[] source = isTop ? m_EmitPos_Top : m_EmitPos_Roof;

		foreach (HEnemyEmitPos state in source)
		{
			if (state.IsEnableEmit())
			{
				enableEmitPos.Add(state);
			}
		}

		if (enableEmitPos.Count == 0)
			return null;

		int order = Random.Range(0, enableEmitPos.Count);

		return ((HEnemyEmitPos)enableEmitPos[order]);
	}

	/// <summary>
	/// The tutorial card and its damage count follow the tutorial hunt count. The model must be one
	/// of those loaded in Init, or the dictionary lookup throws.
	/// </summary>
	private void GetPopTutorialEnemy(ref GameObject popEnemy, ref HuntCardInfo huntCardInfo, ref int damageCount)
	{
		int huntCount = TutorialMng.Inst.Hunt.GetHuntCount();
		huntCardInfo = GameMng.Inst.HuntInfo.GetTutorialHuntCardInfo(huntCount);
		string modelName = GameMng.Inst.HuntInfo.GetHuntEnemyModelName(huntCardInfo.CardTemplateID);
		popEnemy = ENEMY_LIST[modelName];

		damageCount = huntCardInfo.GetDamageCount(huntCount);
	}

	/// <summary>
	/// Leaves popEnemy null and damageCount 0 when no card is left, which CreateEnemy treats as
	/// nothing to spawn. Normal enemies take the card's HP as their damage count.
	/// </summary>
	private void GetPopEnemy(ref GameObject popEnemy, ref HuntCardInfo huntCardInfo, ref int damageCount)
	{
		huntCardInfo = GameMng.Inst.HuntInfo.GetHuntCardInfo();
		
		if (huntCardInfo == null)
			return;

		
		string modelName = GameMng.Inst.HuntInfo.GetHuntEnemyModelName(huntCardInfo.CardTemplateID);
		popEnemy = ENEMY_LIST[modelName];
		
		damageCount = huntCardInfo.Hp;
	}

	/// <summary>
	/// Clears the creation lock so Update can start the next enemy.
	/// </summary>
	private void enemyCreateEnd()
	{
		m_isNowCreatingEnemy = false;
	}
}
