/*
 * Progress bar view with a slider and a percent label. Init must run once before Reset or
 * UpdateBar.
 */
using UnityEngine;

public class TUIProgressBar : MCView
{
	private bool m_Init;
	
	private UISlider m_Slider;

	public void Init()
	{
		if(m_Init) { return; }
		
		InitInternalLabel(false);
		InitInternalSprite();

		RemoveSprite("Sprite_Black");

		m_Slider = transform.FindChild("Progress_Bar").gameObject.GetComponent<UISlider>();

		m_Init = true;
	}

	public void Valid()
	{
		gameObject.SetActive(true);
	}

	public void Invalid()
	{
		gameObject.SetActive(false);
	}

	public void Reset()
	{
		Valid();
		m_Slider.sliderValue = 0.0f;
		Labels["Label_Persent"].text = "0%";
	}

	public void UpdateBar( int now, int max )
	{
		// Integer counts become a ratio, so 3 of 8 gives 0.375.
		UpdateBar( (float)now / (float)max );
	}

	public void UpdateBar(float ratio)
	{
		float val = ratio;

		// ゲージ％を取得する.
		val = val * 100.0f;
		// The cast truncates: 0.375 becomes 37.5 and then 37, shown as "37%", while the slider
		// gets the exact 0.375.
		int percent = (int)val/1;
		m_Slider.sliderValue = ratio;
		Labels["Label_Persent"].text = percent.ToString()+"%";
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
