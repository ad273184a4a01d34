using UnityEngine;

/// <summary>
/// Makes the sprite of its object blink (its alpha goes up and down), on real time; whether the
/// sprite is shown at all is left to its owner.
/// </summary>
public class BlinkAnim : MonoBehaviour
{
	/// <summary>
	/// Blinks a second.
	/// </summary>
	private const float BLINK_PER_SEC = 1f;

	private UISprite m_Sprite;

	void Start()
	{
		m_Sprite = GetComponent<UISprite>();
	}

	void Update()
	{
		m_Sprite.alpha = Mathf.Abs(Mathf.Cos(Time.realtimeSinceStartup * Mathf.PI * BLINK_PER_SEC));
	}
}
