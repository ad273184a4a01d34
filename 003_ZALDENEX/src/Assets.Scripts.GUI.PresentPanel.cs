using UnityEngine;


public class PresentPanel : MonoBehaviour
{
	/// <summary>
	/// Reads through to the stored PresentInfo, so reading it before Init throws; the setter does
	/// nothing.
	/// </summary>
	public int index
	{
		get { return m_PresentInfo.index; }
		private set { }
	}

	private PresentBox m_PresentBox;
	private PresentInfo m_PresentInfo;	

	/// <summary>
	/// プレゼント情報を取得してステータスにて表示を分ける
	/// </summary>
	public void Init(PresentBox presentBox, PresentInfo presentInfo)
	{
		m_PresentBox = presentBox;
		m_PresentInfo = presentInfo;

		// Clicks go to BtnPress on this panel by name, so renaming that method breaks the button
		// without a compile error.
		GetComponent<UIButtonMessage>().target = gameObject;
		GetComponent<UIButtonMessage>().functionName = "BtnPress";

		// 件名表示
		transform.FindChild("Label_Present").GetComponent<UILabel>().text = m_PresentInfo.presentTitle;
	}

	//
	// Monobhaviour methedo 
	//
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if (m_PresentInfo == null)
		{
			return;
		}

		// The NEW tag hides once the present is marked checked, which may happen after the detail
		// request.
		if(m_PresentInfo.isChecked)
		{
			// テキストを非表示にする.
			transform.FindChild("m_text_NEW").gameObject.SetActive(false);
		}

	}

	/// <summary>
	///  プレゼントボタンを押したときに詳細が見れる
	/// </summary>
	private void BtnPress()
	{
		if (m_PresentBox == null)
			return;

		// 情報セット
		m_PresentBox.SetDetail(m_PresentInfo);
	}
}
