/*
 * Base view for course popup windows. Subclasses call InitAction to hand the scaling root and the
 * open and close callbacks to the dialog action before Open or Close is used. They can also load
 * the localized field-title atlas and switch the probability tweens and sprites on or off.
 */
using System;
using UnityEngine;

public class IUICourseWndView : MCView
{
	[SerializeField]
	protected Dialog_DispAction _action;
	[SerializeField]
	protected GameObject _ScalingRoot;
    [SerializeField]
    protected UIProbabilityGaugeView _GaugeView;
	[SerializeField]
	private UITweener[] _WhenProbability = new UITweener[0];
	[SerializeField]
	private UISprite[]  _WhenProbabilitySprite = new UISprite[0];

	protected void InitAction(Action didOpen, Action didClose)
	{
		_action.Init(_ScalingRoot);
		_action.DidOpen = didOpen;
		_action.DidClose = didClose;
	}

	protected void LoadAtlas_FieldTitle(Action<UIAtlas> didLoad)
	{
		ZALDENEXApp.SharedInstance.ItemIconAssets.LoadAtlas(Localization.Localize("ATLAS_HUNT_SELECT_FIELD_NAME"), false, didLoad);
	}
    
	protected void SetProbabilities(bool enable)
	{
		foreach (var item in _WhenProbability) {
			item.enabled = enable;
			// Enabling a tween also resets it, so it replays from its start each time the
			// probabilities are shown.
			if (item.enabled) {
				item.Reset();
			}
		}
        foreach (var item in _WhenProbabilitySprite)
        {
            item.enabled = enable;
        }
    }
    public void Open()
	{
		_action.Open();
	}
	public void Close()
	{
		_action.Close();
	}
	private void Start()
	{
	}

	private void Update()
	{
	}
}
