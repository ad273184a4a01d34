/*
 * Base for mission UI objects placed on a grid square: it holds the square's coordinates,
 * protected so subclasses can set them, and IsExist reports whether a given square matches.
 */
using UnityEngine;

public class MUIBase : MonoBehaviour
{
    // MUIがいるマスの座標.
    protected int  m_CoX;
    protected int  m_CoY;



    //------------------------------------------------------------
    //Property.

    // MUIがいるマスの座標.
    public int CoX{get{return m_CoX;}private set{}}
    public int CoY{get{return m_CoY;}private set{}}



    //------------------------------------------------------------
    //Method.

	// 存在チェック.
	public virtual bool IsExist( int coX, int coY)
	{
		if( coX == m_CoX && coY == m_CoY)	{
			return true;
		}

		return false;
	}

    void Start()
    {}

    void Update()
    {}
}
