/*
 * Shows the remaining rounds as five sprites. Firing hides one by index, reloading re-enables them
 * one per call from the last slot toward the first, and a full charge enables all five.
 */
using UnityEngine;

public class UIBullet : MonoBehaviour
{
    private const int BULLET_NUM = 5;

    // Debug
    [SerializeField]
    private Collider m_DebugBulletCollider = null;

    // UI部分
    [SerializeField]
    private UISprite[] m_UISprite_Bullet = new UISprite[BULLET_NUM];    //残り弾数


    

    //---------------------------------------------------------------------------------------
    // Public


    ///
    /// リセット
    /// 
    public void Init()
    {
        // Needs the debug collider assigned in the inspector, or this throws.
        m_DebugBulletCollider.enabled = false;
    }

    //弾表示・非表示
    public void SetDispBullet(bool disp)
    {
        this.gameObject.SetActive(disp);
    }

    //撃った弾
    public void UseBullet( int idx )
    {
        // Indices of 5 or more are ignored.
        if( idx < BULLET_NUM )
        {
            m_UISprite_Bullet[idx].enabled = false;
        }
    }

    //装填中の弾
    public void LoadingBullet() {

        // Walks from slot 4 down to slot 0 and re-enables the first hidden one. It does nothing
        // once slot 0 is visible. With slots 0–2 hidden, the first call shows slot 2.
        for (int i = 1; i <= BULLET_NUM; i++) {
            if (m_UISprite_Bullet[0].enabled) {
                break;
            }

            if (!m_UISprite_Bullet[BULLET_NUM - i].enabled) {
                m_UISprite_Bullet[BULLET_NUM - i].enabled = true;
                break;
            }
        }
    }

    //弾装填完了
    public void ChargeBulletMax() {
        for (int i = 0; i < BULLET_NUM; i++) {
            m_UISprite_Bullet[i].enabled = true;
        }
    }


    //---------------------------------------------------------------------------------------
    // Private

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
