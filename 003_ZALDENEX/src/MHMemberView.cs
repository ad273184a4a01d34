/*
 * Drives the in-hunt party panel: up to four slots showing each player's icon, name, colour-coded
 * frame, chat balloon and disconnect marker, plus an aiming sight for every other player synced
 * over Photon. UIMHMemberCtrl.Open instantiates the panel, builds UIMHMemberModel from the
 * per-player property dictionaries, shows either the left or right UIMHMemberView, and spawns a
 * networked Target_Member object. Each UIMHMemberSightView on those networked objects waits until
 * the controller reports InitEnd, then parents itself under CenterRoot. The owning copy sends shot
 * state and camera angles every 0.25 s, and remote copies turn them into an on-screen marker. The
 * model's ViewIndexList maps display slots to property entries, with the local player placed in
 * slot 0, and every player ID lookup goes through it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class UIMHMemberCtrl : MonoBehaviour
{
	/// <summary>
	/// Sent as the first byte of each sight sync packet; 0 (eNone) means no shot happened since the
	/// previous send.
	/// </summary>
	public enum eShot : byte
	{
		eNone = 0,
		eMiss,
		eHit,
		eHeadShot,
		eMax,
	};

	/// <summary>
	/// Sight views reparent themselves under this object once they find an initialised controller.
	/// </summary>
	public GameObject CenterRoot{get{return _CenterRoot;}} 
	private const float CALL_REPEAT_TIME = 0.25f;

	[SerializeField]
	private UIMHMemberView _ViewL;
	[SerializeField]
	private UIMHMemberView _ViewR;
	[SerializeField]
	private GameObject _CenterRoot;
	[SerializeField]
	private UIMHMemberModel _Model = new UIMHMemberModel();

	private UIMHMemberView _View;
	private System.Action _DidChatOpen;
	private Camera _Camera3D;
	
	public Camera Camera3D{get{return _Camera3D;}}
	/// <summary>
	/// Sight views discard a controller found before this is true, because Camera3D is assigned
	/// only in Init.
	/// </summary>
	public bool InitEnd { get { return _initEnd; } }

	private bool _initEnd;

	/// <summary>
	/// Init is private, so this factory is the only way to get a working controller from the
	/// prefab.
	/// </summary>
	public static UIMHMemberCtrl Open(bool isRight ,Dictionary<string,object>[] properties, MHPlayerCtrl PlayerCtrl ,Camera camera2D, Camera camera3D)
	{
		GameObject obj = Instantiate(MCSceneAssets.Load("MultiHunt/UIMH_Member")) as GameObject;
		UIMHMemberCtrl parent = obj.GetComponent<UIMHMemberCtrl>();
		parent.Init(isRight, properties, PlayerCtrl, camera2D, camera3D);		
		return parent;
	}


	private void Init(bool isRight, Dictionary<string,object>[] properties, MHPlayerCtrl PlayerCtrl, Camera camera2D, Camera camera3D)
	{
		// The model must be filled before the view's Init, which reads ViewIndexList and the
		// per-player getters.
		_Model.Init(properties);
		_PlayerCtrl = PlayerCtrl;
		_View = this.SwitchView(isRight);
		_View.Init(_Model, camera2D);
		
		_Camera3D = camera3D;
		
		//照準初期化
		PhotonNetwork.Instantiate("MultiPlay/Target_Member" ,Vector3.zero , Quaternion.identity ,0 );

		// Set only after the networked sight is spawned, so a sight view whose Awake runs during
		// that call sees InitEnd false and attaches on a later SendMySightToPhoton tick.
		this._initEnd = true;
	}


	/// <summary>
	/// The view's Dispose also disposes the shared model, which clears the property dictionaries
	/// passed to Open.
	/// </summary>
	public void Dispose()
	{
		_DidChatOpen = null;
		if (_View != null) {
			_View.Dispose();
		}
		Destroy(this.gameObject);
	}




	public void EntryCallbackChat(Action didChatOpen)
	{
		_DidChatOpen = didChatOpen;
	}

	/// <summary>
	/// Returns false when there is no player controller; sight sending pauses while this is true.
	/// </summary>
	public bool GetScrollLock() 
	{
		if (_PlayerCtrl != null) {
			return _PlayerCtrl.GetScrollLock();
		}
		return false;
	}

	//引数で渡されたプレイヤーがルームにいるかどうか
	public void SetPlayersDisconnect( Dictionary<string, object> customProperties)
	{
		// Disconnect markers stop updating once the game-finish lock is on.
		if (_PlayerCtrl.GetGameFinishLock()){return;}
		for (int i = 0; i < customProperties.Count; i++)
		{
			// The GamePlayerID is converted to a display slot by the model before the view marks
			// it.
			_View.SetPlayerDisconnect( _Model.GetMemberIndexByPlayerID((int)customProperties["GamePlayerID"]));
		}
	}

	//引数で渡されたプレイヤーがルームにいるかどうか
	public void SetPlayerDisconnect(int playerID)
	{
		if (_PlayerCtrl.GetGameFinishLock()){return;}
		// If the ID is not found, the model falls back to the entry with player index 0 before
		// mapping to a slot.
		_View.SetPlayerDisconnect( _Model.GetMemberIndexByPlayerID(playerID));
	}
	
	//引数以外の全員がいるかどうか
	public void SetOtherPlayerDisconnect(int selfPlayerID)
	{
		if (_PlayerCtrl.GetGameFinishLock()){return;}
		// If the self ID maps to no slot, selfIndex is -1 and all four slots are marked.
		int selfIndex = _Model.GetMemberIndexByPlayerID(selfPlayerID);
		for (int i = 0; i < 4; i++)
		{
			if(i == selfIndex) continue;
			_View.SetPlayerDisconnect( i);
		}
	}

	/// <summary>
	/// Without a player controller the angles are zero, so remote copies aim straight ahead.
	/// </summary>
	public UnityEngine.Vector3 GetCameraAngleWithOutDamageShake()
	{
		if (_PlayerCtrl != null)
		{
			return _PlayerCtrl.GetCameraAngleWithOutDamageShake();
		}
		return Vector3.zero;
	}

	public void SetChat(int playerID, int textIndex, string wordHeader, string wordParam)
	{
		_View.SetChat(_Model.GetMemberIndexByPlayerID(playerID), textIndex, wordHeader, wordParam);
	}

	public UnityEngine.Color GetTargetColor(int playerID)
	{
		// Colour is keyed by the player's KeyPlayerIndex, not the display slot; an unknown ID
		// gives -1, which the model maps to red.
		return _Model.GetTargetColor(_Model.GetPlayerIndexByPlayerID(playerID));
	}
	/// <summary>
	/// Only one of the two layouts is ever active, and the returned view is the one later calls
	/// use.
	/// </summary>
	UIMHMemberView SwitchView(bool isRight)
	{
		_ViewL.gameObject.SetActive(!isRight);
		_ViewR.gameObject.SetActive(isRight);

		UIMHMemberView view = isRight ? _ViewR : _ViewL;
		return view;
	}

	/// <summary>
	/// Forwards to the callback registered through EntryCallbackChat; nothing happens if none is
	/// registered.
	/// </summary>
	private void OnChatButton()
	{
		if (_DidChatOpen != null)
		{
			this._DidChatOpen();
		}
	}

	public bool IsChatActive()
	{
		return _Model.IsChatActive();
	}

	

	private MHPlayerCtrl _PlayerCtrl = null;
	/// <summary>
	/// Holds an eShot value until the owning sight view sends it and resets it to 0, so each shot
	/// is reported once.
	/// </summary>
	private byte _Shoot = 0;

	public byte Shoot
	{
		get{ return _Shoot; }
		set{ _Shoot = value;	}
	}



}
/// <summary>
/// One player's networked aiming marker: the owning copy publishes angles and shots, and remote
/// copies display them.
/// </summary>
public class UIMHMemberSightView : MonoBehaviour
{
	/// <summary>
	/// Per frame the sight moves deltaTime*5 of the remaining gap, e.g. about 8% at 60 fps.
	/// </summary>
	const int LERP_RATE = 5;
	private const float CALL_REPEAT_TIME = 0.25f;
	[SerializeField]
	private GameObject _ObjectSight;
	[SerializeField]
	private TweenScale _TweenSight;
	[SerializeField]
	private UISprite	_TargetSprite;
	[SerializeField]
	private UILabel 	_LabelName;
	[SerializeField]
	private GameObject _ObjectHit;
	[SerializeField]
	private GameObject _ObjectHeadSht;
	[SerializeField]
	private TweenAlpha	_TweenHitAlpha;
	[SerializeField]
	private TweenScale	_TweenHitScale;
	[SerializeField]
	private TweenAlpha	_TweenHeadShtAlpha;
	[SerializeField]
	private TweenScale	_TweenHeadShtScale;

	private PhotonExtraView _PhotonView;
	private UIMHMemberCtrl _MemberCtrl;
	private Camera _Camera3D;

	private float _AngleX;
	private float _AngleY;

	/// <summary>
	/// _CrossPoint is the target world point computed from the last received angles; _SightPoint
	/// trails it smoothly.
	/// </summary>
	private Vector3 _SightPoint = Vector3.zero;
	private Vector3 _CrossPoint = Vector3.zero;

	/// <summary>
	/// True when new angles have arrived and _CrossPoint must be recomputed in Update.
	/// </summary>
	private bool Updated = true;

	/// <summary>
	/// Colour and name are applied once; for remote copies this also ends the repeating invoke.
	/// </summary>
	private bool _IsSetColor;

	private byte _ShotState;
	
	
	/// <summary>
	/// Everything starts hidden; the repeating call begins immediately and keeps retrying until the
	/// controller and PhotonView are found.
	/// </summary>
	private void Awake() 
	{
		CheckMemberCtrl();
		CheckPhotonView();
		
		_ObjectSight.SetActive(false);
		_ObjectHit.SetActive(false);
		_ObjectHeadSht.SetActive(false);
		_TargetSprite.alpha = 0f;
		_LabelName.alpha = 0f;
		
		InvokeRepeating("SendMySightToPhoton", 0f, CALL_REPEAT_TIME);
		Updated = true;
	}


	//毎フレーム実行されてると負荷がかかるので0.25秒ごとに実行
	public void SendMySightToPhoton()
	{
		CheckMemberCtrl();
		CheckPhotonView();
		// Nothing is sent while the player controller's scroll lock is on.
		if (_MemberCtrl != null && _MemberCtrl.GetScrollLock()) return;
		// _Camera3D is only set from an initialised controller, so nothing happens until
		// CheckMemberCtrl succeeds.
		if (_PhotonView != null && _Camera3D != null)
		{
			if (_PhotonView.IsMine)//自分のビューなら
			{
				// Payload order (byte shot, float angle X, float angle Y) must match the reads in
				// MemberSightViewUpdate.
				List<object> toSendParam = new List<object>();
				if (_MemberCtrl != null)
				{
					SetTargetColor();
					toSendParam.Add(_MemberCtrl.Shoot);
					// Cleared right after copying so the same shot is not resent on the next tick.
					_MemberCtrl.Shoot = 0;
					UnityEngine.Vector3 cameraAngly = _MemberCtrl.GetCameraAngleWithOutDamageShake();
					toSendParam.Add(cameraAngly.x);
					toSendParam.Add(cameraAngly.y);
				}
				else
				{
					toSendParam.Add((byte)0);
					toSendParam.Add(0f);
					toSendParam.Add(0f);
				}
				_PhotonView.SetSyncData(toSendParam);
			}
			else
			{
				// Remote copies only need this loop to set their colour; once that succeeds the
				// repeat is cancelled.
				SetTargetColor();
				if (!_IsSetColor) return;
				CancelInvoke("SendMySightToPhoton");
			}
		}
	}	

	/// <summary>
	/// Takes the first UIMHMemberCtrl in the scene; if it is not initialised yet, it is dropped so
	/// the next call searches again.
	/// </summary>
	private void CheckMemberCtrl()
	{
		if (_MemberCtrl == null)
		{
			_MemberCtrl = FindObjectOfType<UIMHMemberCtrl>();
			if (_MemberCtrl != null)
			{
				if(_MemberCtrl.InitEnd)
				{
					_Camera3D = _MemberCtrl.Camera3D;
					// Reparenting to CenterRoot with zero position and unit scale puts the sight
					// in the panel's UI space.
					transform.parent = _MemberCtrl.CenterRoot.gameObject.transform;
					transform.localPosition = Vector3.zero;	
					transform.localScale = Vector3.one;
				}
				else
				{
					_MemberCtrl = null;
				}
			}
		}
	}
	
	/// <summary>
	/// Registers the receive callback only once, on the first call that finds the PhotonExtraView.
	/// </summary>
	private void CheckPhotonView()
	{
		if (_PhotonView == null)
		{
			_PhotonView = gameObject.GetComponent<PhotonExtraView>();
			if (_PhotonView != null)
			{
				_PhotonView.EntryOnReceiveCallback((object[] param) => MemberSightViewUpdate(param));
			
			}
		}
	}

	
	
	
	/// <summary>
	/// param[0] must be a byte and param[1..2] floats; casts to other boxed types would throw.
	/// </summary>
	void MemberSightViewUpdate(object[] param)
	{
		if (_ObjectHit == null || _ObjectHeadSht == null) return;
		switch((byte)param[0])
		{
		// No effect for 0 or any unlisted value, but the angles below are still applied.
		case 0:	break;
		case (byte)UIMHMemberCtrl.eShot.eMiss:
			
			if (_TweenSight != null)
			{
				_TweenSight.Reset();
				_TweenSight.enabled = true;
				_TweenSight.Play(true);

			}
			
			break;
		case (byte)UIMHMemberCtrl.eShot.eHit:
			
			_ObjectHit.SetActive(true);
			if (_TweenHitAlpha != null)
			{
				_TweenHitAlpha.Reset();
				_TweenHitAlpha.enabled = true;
				_TweenHitAlpha.Play(true);
			}
			if (_TweenHitScale != null)
			{
				_TweenHitScale.Reset();
				_TweenHitScale.enabled = true;
				_TweenHitScale.Play(true);
			}
			break;
		case (byte)UIMHMemberCtrl.eShot.eHeadShot:
			_ObjectHeadSht.SetActive(true);
			if (_TweenHeadShtAlpha != null)
			{
				_TweenHeadShtAlpha.Reset();
				_TweenHeadShtAlpha.enabled = true;
				_TweenHeadShtAlpha.Play(true);
			}
			if (_TweenHeadShtScale != null)
			{
				_TweenHeadShtScale.Reset();
				_TweenHeadShtScale.enabled = true;
				_TweenHeadShtScale.Play(true);
			}

			break;

		}
		
		// Only stores angles; Update rebuilds the target point on its next frame because Updated
		// is set.
		_AngleX = (float)param[1];
		_AngleY = (float)param[2];
		Updated = true;
		
	}
	
	/// <summary>
	/// Hides the hit marker that MemberSightViewUpdate showed.
	/// </summary>
	private void onEndTweenHit()
	{
		_ObjectHit.SetActive(false);
	}

	private void onEndTweenHeadSht()
	{
		_ObjectHeadSht.SetActive(false);
	}

	/// <summary>
	/// Runs only on remote copies, so a player's own sight stays hidden as set in Awake.
	/// </summary>
	private void Update()
	{
		if (_PhotonView != null && !_PhotonView.IsMine)//自分のビューであるなら何もしない
		{
			_ObjectSight.SetActive(true);
			

			if (_Camera3D == null) return;//何もできない
		

			if (Updated) 
			{
				// Point 50 units ahead rotated by pitch X and yaw Y, then offset by the camera's
				// local position; e.g. angles (0, 90) give (50, 0, 0) plus that position.
				_CrossPoint = new Vector3(0f, 0f, 50f);
				_CrossPoint = Quaternion.Euler(_AngleX, _AngleY, 0) * _CrossPoint; 
				_CrossPoint.x += _Camera3D.transform.localPosition.x;
				_CrossPoint.y += _Camera3D.transform.localPosition.y;
				_CrossPoint.z += _Camera3D.transform.localPosition.z;
				Updated = false;
			}

			// Exponential smoothing toward the target, so the marker never jumps on a new packet.
			_SightPoint = Vector3.Lerp(_SightPoint, _CrossPoint, Time.deltaTime * LERP_RATE );


			Vector3 worldPos = _Camera3D.WorldToScreenPoint(_SightPoint);
			
			// Pixel offset from screen centre scaled so the screen height spans 640 UI units; e.g.
			// 100 px right of centre at height 1280 gives x = 50.
			float x = (worldPos.x - Screen.width * 0.5f) * (640f / Screen.height); 
			float y = (worldPos.y - Screen.height * 0.5f) * (640f / Screen.height); 
			_ObjectSight.transform.localPosition = new Vector3(x , y , worldPos.z );
		}
	}

	/// <summary>
	/// Needs both the controller and the PhotonView; otherwise it retries on later calls. Name and
	/// colour come from the owner's custom properties.
	/// </summary>
	void SetTargetColor()
	{
		if (_IsSetColor) return;
		if (_MemberCtrl != null && _PhotonView != null)
		{
			_TargetSprite.color = _MemberCtrl.GetTargetColor( (int)_PhotonView.Owner.customProperties["GamePlayerID"] );
			_TargetSprite.alpha = 1f;
			_LabelName.SetLavelWithScaling((string)_PhotonView.Owner.customProperties["PlayerName"]);
			_LabelName.color = _MemberCtrl.GetTargetColor( (int)_PhotonView.Owner.customProperties["GamePlayerID"] );
			_LabelName.alpha = 1f;
			_IsSetColor = true;
		}
	}

}

/// <summary>
/// RequireComponent guarantees the UIPanel that the panel property fetches.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIMHMemberView : MonoBehaviour
{
	/// <summary>
	/// One entry per display slot, indexed like ViewIndexList; the ChatClear and OnChatClosed
	/// handlers cover slots 0 to 3.
	/// </summary>
	[SerializeField]
	private UIMHMember[] _member;
	[SerializeField]
	private UIAnchor _Anchor;
	
	/// <summary>
	/// ViewIndexList entries of -1 make the model's getters return icon -1, so those slots are
	/// drawn empty.
	/// </summary>
	public 	void Init(UIMHMemberModel model, UnityEngine.Camera camera2D)
	{
		_Model = model;

		_Anchor.uiCamera = camera2D;

		for (int i = 0; i < _Model.ViewIndexList.Length; i++)
		{
			SetCharaIcon(i, _Model.GetPlayerIndex(_Model.ViewIndexList[i]), _Model.GetPlayerIconID(_Model.ViewIndexList[i]), _Model.GetPlayerName(_Model.ViewIndexList[i]), _Model.IsDeathRank(_Model.ViewIndexList[i]));
		}
	}


	/// <summary>
	/// Disposing the model here clears the property dictionaries shared with the controller.
	/// </summary>
	public void Dispose()
	{
		if (_Model != null)
		{
			_Model.Dispose();
			_Model = null;
		}
		_Panel = null;
	}

	/// <summary>
	/// Marks only occupied slots: a slot whose not-exist sprite is showing is left unchanged.
	/// </summary>
	public void SetPlayerDisconnect(int memberIndex)
	{
		if (_member[memberIndex] == null) return;
		if (_member[memberIndex]._NotExistSprite == null) return;
		if (_member[memberIndex]._NotExistSprite.enabled == true) return;
		if (_member[memberIndex]._DisconnectSprite == null) return;
		_member[memberIndex]._DisconnectSprite.enabled = true;
	}
	
	/// <summary>
	/// iconID -1 means no player in the slot; otherwise the frame and colours follow playerIndex 0
	/// to 3, and other values show no frame.
	/// </summary>
	private 	void SetCharaIcon(int index, int playerIndex, int iconID, string name , bool isDeatRank)
	{
		_member[index]._Flame0.gameObject.SetActive(false);
		_member[index]._Flame1.gameObject.SetActive(false);
		_member[index]._Flame2.gameObject.SetActive(false);
		_member[index]._Flame3.gameObject.SetActive(false);
		
		if (iconID != -1)
		{
			_member[index]._CharaIcon.gameObject.SetActive(true);
			_member[index]._CharaIcon.enabled = true;
			_member[index]._CharaIcon.MY_CHARA = false;
			// iconID is an AvatarInfo index; the icon component receives that entry's No.
			_member[index]._CharaIcon.CHARA_NO = AvatarInfo.GetInfoByIdx(iconID).No;
			_member[index]._NameParts.enabled = true;
			_member[index]._DeathRankBG.SetActive(isDeatRank);

			switch (playerIndex)
			{
			case 0:
				_member[index]._Flame0.gameObject.SetActive(true);
				break;
			case 1:
				_member[index]._Flame1.gameObject.SetActive(true);
				break;
			case 2:
				_member[index]._Flame2.gameObject.SetActive(true);
				break;
			case 3:
				_member[index]._Flame3.gameObject.SetActive(true);
				break;
			}
			_member[index]._LabelName.SetLavelWithScaling(name);	
	
			// Name colouring and sprite resets are applied only on layouts that have a not-exist
			// sprite.
			if (_member[index]._NotExistSprite != null)
			{
				_member[index]._NotExistSprite.enabled = false;
				_member[index]._DisconnectSprite.enabled = false;

				switch(playerIndex)
				{
				case 0:
					_member[index]._NameParts.color = new Color(1f, 0f, 0f);//red
					_member[index]._LabelName.color = new Color(1f, 0f, 0f);//red
					break;
				case 1:
					_member[index]._NameParts.color = new Color(0f, 0.5f, 1f);//blue
					_member[index]._LabelName.color = new Color(0f, 0.5f, 1f);//blue
					break;
				case 2:
					_member[index]._NameParts.color = new Color(0f, 1f, 0f);//green
					_member[index]._LabelName.color = new Color(0f, 1f, 0f);//green
					break;
				case 3:
					_member[index]._NameParts.color = new Color(1f, 1f, 0f);//yellow
					_member[index]._LabelName.color = new Color(1f, 1f, 0f);//yellow
					break;
				}
			}
		}
		else
		{
			_member[index]._CharaIcon.gameObject.SetActive(false);
			_member[index]._NameParts.enabled = false;
			_member[index]._LabelName.SetLavelWithScaling(string.Empty);
			_member[index]._DeathRankBG.SetActive(false);

			if (_member[index]._NotExistSprite != null)
			{
				_member[index]._NotExistSprite.enabled = true;
				_member[index]._DisconnectSprite.enabled = false;
			}
		}
		// Any chat balloon is hidden when a slot is (re)initialised.
		_member[index]._ChatRoot.SetActive(false);
	}

	/// <summary>
	/// textIndex of 100 or more is ignored; a negative index selects the warning balloon with black
	/// text. The localization key is wordHeader plus |textIndex| formatted by wordParam, e.g. "H",
	/// -3, "D2" gives "H03".
	/// </summary>
	public void SetChat(int memberIndex, int textIndex, string wordHeader, string wordParam)
	{
		if (textIndex >= 100) return;

		_member[memberIndex]._ChatRoot.SetActive(true);
		// The close tween is reset to full scale and stopped so it cannot shrink the new balloon.
		_member[memberIndex]._TweenClose.transform.localScale = Vector3.one;
		_member[memberIndex]._TweenClose.enabled = false;
		_member[memberIndex]._Tween.Reset();
		_member[memberIndex]._Tween.Play(true);
		_member[memberIndex]._Tween.enabled = true;

		if (textIndex >= 0)
		{
			_member[memberIndex]._ChatBalloon.SetActive(true);
			_member[memberIndex]._WarningChatBalloon.SetActive(false);
			_member[memberIndex]._LabelChat.color = Color.white;
			
		}
		else
		{
			_member[memberIndex]._ChatBalloon.SetActive(false);
			_member[memberIndex]._WarningChatBalloon.SetActive(true);
			_member[memberIndex]._LabelChat.color = Color.black;
		}

		
		_member[memberIndex]._LabelChat.SetLavelWithScaling(Localization.Localize(wordHeader + Math.Abs(textIndex).ToString(wordParam)));


		SoundMng.Inst.SE.Play(SoundDefine.SE.SND1020, false, false);

		// The timestamp must be stored before the coroutine starts, because the coroutine captures
		// it immediately.
		_Model.SetLastChatDispTime(memberIndex);
		// The coroutine is chosen by name, so only slots 0 to 3 have a matching method.
		StartCoroutine("ChatClear" + memberIndex.ToString(), MultiHuntChatWindow.CHAT_CLEAR_TIME);	
	}

	/// <summary>
	/// Captures the display time at start; ChatDispOff compares it after the delay.
	/// </summary>
	private IEnumerator ChatClear0( float delay )
	{
		float ChatDispTime = _Model.GetLastChatDispTime(0); 
		yield return new WaitForSeconds(delay);
		ChatDispOff(0, ChatDispTime);
	}
	private IEnumerator ChatClear1( float delay )
	{
		float ChatDispTime = _Model.GetLastChatDispTime(1); 
		yield return new WaitForSeconds(delay);
		ChatDispOff(1, ChatDispTime);
	}
	private IEnumerator ChatClear2( float delay )
	{
		float ChatDispTime = _Model.GetLastChatDispTime(2); 
		yield return new WaitForSeconds(delay);
		ChatDispOff(2, ChatDispTime);
	}
	private IEnumerator ChatClear3( float delay )
	{
		float ChatDispTime = _Model.GetLastChatDispTime(3); 
		yield return new WaitForSeconds(delay);
		ChatDispOff(3, ChatDispTime);
	}
	

	/// <summary>
	/// If a newer chat arrived during the delay, the stored time differs and the close is skipped,
	/// so only the latest chat's timer closes the balloon.
	/// </summary>
	private void ChatDispOff(int index, float dispedTime)
	{
		if(dispedTime == _Model.GetLastChatDispTime(index))
		{
			_member[index]._Tween.enabled = false;
			_member[index]._TweenClose.Reset();
			_member[index]._TweenClose.Play(true);
			_member[index]._TweenClose.enabled = true;
		}
	}

	/// <summary>
	/// Deactivates slot 0's chat root, ending the balloon that the close tween shrank.
	/// </summary>
	private void OnChatClosed0()
	{
		_member[0]._ChatRoot.SetActive(false);
	}
	private void OnChatClosed1()
	{
		_member[1]._ChatRoot.SetActive(false);
	}
	private void OnChatClosed2()
	{
		_member[2]._ChatRoot.SetActive(false);
	}
	private void OnChatClosed3()
	{
		_member[3]._ChatRoot.SetActive(false);
	}
	private UIMHMemberModel _Model;

	private UIPanel _Panel;
	/// <summary>
	/// Cached on first use from the required UIPanel.
	/// </summary>
	private 	UIPanel panel
	{
		get
		{
			if( _Panel == null )
			{
				_Panel = GetComponent<UIPanel>();
			}
			return _Panel;
		}
	}
	
}

/// <summary>
/// Serializable so each slot's widgets can be assigned in the inspector.
/// </summary>
[Serializable]
public class UIMHMember 
{
	public CharaIconLoadApply	_CharaIcon;
	public GameObject			_DeathRankBG;
	public UISprite 			_NameParts;
	public UILabel				_LabelName;
	public UISprite			    _NotExistSprite;
	public UISprite			    _DisconnectSprite;
	public UILabel				_LabelChat;
	public GameObject			_ChatRoot;
	public TweenScale			_Tween;
	public TweenScale			_TweenClose;
	public GameObject			_ChatBalloon;
	public GameObject			_WarningChatBalloon;
	public GameObject			_Flame0;
	public GameObject			_Flame1;
	public GameObject			_Flame2;
	public GameObject			_Flame3;

}


/// <summary>
/// Holds the per-player property dictionaries, the slot order and each slot's last chat time.
/// </summary>
public class UIMHMemberModel 
{
	/// <summary>
	/// Display slot to property-array index; -1 marks an empty slot.
	/// </summary>
	public int[] 	ViewIndexList{get; private set;}
	private float[] _LastChatDispTime;
	private Dictionary<string, object>[] _PlayerProperties;


	public void Init(Dictionary<string, object>[] properties)
	{
		// Both arrays are sized by the room's maximum player count, not by the number of entries
		// in properties.
		_LastChatDispTime = new float[PhotonNetwork.room.maxPlayers];
		_PlayerProperties = properties;
		ViewIndexList = new int[PhotonNetwork.room.maxPlayers];
		
		for (int i = 0; i < ViewIndexList.Length; i++)
		{
			ViewIndexList[i] = -1;
		}
		
		for (int i = 0; i < _PlayerProperties.Length; i++)
		{
			// The first entry flagged as self goes to slot 0; if none is flagged, slot 0 stays -1.
			if( (bool)_PlayerProperties[i][SceneMultiHuntModel.KeyIsSelfID])
			{
				ViewIndexList[0] = i;
				break;
			}
		}
		// The remaining slots take the other entries in ascending KeyPlayerIndex order. For
		// example, with self at properties[2], [0] index 2 and [1] index 0, four slots become [2,
		// 1, 0, -1].
		int x = 1;
		
		for (int i = 0; i < PhotonNetwork.room.maxPlayers; i++)
		{
			for (int n = 0; n < _PlayerProperties.Length; n++)
			{
				if ( n == ViewIndexList[0]) continue; 
				if( i == (int)_PlayerProperties[n][SceneMultiHuntModel.KeyPlayerIndex] ) 
				{
					ViewIndexList[x++] = n;	
					break;
				}
			}
		}

		for (int n = 0; n < PhotonNetwork.room.maxPlayers; n++)
		{
			_LastChatDispTime[n] = -1f;// -1はまだ一度も出ていないという意味
		}
	}

	/// <summary>
	/// Clears the dictionaries themselves, so any other holder of the same array sees them empty.
	/// </summary>
	public void Dispose()
	{
		for (int i = 0; i < _PlayerProperties.Length; i++)
		{
			_PlayerProperties[i].Clear();
			_PlayerProperties[i] = null;
		}
		_PlayerProperties = null;
	}

	public void SetLastChatDispTime(int index)
	{
		_LastChatDispTime[index] = Time.time;
	}
	
	public float GetLastChatDispTime(int index)
	{
		return _LastChatDispTime[index];
	}

	/// <summary>
	/// Checks only slot 0, the local player. With the initial -1 it is true once Time.time exceeds
	/// CHAT_WAIT_TIME - 1.
	/// </summary>
	public bool IsChatActive()//scrollviewの中のチャットビューをスクロールするとボタンが動いてしまうので止めている
	{
		float actTime = -1f;		
		int max = PhotonNetwork.offlineMode ? 1 : PhotonNetwork.room.maxPlayers;

		actTime = _LastChatDispTime[0];
		if(actTime + MultiHuntChatWindow.CHAT_WAIT_TIME < Time.time)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// index is a KeyPlayerIndex value; anything outside 0 to 3 returns red.
	/// </summary>
	public UnityEngine.Color GetTargetColor(int index)
	{
		switch (index)
		{
		case 0:
			return UnityEngine.Color.red;
		case 1:
			return UnityEngine.Color.blue;
		case 2:
			return UnityEngine.Color.green;
		case 3:
			return new UnityEngine.Color(1f, 1f, 0f);//黄色
		default:
			return UnityEngine.Color.red;
		}
	}

	/// <summary>
	/// Finds the property entry by GamePlayerID, falling back to the entry whose player index is 0,
	/// then returns that entry's display slot, or -1 if no slot holds it.
	/// </summary>
	public int GetMemberIndexByPlayerID(int playerID)
	{
		int j = -1;
		for (int i = 0; i < _PlayerProperties.Length; i++)
		{
			if ((int)_PlayerProperties[i]["GamePlayerID"] == playerID) 
			{
				j = i;
				break;
			}
		}
		//setchatでの誘発、preloadの誘発　=> 誰も見つからないということは切断
		if (j == -1)// リスト順に送信するので一番上が切断された感じなので
		{
			
			for (int i = 0; i < _PlayerProperties.Length; i++)
			{
				if((int)_PlayerProperties[i][SceneMultiHuntModel.KeyPlayerIndex] == 0 ) 
				{
					j = i;
					break;
				}
			}
		}
		
		
		//自分以外のplayerIndexを知りたい
		for (int i = 0; i < ViewIndexList.Length; i++)
		{
			if (j == ViewIndexList[i])
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Returns the matching entry's KeyPlayerIndex, or -1 if no entry has that GamePlayerID.
	/// </summary>
	public int GetPlayerIndexByPlayerID(int playerID)
	{
		for (int i = 0; i < _PlayerProperties.Length; i++)
		{
			if ((int)_PlayerProperties[i]["GamePlayerID"] == playerID) 
			{
				return (int)_PlayerProperties[i][SceneMultiHuntModel.KeyPlayerIndex];
			}
		}
		return -1;
	}

	/// <summary>
	/// index is a property-array index; out-of-range values, including -1 from empty slots, return
	/// -1.
	/// </summary>
	public int GetPlayerIconID(int index)
	{
		if (index < 0 || index >= PhotonNetwork.room.maxPlayers) 
		{
			return -1;
		}
		if (index >=_PlayerProperties.Length)
		{
			return -1;
		}
		// The icon ID is stored as a boxed Int16 and must be unboxed as that type before widening.
		return (System.Int16)_PlayerProperties[index]["PlayerIconID"];
	}
	
	public string GetPlayerName(int index)
	{
		if (index < 0 || index >= PhotonNetwork.room.maxPlayers) 
		{
			return string.Empty;
		}
		if (index >=_PlayerProperties.Length)
		{
			return string.Empty;
		}
		return (string)_PlayerProperties[index]["PlayerName"];
	}	

	public bool IsDeathRank(int index)
	{
		if (index < 0 || index >= PhotonNetwork.room.maxPlayers) 
		{
			return false;
		}
		if (index >=_PlayerProperties.Length)
		{
			return false;
		}
		return (bool)_PlayerProperties[index]["PlayerDeathRank"];
	}
	
	/// <summary>
	/// Out-of-range indices return 0, but empty slots take the iconID -1 path, which ignores the
	/// player index.
	/// </summary>
	public int GetPlayerIndex(int index)
	{
		if (index < 0 || index >= PhotonNetwork.room.maxPlayers) 
		{
			return 0;
		}
		if (index >=_PlayerProperties.Length)
		{
			return 0;
		}
		return (int)_PlayerProperties[index][SceneMultiHuntModel.KeyPlayerIndex];
	}
}
