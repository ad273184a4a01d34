/*
 * Spawns a supply crate at a gimmick emit position, glides it down and sideways into place, and
 * opens it when it is hit. Create loads the model asynchronously and calls Init, which reserves
 * the emit position, picks a random start point and drop height, and enters eFall. Update runs the
 * current step and turns the crate toward the main camera every frame. HitCalc applies the lot's
 * effect from the supply list and switches to eItem, where the parachute rises and fades. Dispose
 * frees the emit position and destroys the object, and it is reached from a timed-out fall, a
 * finished item animation or an unknown effect.
 */
using UnityEngine;

/// <summary>
/// リリーフ物資.
/// </summary>
public class ReliefGoods : GimmickBase
{
	/// <summary>
	/// Update dispatches on this step: eIdle does nothing, eFall runs Fall() and eItem runs Item().
	/// </summary>
	private enum EStep
	{
		eIdle,
		eFall,
		eItem,
	}

	private ReliefGoods.EStep m_Step = EStep.eIdle;
	private UIMng m_UIMng = null;
	private UIGimmickMng m_UIGimmickMng = null;
	private HuntCardInfo m_CardInfo = null;
	private GimmickEmitPos m_GimmickPos = null;
	private Animator m_BoxAnim = null;
	private Animator m_ItemAnim = null;
	private GameObject m_Bullet = null;
	private GameObject m_10Sec = null;
	private GameObject m_20Sec = null;
	private GameObject m_MainCamera = null;
	private GameObject m_PartiSupply = null;
	private GameObject m_PartiItem = null;
	private GameObject m_Parachute = null;
	private Renderer m_ParaAlpha = null;
	/// <summary>
	/// Unit direction pointing from m_MoveFirstPos back toward m_BasePos, so the horizontal glide
	/// ends at the emit position.
	/// </summary>
	private Vector3 m_Dirction = new Vector3();
	private Vector3 m_BasePos = new Vector3();
	private Vector3 m_ParaBasePos = new Vector3();
	private Vector3 m_MoveFirstPos = new Vector3();
	private bool m_Pause = false;

	/// <summary>
	/// 落下演出の時間.
	/// </summary>
	private const float FALL_MOVE_TIME = 12.0f;
	/// <summary>
	/// アイテム演出の時間.
	/// </summary>
	private const float ITEM_ANIM_TIME = 2.0f;
	/// <summary>
	/// 生成位置の左右のずらし範囲（±）.
	/// </summary>
	private const float BASE_AREA = 3.0f;
	/// <summary>
	/// ベースとなる高さ.
	/// </summary>
	private const float BASE_Y = 20.0f;
	/// <summary>
	/// パラシュートが開くときの高さ.
	/// </summary>
	private const float BASE_PARA_Y = 5.0f;

	private float m_Time = 0.0f;
	/// <summary>
	/// Start height of the drop; each frame subtracts a share of m_MoveRangeY from it.
	/// </summary>
	private float m_BaseY = 0.0f;
	private float m_MoveRangeY = 0.0f;
	private float m_MoveDist = 0.0f;

	public static void Create(HuntDefine.EStage stage, HuntCardInfo info, UIMng uiMng, UIGimmickMng uiGimmickMng, GimmickEmitPos emitPos)
	{
		// The prefab name is the stage enum's text followed by the second entry of
		// CARRIER_OBJ_NAME.
		string objName = stage.ToString() + HuntAssetDefine.CARRIER_OBJ_NAME[1]; 

		// The load finishes in a callback, so the crate does not exist yet when Create returns,
		// and nothing is spawned if the model comes back null.
		ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab( 0, objName, (int idx, GameObject modelObj) => {
			if( modelObj != null ){
				GameObject emitObj = GameObject.Instantiate<GameObject>(modelObj);
				ReliefGoods goods  = emitObj.AddComponent<ReliefGoods>();
				goods.Init(info, uiMng, uiGimmickMng, emitPos);
			}
		});
	}

