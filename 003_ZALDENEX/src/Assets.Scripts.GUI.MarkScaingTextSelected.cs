/*
 * Drives the Text_Selected child sprite from the public alpha field. Start runs its lookup once,
 * leaving the sprite transparent and inactive. Update then copies alpha onto the sprite every
 * frame and switches the child on once alpha reaches 1.
 */
using UnityEngine;

public class MarkScaingTextSelected : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

        if (m_bInit == true)
        {
            return;
        }

        m_bInit = true;

        m_SpriteSelected = transform.FindChild("Text_Selected").gameObject.GetComponent<UISprite>();
        m_SpriteSelected.alpha = 0;
        m_spriteObject = transform.FindChild("Text_Selected").gameObject;
        m_spriteObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        m_SpriteSelected.alpha = alpha;
        // Only an exact 1 activates the child, and nothing here switches it off again.
        if (alpha == 1)
        {
            m_spriteObject.SetActive(true);
        }
    }

    private bool m_bInit;
    public float alpha;
    private UISprite m_SpriteSelected;
    private GameObject m_spriteObject;
}
