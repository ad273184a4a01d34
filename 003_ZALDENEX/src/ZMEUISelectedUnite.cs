/*
 * Keeps the selection state for one grid slot, bound to the scene and its slot index by Init.
 */
using UnityEngine;

public class ZMEUISelectedUnite
{
    //シーンポインタ
    SceneZombieMergeEmpower m_Scene;

	/// <summary>
	/// Stored and read back by callers only; Selected does not consult it.
	/// </summary>
	bool	m_Invalid;										// 選択無効
	bool	m_Selected;										// 選択されたかどうか

	int		m_Index = -1;									// 登録インデックス

	public void Init(SceneZombieMergeEmpower scene, int idx)
    {
        m_Scene = scene;
		m_Invalid = false;
		m_Selected = false;
		m_Index = idx;

    }
	
	// Invalidを取得
	public bool		GetInvalid()
	{
		return m_Invalid;
	}
	// Invalidを設定
	public void		SetInvalid(bool bInvalid)
	{
		m_Invalid = bInvalid;
	}

	// 選択状態を取得
	public bool		GetSelect()
	{
		return m_Selected;
	}
	// 選択状態を解除
	public void		ClearSelect()
	{
		m_Selected = false;
	}
	// 選択状態を設定
	public void		SetSelect(bool bSelect)
	{
		// Sets the flag without notifying the scene, which lets grid-wide updates change many
		// slots quietly.
		m_Selected = bSelect;
	}

    /// <summary>
    /// Handles a tap: it is ignored in merge mode's return sub-mode; otherwise it toggles the flag,
    /// reports the slot index to the scene and then calls CardSelect.
    /// </summary>
    public void Selected()
    {
        if(m_Scene.GetMode() == ZombieMergeDefine.EMode.eMerge && m_Scene.GetSubMode() == ZombieMergeDefine.ESubMode.eReturn)
        {
            return;
        }

        m_Selected = !m_Selected;
        m_Scene.DelegateCardIndex(m_Index);
		m_Scene.CardSelect();
    }

    // Use this for initialization
    void Start () 
    {

    }

    // Update is called once per frame
    void Update () 
    {
    }

    void Pressed()
    {
    }
}
