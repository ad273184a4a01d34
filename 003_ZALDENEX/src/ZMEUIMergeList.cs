/*
 * Displays one merge-list entry. Init runs only once: it caches the name label, the height of the
 * sort_window sprite and the starting local position, then writes the card name into the label.
 */
using UnityEngine;

public class ZMEUIMergeList : MonoBehaviour
{
    bool m_Init = false;
    UILabel     m_UILabel_Name;
    float       m_WindowSize; // sort_windowの縦幅
    Vector3 m_SortPos = Vector3.zero;

    // Use this for initialization
    public void Init(MergeCardInfo mergeCard)
    {
        if (m_Init) return;

        m_UILabel_Name = transform.FindChild("Name").gameObject.GetComponent<UILabel>();
        m_WindowSize = transform.FindChild("sort_window").gameObject.GetComponent<UISlicedSprite>().transform.localScale.y;
        m_SortPos = transform.localPosition;
        SetListData(mergeCard);

        m_Init = true;
    }

    void Start() {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void SetListData(MergeCardInfo mergeCard)
    {
        m_UILabel_Name.text = mergeCard.Name;
    }

    /// <summary>
    /// Both getters return cached values, so before Init they give 0 and Vector3.zero.
    /// </summary>
    public float GetWindowSize()
    {
        return m_WindowSize;
    }

    public Vector3 GetSortPos()
    {
        return m_SortPos;
    }
}
