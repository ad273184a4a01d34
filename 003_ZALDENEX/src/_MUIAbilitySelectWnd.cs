/*
 * Shows a window where the player picks which of three ability slots receives a newly acquired
 * ability. Open instantiates the window and fills the slots first from the card's current
 * abilities, then from the new ones. Slot buttons record the choice in a ZMRAbilityIdx. OK
 * confirms it through a yes/no dialog before raising DidOk with the updated slot list. Static
 * Close and IsSelectedIdx find the open window through FindObjectOfType.
 */
using UnityEngine;

public class MUIAbilitySelect : MCView, System.IDisposable
{
	public static MUIAbilitySelect Open(Camera uiCamera, CardAbilityInfo newAbility, CardAbilityInfo cardAbility)
	{
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("Merge/MUINewAbilityWnd")) as GameObject;
		MUIAbilitySelect wnd = obj.AddComponent<MUIAbilitySelect>();
		wnd.Init(uiCamera, newAbility, cardAbility);
		return wnd;
	}
	
	public static void Close()
	{
		MUIAbilitySelect wnd = GameObject.FindObjectOfType(typeof(MUIAbilitySelect)) as MUIAbilitySelect;
		if(wnd == null)
		{
			return;
		}
		
		wnd.Dispose();
	}
	
	public static bool IsSelectedIdx(int idx)
	{
		MUIAbilitySelect wnd = GameObject.FindObjectOfType(typeof(MUIAbilitySelect)) as MUIAbilitySelect;
		if(wnd == null)
		{
			return false;
		}
		else
		{
			// With no window or no chosen slot the result is false; otherwise it compares the
			// chosen slot with idx.
			if (wnd.Idx.isInvalid == true)
				return false;
			else
				return wnd.Idx.AbilityIdx == idx;
		}
	}
	
	public void Dispose()
	{
		var dlg = transform.GetComponent<Dialog_DispAction>();
		dlg.Close();
		// The object is destroyed in the close callback, after both events are cleared, so no
		// listener runs for a destroyed window.
		dlg.DidClose = () => {
			
			DidOk = null;
			DidClose = null;
			GameObject.Destroy(gameObject);
		};
	}

	public void DispAbility1()
	{
		// m_isWindow stays true until the info window closes, which is what getIsWindow reports.
		m_isWindow = true;
		AbilityInfoWnd subWnd = AbilityInfoWnd.Open(m_newAbility);
		subWnd.DidClose += () =>
		{
			m_isWindow = false;
		};
	}
	public void DispAbility2()
	{
		m_isWindow = true;
		AbilityInfoWnd subWnd = AbilityInfoWnd.Open(m_cardAbility[0]);
		subWnd.DidClose += () =>
		{
			m_isWindow = false;
		};
	}
	public void DispAbility3()
	{
		m_isWindow = true;
		AbilityInfoWnd subWnd = AbilityInfoWnd.Open(m_cardAbility[1]);
		subWnd.DidClose += () =>
		{
			m_isWindow = false;
		};
	}
	public void DispAbility4()
	{
		m_isWindow = true;
		AbilityInfoWnd subWnd = AbilityInfoWnd.Open(m_cardAbility[2]);
		subWnd.DidClose += () =>
		{
			m_isWindow = false;
		};
	}

	public bool getIsWindow()
	{
		return m_isWindow;
	}
	
	private void Init(Camera uiCamera, CardAbilityInfo newAbility, CardAbilityInfo cardAbility)
	{
		this.InitInternalLabel(false);
		this.InitInternalButton(false);
		base.transform.GetComponentInChildren<UIAnchor>().uiCamera = uiCamera;
		
		ZMRUIAbilitySelectBtn btn = null;
		int oldNum = cardAbility.GetAbilityNum();
		int newNum = newAbility.GetAbilityNum();
		// Free slots are 3 minus the current ability count; for example, two current abilities
		// leave one free slot.
		int invalidNum = 3 - oldNum;
		// True unless 2 * oldNum + newNum equals 7. With oldNum 2 and newNum 2 the sides are 1 and
		// 2, so true; with oldNum 3 and newNum 1 they are 1 and 1, so false.
		m_IsNewAbility = (oldNum + newNum - 3) != (invalidNum + 1);
		
		for(int i = 0; i < oldNum; ++i)
		{
			m_cardAbility[i] = cardAbility.GetAbility(i);
			btn = this.Buttons[ this.btnHeadName + (i + 1).ToString() ].gameObject.AddComponent<ZMRUIAbilitySelectBtn>();
			btn.Init(i, cardAbility.GetAbility(i));
			m_Idx.SetAbilityList(i, cardAbility.GetAbility(i).TemplateID);
			this.SetDelegate(btn);
		}
		
		int cnt = 0;
		// Free slots take the new abilities in order from index 0; with oldNum 2, slot 2 gets new
		// ability 0.
		for(int i = oldNum; i < 3; ++i)
		{
			m_cardAbility[i] = newAbility.GetAbility(cnt);
			btn = this.Buttons[ this.btnHeadName + (i + 1).ToString() ].gameObject.AddComponent<ZMRUIAbilitySelectBtn>();
			btn.Init(i, newAbility.GetAbility(cnt++));
			m_Idx.SetAbilityList(i, newAbility.GetAbility(cnt - 1).TemplateID);
			this.SetDelegate(btn);
		}
		
		// The ability offered for replacement is the first new one not placed in a free slot, at
		// index invalidNum.
		this.m_newAbility = newAbility.GetAbility(invalidNum);
		this.m_NewAbilityID = newAbility.GetAbility(invalidNum).TemplateID;
		this.Labels["lbl_NAName"].text = newAbility.GetAbility(invalidNum).Name;
		
		Dialog_DispAction dlg = base.gameObject.AddComponent<Dialog_DispAction>();
		dlg.Init(transform.FindChild("Anchor/Panel").gameObject);
		dlg.DidOpen = () =>
		{
			this.Buttons["Button_Ok"].SetEnable(true);
		};
		
		// OK stays disabled until the open animation ends; Update then enables it only while a
		// valid slot is selected.
		this.Buttons["Button_Ok"].SetEnable(false);
		dlg.Open();
	}

	private void SetDelegate(ZMRUIAbilitySelectBtn com)
	{
		com.DidPush += ((int idx, string name) => { this.m_Idx.SetIndex(idx, name); });
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		this.Buttons["Button_Ok"].SetEnable(!m_Idx.isInvalid);
	}
	
	private void onOk()
	{
		if(m_Idx.isInvalid)
		{
			return;
		}
		
		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open("SYSTEMPOP_DEDMAN_MIX_11", true, true );
		dialog.Format(m_Idx.AbilityName, this.Labels["lbl_NAName"].text);
		dialog.DidYes += () =>
		{
			// The chosen slot's template ID is replaced by the new ability before DidOk reports
			// the list.
			m_Idx.SetAbilityList(m_Idx.AbilityIdx, m_NewAbilityID);
			if(this.DidOk != null)
			{
				this.DidOk(m_IsNewAbility, m_Idx);

			}
			
            // Every button in the window is disabled after confirming, so the choice cannot be
            // made twice.
            UIButton[] UIbuttonAry = transform.GetComponentsInChildren<UIButton>();
            foreach (UIButton b in UIbuttonAry)
            {
                b.SetEnable(false);
            }
            dialog.Dispose();
		};
		
		dialog.DidNo += () =>
		{
			dialog.Dispose();
		};
	}
	
	private void onCancel()
	{
		if(this.DidClose != null)
		{
			DidClose(m_IsNewAbility);
		}
		this.Dispose();
	}
	
	public event System.Action<bool, ZMRAbilityIdx> DidOk;
	public event System.Action<bool>  DidClose;
	
	private string btnHeadName { get { return "Button_Select"; } }
	
	public ZMRAbilityIdx Idx { get { return this.m_Idx; } }
	private ZMRAbilityIdx m_Idx = new ZMRAbilityIdx();
	
	private int m_NewAbilityID = 0;
	
	private bool m_IsNewAbility = false;
	
	private bool m_isWindow = false;
	
	private AbilityInfo m_newAbility;
	private AbilityInfo[] m_cardAbility = new AbilityInfo[3];
}