	/// <summary>
	/// 当たり計算.
	/// </summary>
	public override void HitCalc()
	{
		// m_InValid makes the hit apply only once, so a second hit during the item animation is
		// ignored.
		if (m_InValid) return;
		m_InValid = true;
		ZALDENEX.Net.Tm_carrier_supply_list list = ZALDENEXApp.SharedInstance.ParamManager.GetTmCarrierSupplyList(m_CardInfo.LotIndex);
		// The lot's effect id selects the item shown and the UI effect played; value0 and value1
		// come from the same supply-list row.
		switch((HuntStageDefine.EReliefEffect)list.effect_id) 
		{
		case HuntStageDefine.EReliefEffect.eReload:
			m_Bullet.SetActive(true);
			UICarrierReload.Create(m_UIMng);
			break;
		case HuntStageDefine.EReliefEffect.e10Bonus:
			//増える時間表記
			m_10Sec.SetActive(true);
			UICarrierTenBonus.Create(m_UIMng, list.value0);
			break;
		case HuntStageDefine.EReliefEffect.e20Bonus:
			m_20Sec.SetActive(true);
			UICarrierTwentyBonus.Create(m_UIMng, list.value0);
			break;
		case HuntStageDefine.EReliefEffect.eBomb:
			// 爆弾
			SetInvalidItem();
			// Random.Range with ints excludes its upper bound, so the +1 makes value1 reachable.
			// With value0 2 and value1 4, bombNum is 2, 3 or 4.
			int bombNum = Random.Range(list.value0, list.value1 + 1);
			m_UIGimmickMng.Carrier.Play(bombNum);
			break;
		default:
			// An effect id not listed here removes the crate without recording the lot index or
			// playing any animation.
			Dispose();
			return;
		}
		// This is reached only for the four handled effects, and it records this lot with the
		// quest manager.
		GameMng.Inst.QuestMng.HuntQuestMng.Add_LotIndex(m_CardInfo.LotIndex);
		m_BoxAnim.enabled = true;
		m_ItemAnim.enabled = true;
		m_PartiSupply.SetActive(true);
		m_PartiItem.SetActive(true);
		// Item() raises the parachute from where it is at this moment, so its current position is
		// captured before the timer is reset.
		m_ParaBasePos = m_Parachute.transform.position;
		m_Time = 0.0f;
		m_Step = EStep.eItem;
	}

	/// <summary>
	/// 消去.
	/// </summary>
	public void Dispose()
	{
		// This undoes the SetInValidPos call made in Init, so another gimmick can use the emit
		// position again.
		m_GimmickPos.SetValidPos();
		GameObject.Destroy(gameObject);
	}

	/// <summary>
	/// 演出終了判定.
	/// </summary>
	/// <returns>終了していたらtrue.</returns>
	public bool IsEnd()
	{
		// Only Fall sets eIdle, and it does so just before it disposes the crate on timeout.
		return (m_Step == EStep.eIdle);
	}

	public void SetPause(bool pause)
	{
		m_Pause = pause;
	}

	private void Start()
	{

	}

	private void Update()
	{
		switch(m_Step) {
		case EStep.eIdle:
			break;
		case EStep.eFall:
			Fall();
			break;
		case EStep.eItem:
			Item();
			break;
		}

		SetAngles ();
	}

	private void Fall()
	{
		// While paused, m_Time does not advance, so the animation freezes in place and picks up
		// again from the same point.
		if (m_Pause) return;

		m_Time += Time.deltaTime;
		if (m_Time >= FALL_MOVE_TIME) {
			m_Step = EStep.eIdle;
			Dispose();
		}
		else {
			float ratio = m_Time/FALL_MOVE_TIME;
			// 3r²−2r³ is a smoothstep curve that eases in and out. With r = 0.5 the factor is
			// 0.75−0.25 = 0.5, so after 6 of the 12 seconds the crate has covered half the
			// distance and half the drop.
			Vector3 pos = m_MoveFirstPos + ((m_Dirction * m_MoveDist) * (3 * Mathf.Pow(ratio, 2) - 2 * Mathf.Pow(ratio, 3)));
			float moveV = m_MoveRangeY * (3 * Mathf.Pow(ratio, 2) - 2 * Mathf.Pow(ratio, 3));
			transform.position = new Vector3(pos.x, m_BaseY-moveV, pos.z);
		}
	}

	private void Item()
	{
		if (m_Pause) return;

		m_Time += Time.deltaTime;
		if (m_Time >= ITEM_ANIM_TIME) {
			Dispose();
		}
		else {
			float ratio = m_Time/ITEM_ANIM_TIME;
			// Same smoothstep over 2 seconds: the parachute climbs BASE_PARA_Y (5) units above its
			// position at the hit, reaching 2.5 after one second.
			float moveV = (m_ParaBasePos.y) + BASE_PARA_Y*(3 * Mathf.Pow(ratio, 2) - 2 * Mathf.Pow(ratio, 3));
			Vector3 pos = m_Parachute.transform.position;
			m_Parachute.transform.position = new Vector3(pos.x, moveV, pos.z);

			Color col = m_ParaAlpha.material.color;
			// Alpha goes from 1 down to 0 over the same ratio, so the parachute fades out as it
			// rises.
			m_ParaAlpha.material.color = new Color(col.r, col.g, col.b, 1.0f-(1.0f*ratio));
		}
	}

