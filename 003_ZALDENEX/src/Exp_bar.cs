/*
 * Sets an experience bar from a percentage. It uses the UISprite's fill amount when the bar has a
 * UISprite, and otherwise scales the bar's x from the scale cached at Init.
 */
using UnityEngine;

public class Exp_bar : MonoBehaviour
{
  public GameObject m_ObjExpBar;  // 経験値バーのオブジェクト
  private Vector3 m_Scale;
  private bool      m_isInit      = false;
  private UISprite  m_sprite      = null;

	public void Start()
	{
    Init();
	}

  public void Update()
  {
  }

  public void Init()
  {
    if (m_isInit){ return; }
    m_sprite  = m_ObjExpBar.GetComponent<UISprite>();
    if (m_sprite == null)
    {
      m_Scale    = m_ObjExpBar.transform.localScale;
    }
    m_isInit   = true;
  }

  /// <summary>
  /// expRatio is a percentage, so 50 gives 0.5.
  /// </summary>
  public void SetExp(int expRatio)
  {
    Init();
    if (m_sprite != null)
    {
      m_sprite.fillAmount = expRatio * 0.01f;
      return;
    }
    if (m_ObjExpBar == null){ return; }

    Vector3 sca = m_Scale;
    Vector3 scale = new Vector3(sca.x * (expRatio * 0.01f), sca.y, sca.z);
    m_ObjExpBar.transform.localScale = scale;
  }  
} 
