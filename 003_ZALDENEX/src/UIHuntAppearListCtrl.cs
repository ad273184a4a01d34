/*
 * Creates the appearing-card list popup from a prefab, builds its model from the stage info and
 * hands both to the view. Closing runs the didClose callback and then destroys the popup.
 */
using System;
using UnityEngine;

public class UIHuntAppearListCtrl : MonoBehaviour
{
	[SerializeField]
	private UIHuntAppearListView _View;
	private Action m_DidClose;
	private UIHuntAppearListModel m_Model = new UIHuntAppearListModel();
	// 構築
	public static UIHuntAppearListCtrl Open(HuntStageInfo info, Action didClose)
	{
		UIHuntAppearListCtrl obj =
			((GameObject)Instantiate(MCSceneAssets.Load("HuntSelectV2/UI_HuntAreaCollection"))).GetComponent<UIHuntAppearListCtrl>();
		obj.Init(info, didClose);
		return obj;
	}
	private void Init(HuntStageInfo info, Action didClose)
	{
		m_DidClose = didClose;
		m_Model.Init(info);
		_View.Init(info, m_Model);
	}
	private void onClose()
	{
		// The callback runs before the object is destroyed, and forceClose takes the same path.
		if (m_DidClose != null) { m_DidClose(); }
		Destroy(gameObject);
	}
	public void forceClose()
	{
		onClose();
	}
	// Use this for initialization
	private void Start()
	{
	}
	// Update is called once per frame
	private void Update()
	{
	}
}
