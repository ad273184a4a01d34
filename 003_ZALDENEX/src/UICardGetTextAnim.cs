/*
 * Shows two "card get" text sprites, each animated by a NonTimeScaleAnim added to this object and
 * bound to the Animation on its sprite's own object. Play enables both sprites and starts their
 * clips. Stop halts the clips and hides the sprites, and Init ends by calling Stop.
 */
using UnityEngine;

public class UICardGetTextAnim : MonoBehaviour
{
	private NonTimeScaleAnim m_AnimCtrl1;
	private NonTimeScaleAnim m_AnimCtrl2;
	
	private UISprite m_UISprite1;
	private UISprite m_UISprite2;

	public void Init()
	{
		GameObject obj1		= transform.FindChild("text_Cardget_1").gameObject;
		GameObject obj2		= transform.FindChild("text_Cardget_2").gameObject;
		m_UISprite1			= obj1.GetComponent("UISprite") as UISprite;
		m_UISprite2			= obj2.GetComponent("UISprite") as UISprite;
		m_AnimCtrl1			= gameObject.AddComponent<NonTimeScaleAnim>();
		m_AnimCtrl2			= gameObject.AddComponent<NonTimeScaleAnim>();
		m_AnimCtrl1			.Init(obj1.GetComponent<Animation>());
		m_AnimCtrl2			.Init(obj2.GetComponent<Animation>());
		Stop				();
	}

	public void Play()
	{
		m_UISprite1.enabled		= true;
		m_UISprite2.enabled		= true;
		m_AnimCtrl1				.Play("text_cardget1");
		m_AnimCtrl2				.Play("text_cardget2");
	}

	public void Stop()
	{
		m_AnimCtrl1				.Stop("text_cardget1");
		m_AnimCtrl2				.Stop("text_cardget2");

		m_UISprite1.enabled		= false;
		m_UISprite2.enabled		= false;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
