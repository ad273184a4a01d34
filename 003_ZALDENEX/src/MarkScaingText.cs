/*
 * Copies the public alpha onto the sprite each frame and activates its GameObject once alpha is
 * exactly 1. Start hides it, and Update only ever activates it.
 */
using UnityEngine;

public class MarkScaingText : MonoBehaviour
{
	private bool m_bInit = false; 

	public float alpha;

	private GameObject m_spriteObject;
	[SerializeField] private UISprite m_Sprite;
	
	void Start()
	{
		if(m_bInit){return;}
		m_bInit = true;

		m_Sprite.alpha = 0.0f;
		m_spriteObject = m_Sprite.gameObject;
		m_spriteObject.SetActive(false);

	}

	void Update()
	{
		m_Sprite.alpha = alpha;
		if(alpha == 1.0f)
		{
			m_spriteObject.SetActive(true);
		}
	}
}
