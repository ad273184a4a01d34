/*
 * Shows an energy change as a number that fades out and then destroys itself. Open instantiates
 * the prefab, attaches this component and runs Init, whose alpha tween calls onAnimEnd by name
 * when it ends, and that disposes the object.
 */
using System;
using UnityEngine;

public class UIAddEnergy : MonoBehaviour, IDisposable
{
	/// <summary>
	/// 作成
	/// </summary>
	public static UIAddEnergy Open(int val, float delay)
	{
		var go = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Common/UIUseEnergy")) as GameObject;
		var addEnergy = go.AddComponent<UIAddEnergy>();
		addEnergy.Init(val, delay);
		return addEnergy;
	}

	/// <summary>
	/// 破棄
	/// </summary>
	public void Dispose()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	void Init(int val,float delay)
	{
		UILabel label = transform.GetComponentInChildren<UILabel>();
		label.text = val.ToString();

		TweenAlpha ta			= gameObject.AddComponent<TweenAlpha>();
		ta.duration				= 1.0f;
		ta.delay				= delay;
		ta.from					= 1.0f;
		ta.to					= 0.0f;
		ta.ignoreTimeScale		= false;
		ta.eventReceiver		= gameObject;
		// This string must match the private method onAnimEnd, because the tween looks it up by
		// name on eventReceiver.
		ta.callWhenFinished		= "onAnimEnd";
		ta.Reset();
		ta.Play(true);

		GetComponent<UIPanel>().alpha = 0;
	}

	void Start ()
	{
	}

	void Update ()
	{
	}

	/// <summary>
	/// アニメーション終了イベント
	/// </summary>
	private void onAnimEnd()
	{
		Dispose();
	}
}