	private void Init(HuntCardInfo info, UIMng uiMng, UIGimmickMng uiGimmickMng, GimmickEmitPos emitPos)
	{
		if (m_Init) return;

		if(info == null || uiMng == null || uiGimmickMng == null || emitPos == null) {
			Dispose ();
		}

		m_BasePos = emitPos.transform.position;
		m_CardInfo = info;
		m_UIMng = uiMng;
		m_UIGimmickMng = uiGimmickMng;
		m_GimmickPos = emitPos;
		// Marks the emit position as taken while this crate exists; Dispose releases it.
		m_GimmickPos.SetInValidPos ();

		// The camera is looked up by its hierarchy path; SetAngles uses it every frame.
		m_MainCamera  = GameObject.Find("First Person Controller/Main Camera");
		m_Parachute = gameObject.transform.FindChild("parachute").gameObject;
		m_ParaAlpha = m_Parachute.GetComponent<Renderer>();

		// Animation
		m_BoxAnim  = gameObject.transform.FindChild("supply00").gameObject.GetComponent<Animator>();
		m_BoxAnim.enabled = false;

		// Animation
		GameObject itemObj = gameObject.transform.FindChild("supply_Item").gameObject;
		m_ItemAnim = itemObj.GetComponent<Animator>();
		m_ItemAnim.enabled = false;

		m_PartiSupply = gameObject.transform.FindChild ("supply_eff").gameObject;
		m_PartiSupply.SetActive (false);
		m_PartiItem = itemObj.transform.FindChild ("Item_eff").gameObject;
		m_PartiItem.SetActive (false);


		m_Bullet = itemObj.transform.FindChild("Item_bullet").gameObject;
		m_10Sec = itemObj.transform.FindChild("Item_time_10sec").gameObject;
		m_20Sec = itemObj.transform.FindChild("Item_time_20sec").gameObject;

		// Horizontal offset of the start point, from 3 to 5 units.
		float dist = Random.Range(BASE_AREA, BASE_AREA+2);
		// Rotating forward by 270 to 360 degrees about the up axis gives a unit vector in one
		// quarter of the horizontal plane, which keeps the start point on one side of the emit
		// position.
		Vector3 randDir = Quaternion.AngleAxis(Random.Range(270.0f, 360.0f), Vector3.up)*Vector3.forward;
		m_Dirction = randDir*(-1);

		m_MoveFirstPos = m_BasePos + (randDir * dist);
		// randDir has unit length, so this distance equals dist.
		m_MoveDist = Vector3.Distance(m_BasePos, m_MoveFirstPos);

		float height = Random.Range(BASE_Y, BASE_Y+2);
		Ray ray =new Ray(new Vector3(m_BasePos.x, m_BasePos.y + height, m_BasePos.z), Vector3.down);
		RaycastHit hit ;
		// Casts straight down for up to 30 units from height above the emit position, and only
		// against layer 8.
		Physics.Raycast(ray, out hit , 30 , 1<<8);
		
		// With no hit, the crate falls the full height and ends at the emit position's own height.
		if(hit.collider==null)
		{
			m_MoveRangeY = height;
			m_BaseY =m_BasePos.y + m_MoveRangeY;
			
		}else{
			// The ray is vertical, so this distance is the height of the ray origin above the
			// ground it hit. m_BaseY then equals the origin's height, and the fall ends at
			// hit.point.y.
			m_MoveRangeY =Vector3.Distance(hit.point, new Vector3(m_BasePos.x, m_BasePos.y + height, m_BasePos.z));
			m_BaseY =(hit.point.y) + (m_MoveRangeY);
		}
		
		transform.position = new Vector3(m_BasePos.x, m_MoveRangeY, m_BasePos.z); 

		m_Pause = false;
		m_Time = 0.0f;

		// All three item visuals start hidden; HitCalc turns on only the one that matches the
		// effect.
		SetInvalidItem ();

		m_Step = EStep.eFall;
		m_Init = true;
	}

	private void SetInvalidItem()
	{
		m_Bullet.SetActive(false);
		m_10Sec.SetActive(false);
		m_20Sec.SetActive(false);
	}

	private void SetAngles() {
		// Sets forward to the direction toward the camera, so the crate always faces the viewer,
		// in every step including eIdle.
		Vector3 dir = m_MainCamera.transform.position - gameObject.transform.position;
		dir.Normalize ();
		gameObject.transform.forward = dir;
	}
}
