/*
 * Shows the player's present box. Open instantiates the prefab under the home scene UI, and Init
 * loads the item icon atlas before building one PresentPanel per present. A panel tap calls
 * SetDetail, which requests details from the server and then fills the detail view with attachment
 * icons. Receiving one or all presents goes through the net API, then removes rows from the grid
 * and shows a confirmation popup. Update keeps the count label current and reveals the empty
 * message once the grid has no rows and the popup is closed.
 */
using System;
using UnityEngine;

public class PresentBox : MonoBehaviour
{

	
	public GameObject presentPanel;

	public GameObject attachmentPanel;

	private GameObject detail;
	private GameObject popup;

	private GameObject nonItemMes;

	private GameObject presentNum;

	private bool isInit;

	private PresentInfo m_SelectPresentInfo;

	private GameObject m_ListBase;

	private ItemIconAtlas m_ItemIconAtlas;

	/// <summary>
	/// Open does not build the list; Init must still be called so the atlas loads and the rows are
	/// created.
	/// </summary>
	public static PresentBox Open()
	{
		GameObject root = Instantiate(Resources.Load("Common/UI/UIPresentBox")) as GameObject;
		ParentChild.MakeParentChild(GameMng.Inst.ThisScene<SceneHomeBase>().UIBase, root);

		return root.GetComponent<PresentBox>();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(Action didLoad)
	{
		m_ItemIconAtlas = new ItemIconAtlas();
		// The list is built inside the atlas load callback, so didLoad fires only after the rows
		// exist.
		m_ItemIconAtlas.Init(() => {

			CreatePresentList();
			if(didLoad != null)
				didLoad();
		});
	}

	public void Final()
	{
		// Unity's Destroy takes effect at frame end, so releasing the atlas afterward still runs
		// in this call.
		Destroy(gameObject);
		m_ItemIconAtlas.Final();
	}

	/// <summary>
	/// プレゼントリストを作成
	/// </summary>
	public void CreatePresentList()
	{

		// Child lookups are cached on the first call, and the detail view and popup are hidden
		// again on every rebuild.
		if (detail == null)
			detail = transform.FindChild("PresentDetail").gameObject;
		detail.SetActive(false);

		if (popup == null)
			popup = transform.FindChild("Present_PopupCheck").gameObject;
		popup.SetActive(false);

		if (presentNum == null)
			presentNum = GameObject.Find("PresentBase/Label_Present");

		if (m_ListBase == null)
			m_ListBase = transform.FindChild("PresentBase/Present_List/Grid").gameObject;

		// リスト全削除.
		{
			// Always takes child 0 and detaches it first, because Destroy is deferred; with 3
			// rows, each pass removes whichever row is currently first.
			int num = m_ListBase.transform.childCount;
			for (int i = 0; i < num; i++)
			{
				GameObject obj = m_ListBase.transform.GetChild (0).gameObject;
				obj.transform.parent = null;
				Destroy(obj);
			}
		}

		// 生成
		int count = GameMng.Inst.PlayerInfo.Present.Count;
		for (int i = 0; i < count; i++)
		{
			GameObject obj = Instantiate(presentPanel) as GameObject;
			obj.transform.parent = m_ListBase.transform;
            obj.transform.localPosition = new Vector3(0, 0, -30);
			obj.transform.localScale = new Vector3(1f, 1f, 1f);

			PresentInfo info = GameMng.Inst.PlayerInfo.Present.GetPresentInfo(i);
			obj.GetComponent<PresentPanel>().Init(this, info);
		}

		// maxPerLine equals the row count, so every panel sits on one line; for example, 5
		// presents give maxPerLine 5.
		m_ListBase.GetComponent<UIGrid>().maxPerLine = count;
		m_ListBase.GetComponent<UIGrid>().Reposition();
		
		// The empty message is only hidden here, and Update shows it again once the grid empties.
		nonItemMes = transform.FindChild("PresentBase/Label_NoPresent").gameObject;
		if (count > 0)
		{
			nonItemMes.SetActive(false);
		}
		
		isInit = true;
	}

	/// <summary>
	/// 詳細
	/// </summary>
	public void SetDetail(PresentInfo presentInfo)
	{
		// The selection is kept before the request because the receive path reads
		// m_SelectPresentInfo later; on failure no detail is shown.
		m_SelectPresentInfo = presentInfo;

		// 詳細取得
		ZALDENEXNetManager.SharedInstance.NetAPI.Present.RequestPresentGetInfo (presentInfo.index, (success) => {
			
			if(success)
			{
				ShowDetail(presentInfo);
			}
		});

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
		if (isInit)
		{
			// The label is rewritten every frame, so it follows changes to the player's present
			// count.
			presentNum.GetComponent<UILabel>().text = GameMng.Inst.PlayerInfo.Present.Count.ToString() + "個";

			// While the popup is open the empty message is held back, so it appears only after the
			// popup closes.
			if( ! popup.activeSelf)
			{

				GameObject obj = transform.FindChild("PresentBase/Present_List/Grid").gameObject;
				int num = obj.transform.childCount;
				if (num == 0)
				{
					nonItemMes.SetActive(true);
				}
			}
		}
	}
	/// <summary>
	/// Receives the present chosen in SetDetail, so a prior SetDetail call is required; on failure
	/// the list is left as it is.
	/// </summary>
	private void showPopup()
	{
		// 受取
		ZALDENEXNetManager.SharedInstance.NetAPI.Present.RequestPresentGain (m_SelectPresentInfo.index, (success) => {

			if(success)
			{
				SetRecieve();
			}
			else
			{
			}
		});

	}

	/// <summary>
	/// On success the rows are cleared locally; on failure the list is fetched again from the
	/// server and rebuilt.
	/// </summary>
	private void showPopupAllRecieve()
	{
		// 受取
		ZALDENEXNetManager.SharedInstance.NetAPI.Present.RequestPresentGainAll ((success) => {
			
			if(success)
			{
				// 画面上のリストを消す
				SetAllRecieve();
			}
			else
			{
				// reinitialize
				RecreateList();
			}
		});
	}

	private void closeDetail()
	{
		detail.SetActive(false);
	}

	private void closePopup()
	{
		popup.SetActive(false);
	}

	/// <summary>
	/// 詳細を表示
	/// </summary>
	private void ShowDetail(PresentInfo presentInfo)
	{
		detail.SetActive(true);

		// Name
		detail.transform.FindChild("Label_Name").GetComponent<UILabel>().text = presentInfo.PlayerName;
		
		// 表紙.
		detail.transform.FindChild("Label_Present").GetComponent<UILabel>().text = presentInfo.presentTitle;
		
		// メッセージ
		detail.transform.FindChild("Text_Massage/Label_Message").GetComponent<UILabel>().text = presentInfo.presentMessage;
		
		
		
		// 添付リスト
		GameObject attachment = transform.FindChild("PresentDetail/AttachmentList/Grid").gameObject;
		
		// リスト全削除.
		{
			// Attachment rows from the previous detail are removed with the same
			// detach-then-destroy pattern before this present's contents are added.
			int count = attachment.transform.childCount;
			for (int i = 0; i < count; i++)
			{
				GameObject obj = attachment.transform.GetChild (0).gameObject;
				obj.transform.parent = null;
				
				Destroy(obj);
			}
		}
		
		// 生成
		int num = presentInfo.contents.Count;
		for (int i = 0; i < num; i++)
		{
			GameObject obj = Instantiate(attachmentPanel) as GameObject;
			obj.transform.parent = attachment.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			
			PresentAttachment panel = obj.AddComponent<PresentAttachment>();
			panel.Init(presentInfo.contents[i], m_ItemIconAtlas, false);
		}

        // All attachments are placed on one line; for example, 3 contents give maxPerLine 3.
        attachment.GetComponent<UIGrid>().maxPerLine = num;
        attachment.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// 受取設定
	/// </summary>
	private void SetRecieve()
	{
		detail.SetActive(false);
		
		// ポップアップを表示する.
		popup.SetActive(true);
		popup.transform.FindChild("Text_receive").GetComponent<UILabel> ().text = "受け取りました";

		// リストから選択したものを消す
		for(int i = 0; i < m_ListBase.transform.childCount; ++i)
		{
			GameObject obj = m_ListBase.transform.GetChild(i).gameObject;
			
			PresentPanel panel = obj.GetComponent<PresentPanel>();
			// Stops at the first matching row, so only one row goes even if indices repeat;
			// maxPerLine then drops by one to keep the single-line layout.
			if(panel.index == m_SelectPresentInfo.index)
			{
				obj.transform.parent = null;
				Destroy(obj);
				m_ListBase.GetComponent<UIGrid>().maxPerLine -=1;
				m_ListBase.GetComponent<UIGrid>().Reposition();

				break;
			}
		}
	}

	/// <summary>
	/// 全部受取設定
	/// </summary>
	private void SetAllRecieve()
	{
		GameObject obj = transform.FindChild("PresentBase/Present_List/Grid").gameObject;
		int num = obj.transform.childCount;

		// With an empty grid nothing changes and no popup appears.
		if(num > 0)
		{
			detail.SetActive(false);
			
			// ポップアップを表示する.
			popup.SetActive(true);

			// リスト全削除.
			for (int i = 0; i < num; i++)
			{
				GameObject child = obj.transform.GetChild (0).gameObject;
				child.transform.parent = null;
				Destroy(child);
			}

			obj.GetComponent<UIGrid>().maxPerLine = 0;
			obj.GetComponent<UIGrid>().Reposition();
		}
	}

	private void RecreateList()
	{
		// SetAllRecieve clears the old rows and may open the popup, then CreatePresentList
		// rebuilds from the refreshed data and hides the popup again. A failed fetch changes
		// nothing.
		GameMng.Inst.PlayerInfo.Present.RequestGetPresentList ((bSuccess) => {
			
			if(bSuccess)
			{
				SetAllRecieve();
				CreatePresentList();
			}
		});
	}
}
