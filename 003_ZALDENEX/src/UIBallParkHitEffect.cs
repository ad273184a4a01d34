/*
 * Plays the cutscene after a hit. Init attaches a camera controller to the map camera, stops the
 * fireworks and parents the hit text under the effect camera. Play picks one of three coroutine
 * sequences by hit rank. Each sequence locks pitcher creation, the UI and the timer, fades and
 * swings the camera, shows text and sound, and calls DidEnd. It then reverses the camera and
 * unlocks everything in reverse order. m_IsPlayEffect is true from Play until a sequence finishes,
 * and IsPlaying reports it.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIBallParkHitEffect : UIBallParkBase
{
	/// <summary>
	/// Number of firework sound plays in PlayFireWorks.
	/// </summary>
	private const int FIREWROKS_SOUND_MAX = 10;
	public Action DidEnd;
	private UIGimmickBallPark m_Gimmick;
	private UIBallParkHitText m_HitText;
	private BaseBallObj m_BallObj;
	private UIBallParkCamera m_BallParkCamera;
	private ParticleSystem[] m_FireWorks;
	private bool m_IsPlayEffect;
	private int m_Index;

	public GameObject CreateHitText()
	{
		var prefab = MCSceneAssets.Load("Hunt/Gimmick/BallPark/TextBallPark");
		var text_go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		return text_go;
	}

	public void Init(UIGimmickBallPark gimmick, UIMng uimng,Camera mapCamera, Camera effectCamera,GameObject mapBase)
	{
		InitBase(uimng);
		m_Gimmick = gimmick;
		// The camera controller works on the first child of mapBase.
		var map = mapBase.transform.GetChild(0).gameObject;
		m_BallParkCamera = mapCamera.gameObject.AddComponent<UIBallParkCamera>();
		m_BallParkCamera.Init(mapCamera, effectCamera,map);
		m_FireWorks = mapBase.GetComponentsInChildren<ParticleSystem>();
		for(int i = 0; i < m_FireWorks.Length; ++i)
		{
			if(m_FireWorks[i] == null)
			{
				continue;
			}
			// Switched off and stopped here, so the fireworks only fire from PlayFireWorks.
			m_FireWorks[i].playOnAwake = false;
			m_FireWorks[i].Stop();
		}
		var text_go = CreateHitText();
		ParentChild.MakeParentChild(effectCamera.gameObject,text_go);
		m_HitText = text_go.GetComponent<UIBallParkHitText>();
		m_HitText.Init();
	}

	public void InVisible()
	{
		m_HitText.gameObject.SetActive(false);
		// Destroys the ball kept by the last Play that had a positive index.
		if(m_BallObj != null)
		{
			Destroy(m_BallObj.gameObject);
		}
	}

	public void Play(int index,BaseBallObj ballObj)
	{
		m_HitText.gameObject.SetActive(true);
		// Zero or a negative index counts as an out: it shows the out text and starts no sequence,
		// and m_IsPlayEffect is left as it was.
		if(index <= 0)
		{
			m_HitText.AnimOut();
			return;
		}
		m_IsPlayEffect = true;
		m_Index = index;
		m_BallObj = ballObj;
		switch(m_Index)
		{
			case (int)BaseBallObj.EHitRank.eHit:
				StartCoroutine("HitAnimation");
				break;
			case (int)BaseBallObj.EHitRank.e2BaseHit:
				StartCoroutine("TwoBaseHitAnimation");
				break;
			case (int)BaseBallObj.EHitRank.eHomeRun:
				StartCoroutine("HomeRunAnimation");
				break;
			default:
				break;
		}
	}

	public bool IsPlaying()
	{
		return m_IsPlayEffect;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private IEnumerator HitAnimation()
	{
		// Locks run in this order and are released in reverse at the end, so pitchers, UI input
		// and the timer stay frozen for the whole cutscene.
		m_Gimmick.SetLockCreatePitcher(true);
		m_UIMng.Locked = true;
		m_UIMng.Timer.Stop();
		m_UIMng.PanelTouch.Valid(true);
		yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(0.5f));

		//カメラポジション
		m_BallParkCamera.SetCameraPosition(UIBallParkCamera.EPos.eHit);
		m_UIMng.Black.FadeIn();
		//カメラを回す
		m_BallParkCamera.Play(true);
		// The do-while yields at least one frame before checking IsPlaying, which gives the camera
		// a frame to start.
		do
		{
			yield return null;
		} while(m_BallParkCamera.IsPlaying());
		m_BallParkCamera.MoveHitCamera();

		yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(0.5f));
		//まずヒットで
		m_HitText.AnimHit();

		yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(1f));
		//ボーナス出す
		m_HitText.AnimExtraInnings();

		yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(0.6f));
		SoundMng.Inst.SE.Play(SoundDefine.SE.SND2027);

		yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(2f));
		// Called before the camera swings back, so listeners react while the screen is still
		// faded.
		DidEnd();
		//カメラを回す
		m_BallParkCamera.Play(false);
		m_UIMng.Black.FadeOut();
		do
		{
			yield return null;
		} while(m_BallParkCamera.IsPlaying());
		m_BallParkCamera.ResetCameraAngle();
		m_UIMng.PanelTouch.Valid(false);
		m_UIMng.Timer.Resume();
		m_UIMng.Locked = false;
		m_Gimmick.SetLockCreatePitcher(false);
		// Cleared last, so IsPlaying stays true until every lock has been released.
		m_IsPlayEffect = false;
	}

	private IEnumerator TwoBaseHitAnimation()
	{
		m_Gimmick.SetLockCreatePitcher(true);
		m_UIMng.Locked = true;
		m_UIMng.Timer.Stop();
		m_UIMng.PanelTouch.Valid(true);
		yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(0.5f));

		m_BallParkCamera.SetCameraPosition(UIBallParkCamera.EPos.e2BaseHit);
		m_UIMng.Black.FadeIn();
		m_BallParkCamera.Play(true);
		do
		{
			yield return null;
		} while(m_BallParkCamera.IsPlaying());
		m_BallParkCamera.MoveHitCamera();

		yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(1.2f));
		m_HitText.AnimHitCenter();

		yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(2f));
		m_HitText.AnimPitchingmachine();

		yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(0.3f));
		SoundMng.Inst.SE.Play(SoundDefine.SE.SND2027);

		yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(2.5f));
		DidEnd();
		m_BallParkCamera.Play(false);
		m_UIMng.Black.FadeOut();
		do
		{
			yield return null;
		} while(m_BallParkCamera.IsPlaying());
		m_BallParkCamera.ResetCameraAngle();
		m_UIMng.PanelTouch.Valid(false);
		m_UIMng.Timer.Resume();
		m_UIMng.Locked = false;
		m_Gimmick.SetLockCreatePitcher(false);
		m_IsPlayEffect = false;
	}

	/// <summary>
	/// Like the other two sequences this one calls Timer.Resume, so the timer runs again after a
	/// home run.
	/// </summary>
	private IEnumerator HomeRunAnimation()
	{
		m_Gimmick.SetLockCreatePitcher(true);
		m_UIMng.Locked = true;
		m_UIMng.Timer.Stop();
		m_UIMng.PanelTouch.Valid(true);
		yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(0.5f));
		m_BallParkCamera.SetCameraPosition(UIBallParkCamera.EPos.eHomeRun);
		m_UIMng.Black.FadeIn();
		m_BallParkCamera.Play(true);
		do
		{
			yield return null;
		} while(m_BallParkCamera.IsPlaying());

		m_BallParkCamera.RotateHomeRunCamera();

		// PlayFireWorks is not awaited; its roughly 2 to 4 seconds of sounds overlap the waits
		// that follow.
		yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(2.5f));
		SoundMng.Inst.SE.Play(SoundDefine.SE.SND2026);
		//花火
		StartCoroutine("PlayFireWorks");

		//音が響くのを待つ
		yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(1.5f));
		//ホームランだー
		m_HitText.AnimHomeRun();

		yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(2.5f));
		DidEnd();
		m_UIMng.Black.FadeOut();
		m_BallParkCamera.Play(false);
		do
		{
			yield return null;
		} while(m_BallParkCamera.IsPlaying());
		m_BallParkCamera.ResetCameraAngle();
		m_UIMng.PanelTouch.Valid(false);
		m_UIMng.Timer.Resume();
		m_UIMng.Locked = false;
		m_Gimmick.SetLockCreatePitcher(false);
		m_IsPlayEffect = false;
	}

	private IEnumerator PlayFireWorks()
	{
		for(int i = 0; i < m_FireWorks.Length; ++i)
		{
			if(m_FireWorks[i] == null)
			{
				continue;
			}
			m_FireWorks[i].Play();
		}
		for(int i = 0; i < FIREWROKS_SOUND_MAX; ++i)
		{
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND2028);
			yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(UnityEngine.Random.Range(0.2f,0.4f)));
		}
	}
}
