/*
 * Holds a selection flag and an invalid flag for one item; Init clears both, and the accessors
 * read or write them directly.
 */
using UnityEngine;

public class ZMEUISelected {
        bool    m_Invalid;										// 選択無効
	    bool    m_Selected;										// 選択されたかどうか

    /// <summary>
    /// Reads and writes the same m_Selected field as GetSelect and ClearSelect.
    /// </summary>
    public bool isSelected
    {
        set { m_Selected = value; }
        get { return m_Selected; }
    }

    public void Init(SceneZombieMergeEmpower scene, int idx)   {
		m_Invalid = false;
		m_Selected = false;
        SetSelect(m_Selected);              // 表示
    }

    // Invalidを取得
    public bool     GetInvalid()
    {
        return m_Invalid;
    }
    // Invalidを設定
    public void     SetInvalid(bool bInvalid)
    {
        m_Invalid = bInvalid;
    }

    // 選択状態を取得
    public bool     GetSelect()
    {
        return m_Selected;
    }
    // 選択状態を解除
    public void     ClearSelect()
    {
        m_Selected = false;
    }
    // 選択状態を設定
	public void     SetSelect(bool bSelect)
	{
	}

    /// <summary>
    /// Passes the stored selection on to SetSelect only while the item is not marked invalid.
    /// </summary>
    public void     UpdateSelect()
    {
        if (!m_Invalid)
        {
            SetSelect(isSelected);
        }
    }
    public void     EnablePanel(bool enable)
    {
    }


	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
