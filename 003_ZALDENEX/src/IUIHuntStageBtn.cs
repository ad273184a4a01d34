/*
 * Base component that holds a stage's ticker and switches it on or off when the ticker's tween
 * finishes.
 */
using UnityEngine;


public class IUIHuntStageBtn : MonoBehaviour
{
	[SerializeField]
	private HSStageTicker m_StageTicker;

	public HSStageTicker StageTicker	{ get { return m_StageTicker; } protected set { m_StageTicker = value; } }

	public void setCallbackDisplay(bool display)
	{
		var tw = StageTicker.GetComponent<UITweener>();
		tw.eventReceiver = this.gameObject;
		// The tween calls the callback by name on eventReceiver, so renaming either callback
		// method breaks this link.
		tw.callWhenFinished = display ? "callbackOnDisplay" : "callbackOnUndisplay";
		if(display)
		{
			m_StageTicker.isInfoDisp = true;
		}
	}

	void callbackOnDisplay()
	{
			StageTicker.enabled = true;
		StageTicker.CallTickerAlphaEnd();
	}

	void callbackOnUndisplay()
	{
			StageTicker.enabled = false;
			m_StageTicker.isInfoDisp = false;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
