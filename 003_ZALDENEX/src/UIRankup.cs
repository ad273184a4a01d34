/*
 * Shows the rank-up banner for the current colosseum hold judge, waits for the rank Animator to
 * finish, then fades the banner out. Disp picks the child named after the judge and stores the end
 * callback. Update fires that callback once the first layer's state reaches normalized time 1.
 * DispOff swaps each final object for a clone, and Update fades the clones' materials to
 * transparent over FADETIME before firing the close callback once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRankup : MonoBehaviour {
	private const float FADETIME = 1.0f;
	[SerializeField]
	private GameObject[] m_RankupRank;
	[SerializeField]
	private Animator m_RankAnimator;
	[SerializeField]
	private GameObject[] m_LastDispObject;

	/// <summary>
	/// -1 means DispOff has not started a fade, so Update skips fading while it holds.
	/// </summary>
	private float	 m_endTime = -1f;
	private System.Action DidEnd;
	private System.Action DidClose;
	private List<Material> m_materialList = new List<Material>();
	private List<Color> m_colorList = new List<Color>();

	private Animator[] m_AnimatorAll;

	private GameObject m_rankObject;

	// Use this for initialization
	void Start () {
		m_endTime = -1f;
		m_AnimatorAll = transform.GetComponentsInChildren<Animator>();

	
	}
	private void SetDisplayState(GameObject obj, bool display)
	{
		obj.SetActive(display);
		MeshRenderer renderer =  obj.GetComponent<MeshRenderer>();
		if( renderer != null)
		{
			renderer.enabled = display;
		}
	}
	public void Disp(System.Action m_didend)
	{
		gameObject.SetActive(true);
		m_endTime = -1f;
		DidEnd = m_didend;

		// Only the entry whose GameObject name equals RANK_ followed by the judge value stays
		// shown. If none matches, m_rankObject keeps its previous value, and DispOff clones it.
		string findString = "RANK_" +GameMng.Inst.ColosseumMng.GetHoldJudge();
		bool bActive = false;
		for( int i = 0; i < m_RankupRank.Length; i++)
		{
			bActive = m_RankupRank[i].name.CompareTo( findString ) == 0;
			SetDisplayState(m_RankupRank[i], bActive);
			if(bActive)
			{
				m_rankObject = m_RankupRank[i];
			}
		}
	}
	public void DispOff(System.Action m_didclose)
	{
		DidClose = m_didclose;
		
		// The extra last slot holds the rank object chosen by Disp.
		GameObject[] hideObject = new GameObject[m_LastDispObject.Length + 1];
		for( int i = 0; i < m_LastDispObject.Length; i++)
		{
			hideObject[i] = (m_LastDispObject[i]);
		}
		hideObject[m_LastDispObject.Length] = m_rankObject;

		m_materialList.Clear();
		m_colorList.Clear();
		m_endTime = Time.time;
		for(int i = 0; i < hideObject.Length; i++)
		{
			// The clones carry the fade while the originals, hidden below, keep their colours.
			// Reading Renderer.material gives each clone renderer its own material instance.
			GameObject dupObj = (GameObject)Instantiate(hideObject[i]);
			MeshRenderer[] meshRend = dupObj.GetComponentsInChildren<MeshRenderer>( );
			for(int j = 0; j < meshRend.Length; j++)
			{
				m_materialList.Add( meshRend[j].material );
				m_colorList.Add(meshRend[j].material.color);
			}
			dupObj.transform.parent = hideObject[i].transform.parent;
			dupObj.transform.localPosition = hideObject[i].transform.localPosition;
			dupObj.transform.localScale = hideObject[i].transform.localScale;
			hideObject[i].SetActive(false);
			MeshRenderer renderer = hideObject[i].GetComponent<MeshRenderer>();
			if(renderer != null)
			{
				renderer.enabled = false;
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		// While the rank Animator is still before the end of its current state, nothing else runs,
		// not even a fade already started by DispOff.
		if(IsAnim())return;
		
		if( DidEnd != null)
		{
			DidEnd();
			DidEnd = null;
			return;
		}
		
		if(m_endTime == -1f)
		{
			return;
		}
		
		float fade = Time.time - m_endTime;
		if(fade < FADETIME)
		{
			// Alpha scales linearly from the stored colour: 0.25 s after DispOff the factor is 1 -
			// 0.25 / 1 = 0.75.
			fade = 1f - fade / FADETIME;
			for(int i = 0; i < m_materialList.Count; i++)
			{
				m_materialList[i].color = new Color(m_colorList[i].r,m_colorList[i].g,m_colorList[i].b,m_colorList[i].a * fade);
			}
		}
		else
		{
			fade = 0f;
			for(int i = 0; i < m_materialList.Count; i++)
			{
				m_materialList[i].color = new Color(m_colorList[i].r,m_colorList[i].g,m_colorList[i].b,0f);
			}
			if( DidClose != null)
			{
				DidClose();
				DidClose = null;
			}
	
		}
	
	}
	
	private bool IsAnim()
	{
		AnimatorStateInfo animatorInfo = m_RankAnimator.GetCurrentAnimatorStateInfo(0);
		if(animatorInfo.normalizedTime < 1f)
		{
			return true;
		}
		return false;
	}
	public void skipAnimation()
	{
		for(int i = 0; i < m_AnimatorAll.Length; i++)
		{
			// This speed drives each Animator to normalized time 1 almost at once, so IsAnim turns
			// false and Update moves on to DidEnd.
			m_AnimatorAll[i].speed = 4096f;
		}
	}
}
