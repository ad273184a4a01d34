/*
 * Lays out one UIHuntAppearListItem column per model page side by side and shows the alert label
 * only when the model has no pages. The field-title sprite is set once the localized atlas has
 * loaded.
 */
using System;
using UnityEngine;

public class UIHuntAppearListView : MonoBehaviour
{
	[SerializeField]
	private UIHuntAppearListItem    _prefabItem;
	[SerializeField]
	private UIDraggablePanel        _pnlDrag;
	[SerializeField]
	private UIGrid                  _Grid;
	[SerializeField]
	private UISprite                _sprFieldName;
	[SerializeField]
	private UILabel                 _lblAlert;
	public void Init(HuntStageInfo info, UIHuntAppearListModel model)
	{
		CreateLibrary(model);

		_lblAlert.enabled = model.PageNum == 0;

		LoadAtlas_FieldTitle((UIAtlas atlas)=>{
			_sprFieldName.atlas = atlas;
			// The sprite key uses the hunt ID as 8-digit lowercase hex, e.g. 26 gives
			// TEX_HUNT_SELECT_TITLE_0000001a.
			_sprFieldName.spriteName = Localization.Localize("TEX_HUNT_SELECT_TITLE_" + info.HuntID.ToString("x8"));
			_sprFieldName.MakePixelPerfect();
		});
	}

	private void CreateLibrary(UIHuntAppearListModel model)
	{
		string[] lines = null;
		float offset = 0f;
		GameObject obj = null;
		UIHuntAppearListItem item = null;

		for (int i = 0; i < model.PageNum; ++i) {
			lines	= model.GetLines(i);
			obj		= Instantiate(_prefabItem.gameObject) as GameObject;
			obj.transform.parent		= _Grid.transform;
			// Each column goes at the running total of the earlier widths plus the panel's
			// soft-clip x: widths 150 and 180 with softness 10 give x 10, 160 and 340.
			obj.transform.localPosition = Vector3.zero + new Vector3(offset + _pnlDrag.panel.clipSoftness.x, 0.0f);
			obj.transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
			obj.transform.localScale    = Vector3.one;
			item = obj.GetComponent<UIHuntAppearListItem>();
			item.Init(lines, model.GetPage(i), model);
			offset += item.GetWidth();
		}
	}
	private void LoadAtlas_FieldTitle(Action<UIAtlas> didLoad)
	{
		ZALDENEXApp.SharedInstance.ItemIconAssets.LoadAtlas(Localization.Localize("ATLAS_HUNT_SELECT_FIELD_NAME"), false, didLoad);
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
