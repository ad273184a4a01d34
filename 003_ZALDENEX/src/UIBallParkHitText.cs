/*
 * Shows the result captions of a hit. Init picks the Japanese or English version of three captions
 * from the starting language and hides all captions. Each Anim method shows one caption and starts
 * a coroutine that hides it later. These waits use WaitForSeconds, so unlike the base helper they
 * scale with Time.timeScale.
 */
using UnityEngine;
using System.Collections;

public class UIBallParkHitText : MonoBehaviour
{
	[SerializeField]
	private GameObject m_GetExtraInningsText_Jp = null;
	[SerializeField]
	private GameObject m_GetExtraInningsText_En = null;
	[SerializeField]
	private GameObject m_OutText = null;
	[SerializeField]
	private GameObject m_HitText_Jp = null;
	[SerializeField]
	private GameObject m_HitText_En = null;
	[SerializeField]
	private GameObject m_HitCenterText_Jp = null;
	[SerializeField]
	private GameObject m_HitCenterText_En = null;
	[SerializeField]
	private GameObject m_Homerun = null;
	[SerializeField]
	private GameObject m_PitchingMachine = null;
	/// <summary>
	/// Point to the language variant chosen in Init; they are null until Init runs.
	/// </summary>
	private GameObject m_GetExtraInningsText = null;
	private GameObject m_HitText = null;
	private GameObject m_HitCenterText = null;

	public void Init()
	{
		if(Localization.instance.StartingLanguage == NCLanguage.Japanese)
		{
			m_GetExtraInningsText = m_GetExtraInningsText_Jp;
			m_HitText = m_HitText_Jp;
			m_HitCenterText = m_HitCenterText_Jp;
			// The unused language variants are hidden here and never shown again.
			m_GetExtraInningsText_En.SetActive(false);
			m_HitText_En.SetActive(false);
			m_HitCenterText_En.SetActive(false);
		}
		else
		{
			m_GetExtraInningsText = m_GetExtraInningsText_En;
			m_HitText = m_HitText_En;
			m_HitCenterText = m_HitCenterText_En;
			m_GetExtraInningsText_Jp.SetActive(false);
			m_HitText_Jp.SetActive(false);
			m_HitCenterText_Jp.SetActive(false);
		}
		// Every caption starts hidden, so only Anim calls make them appear.
		m_GetExtraInningsText.SetActive(false);
		m_OutText.SetActive(false);
		m_HitText.SetActive(false);
		m_HitCenterText.SetActive(false);
		m_Homerun.SetActive(false);
		m_PitchingMachine.SetActive(false);
	}

	public void AnimExtraInnings()
	{
		m_GetExtraInningsText.SetActive(true);
		StartCoroutine("WatchExtraInnings");
	}

	/// <summary>
	/// Unlike the other Anim methods, this one shows nothing at once; WatchOut shows the out text
	/// 1.5 seconds later.
	/// </summary>
	public void AnimOut()
	{
		StartCoroutine("WatchOut");
	}

	public void AnimHit()
	{
		m_HitText.SetActive(true);
		StartCoroutine("WatchHit");
	}

	public void AnimHitCenter()
	{
		m_HitCenterText.SetActive(true);
		StartCoroutine("WatchHitCenter");
	}

	public void AnimHomeRun()
	{
		m_Homerun.SetActive(true);
		StartCoroutine("WatchHomeRun");
	}

	public void AnimPitchingmachine()
	{
		m_PitchingMachine.SetActive(true);
		StartCoroutine("WatchPitchingmachine");
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private IEnumerator WatchExtraInnings()
	{
		// Two scaled seconds, so a zero time scale keeps the caption up.
		yield return new WaitForSeconds(2.0f);
		m_GetExtraInningsText.SetActive(false);
	}

	private IEnumerator WatchOut()
	{
		yield return new WaitForSeconds(1.5f);
		// Timeline: hidden 1.5 seconds, shown 2 seconds, then hidden, which is 3.5 seconds in all.
		m_OutText.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		m_OutText.SetActive(false);
	}

	private IEnumerator WatchHit()
	{
		yield return new WaitForSeconds(2.0f);
		m_HitText.SetActive(false);
	}

	private IEnumerator WatchHitCenter()
	{
		yield return new WaitForSeconds(2.0f);
		m_HitCenterText.SetActive(false);
	}

	private IEnumerator WatchHomeRun()
	{
		yield return new WaitForSeconds(2.0f);
		m_Homerun.SetActive(false);
	}

	private IEnumerator WatchPitchingmachine()
	{
		yield return new WaitForSeconds(2.0f);
		m_PitchingMachine.SetActive(false);
	}
}
