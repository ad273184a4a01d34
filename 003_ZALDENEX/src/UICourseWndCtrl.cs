/*
 * Creates the course selection popup from a prefab and shows the tutorial view until the tutorial
 * has ended. The player's chosen course type is passed to the didSelect callback together with the
 * stage info.
 */
using System;
using ZALDENEX.Net;
using UnityEngine;

public class UICourseWndCtrl : UICourseWndBase
{
	[SerializeField]
	private UICourseWndView _View;
	[SerializeField]
	private UICourseWndView_Tutorial _TutoView;

	private HuntStageInfo m_Info;
	private Action<HuntStageInfo, ServerDefine> m_DidSelect;
	private UICourseWndView m_View;

	// 構築
	public static UICourseWndCtrl Open(HuntStageInfo info, Action<HuntStageInfo, ServerDefine> didSelect)
	{
		UICourseWndCtrl obj =
			((GameObject)Instantiate(MCSceneAssets.Load("HuntSelectV2/UICoursePopup"))).GetComponent<UICourseWndCtrl>();
		obj.Init(info, didSelect);
		return obj;
	}

	private void Init(HuntStageInfo info, Action<HuntStageInfo, ServerDefine> didSelect)
	{
		m_Info  = info;
		m_DidSelect = didSelect;
		// The chosen view gets Destroy as its close callback, so closing the view tears down this
		// whole popup.
		m_View = GameMng.Inst.TutorialMng.IsEnd ? _View : _TutoView;
		m_View.Init(info, Destroy);
	}

	public void SetAtlas(UIAtlas atlas)
	{
		// SetAtlas and OpenWindow go to whichever view Init chose, so Init must run first.
		m_View.SetAtlas(atlas);
	}

	public void OpenWindow()
	{
		m_View.Open();
	}

	protected override void Destroy()
	{
		base.Destroy();
		// Clearing the callback turns any later selection handler into a no-op.
		m_DidSelect = null;
		UnityEngine.Object.Destroy(this.gameObject);
	}

	private void OnSelectNormal()
	{
		if (m_DidSelect != null) {
			m_DidSelect(m_Info, SceneHuntSelectModel.GetNCourseType());
		}
	}

	private void OnSelectMulti()
	{
		if (m_DidSelect != null) {
			m_DidSelect(m_Info, ServerDefine.ITEM_TYPE_ABILITY_RESET);
		}
	}

	private void OnSelectSpecial()
	{
		if (m_DidSelect != null) {
			m_DidSelect(m_Info, SceneHuntSelectModel.GetSpCourseType());
		}
	}

	private void Start()
	{
	}
	private void Update()
	{
	}
}