public class ZMRAbilityIdx
{
	public const int INVALID_IDX = -1;
	
	public bool isInvalid
	{
		get { return this.m_AbilityIndex == INVALID_IDX; }
		private set {}
	}
	
	public int AbilityIdx
	{
		get { return this.m_AbilityIndex; }
		private set { this.m_AbilityIndex = value; }
	}
	
	public string AbilityName
	{
		get { return this.m_AbilityName; } 
		private set { this.m_AbilityName = value; }
	}
	
	public int[] NewAbilityList
	{
		get { return this.m_NewAbilityList; }
		private set { this.m_NewAbilityList = value; }
	}
	
	public void SetAbilityList(int idx, int tempID)
	{
		// idx must be 0 to 2, the length of the three-slot list.
		this.m_NewAbilityList[idx]= tempID;
	}

	public void SetIndex(int idx, string name)
	{
		// Indexes of 3 or more clear the selection but keep the previous name.
		if(idx >= 3)
		{
			this.m_AbilityIndex = INVALID_IDX;
			return;
		}
		
		this.m_AbilityIndex = idx;
		this.m_AbilityName = name;
	}
	
	private string m_AbilityName = string.Empty;
	private int m_AbilityIndex = INVALID_IDX;
	private int[] m_NewAbilityList = new int[3];
}
