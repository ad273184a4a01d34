using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class DeckEditBtnSlide : MonoBehaviour {

	private TweenPosition   m_TP	= null;


	void Awake()
	{	
	}

	// Use this for initialization
	void Start()
	{	
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// モーション設定
	/// </summary>
	private void CheckTP()
	{
		// Plays the slide only once the deck edit scene reports isUpdate, and clears m_TP so it
		// only plays once.
		if (m_TP == null)
		{
			return;
		}

		if( ! GameMng.Inst.ThisScene<SceneDeckEdit>().isUpdate )
			return;
		m_TP.enabled = true;
		m_TP.Reset ();
		m_TP = null;
	}

}
