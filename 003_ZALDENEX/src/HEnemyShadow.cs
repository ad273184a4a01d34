/*
 * Pins a shadow under an enemy. Init parents it to main, multiplies its current local scale by
 * scale and places it 0.01 above main's origin. Exec keeps world X and Z and sets Y to posY plus
 * 0.01.
 */
using UnityEngine;

public class HEnemyShadow : MonoBehaviour {
    private const float OFS_Y = 0.01f;

    Renderer m_Renderer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init( GameObject main, float scale )
    {
        Vector3 scaleWork = transform.localScale;
        transform.parent = main.transform;
        transform.localScale = scaleWork*scale;
        transform.localPosition = new Vector3( 0, OFS_Y, 0 );

        m_Renderer = GetComponent<Renderer>();
    }

    public void Exec( float posY )
    {
        Vector3 posWork = transform.position;
        posWork.y = posY+OFS_Y;
        transform.position = posWork;
    }

    public void Disp( bool disp )
    {
        m_Renderer.enabled = disp;
    }
}
