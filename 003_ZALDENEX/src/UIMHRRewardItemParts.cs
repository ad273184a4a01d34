using UnityEngine;

/// <summary>
/// One reward card of the multi hunt result: it shows its back (the frame of its pattern) until it
/// is opened, then the reward's name and quantity. A None card is an empty slot.
/// </summary>
public class UIMHRRewardItemParts : MonoBehaviour
{
	/// <summary>
	/// Look of the card: an empty slot, a drop reward by its rarity (as the reward box grades), or a
	/// reward of the other groups.
	/// </summary>
	public enum ERewardItemPtn
	{
		None = 0,
		Low = 1,
		Middle = 2,
		High = 3,
		Item = 4,
	}

	private const string PREFAB_PATH = "MultiHunt/Result/UIMHR_RewardItem";

	[SerializeField]
	private GameObject m_Back = null;
	[SerializeField]
	private GameObject m_Front = null;
	/// <summary>Back frames by pattern (index = ERewardItemPtn).</summary>
	[SerializeField]
	private GameObject[] m_BackFrame = null;
	/// <summary>Two frame colours of the drop row, alternating by position.</summary>
	[SerializeField]
	private GameObject[] m_LineFrame = null;
	[SerializeField]
	private UILabel m_LabelName = null;
	[SerializeField]
	private UILabel m_LabelQuantity = null;
	[SerializeField]
	private TweenScale m_TweenOpen = null;

	private ERewardItemPtn m_Ptn;
	private bool m_IsOpen;

	public ERewardItemPtn Ptn { get { return m_Ptn; } }
	public bool IsOpen { get { return m_IsOpen; } }
	public MultiPlayInfo.EMultiPacketRewardType RewardType { get; private set; }

	/// <summary>
	/// Makes a closed card of the reward (present type, template ID, quantity) in its group at the
	/// position of its row.
	/// </summary>
	public static UIMHRRewardItemParts Open(ERewardItemPtn ptn, int type, int templateId, int value, MultiPlayInfo.EMultiPacketRewardType rewardType, int index)
	{
		GameObject obj = Instantiate(MCSceneAssets.Load(PREFAB_PATH)) as GameObject;
		UIMHRRewardItemParts parts = obj.GetComponent<UIMHRRewardItemParts>();
		parts.Init(ptn, type, templateId, value, rewardType, index);
		return parts;
	}

	private void Init(ERewardItemPtn ptn, int type, int templateId, int value, MultiPlayInfo.EMultiPacketRewardType rewardType, int index)
	{
		m_Ptn = ptn;
		RewardType = rewardType;
		m_IsOpen = false;
		for (int i = 0; i < m_BackFrame.Length; i++)
		{
			m_BackFrame[i].SetActive(i == (int)ptn);
		}
		for (int i = 0; i < m_LineFrame.Length; i++)
		{
			m_LineFrame[i].SetActive(i == index % m_LineFrame.Length);
		}
		if (ptn == ERewardItemPtn.None)
		{
			m_LabelName.text = string.Empty;
			m_LabelQuantity.text = string.Empty;
		}
		else
		{
			m_LabelName.text = PresentName.GetName(type, templateId);
			m_LabelQuantity.text = PresentName.GetQuantity(type, value, templateId);
		}
		m_Back.SetActive(true);
		m_Front.SetActive(false);
	}

	/// <summary>
	/// Turns the card over (at once when skipping the animation).
	/// </summary>
	public void ItemOpen(bool isSkipAnimation)
	{
		if (m_IsOpen)
		{
			return;
		}
		m_IsOpen = true;
		m_Back.SetActive(false);
		m_Front.SetActive(true);
		if (!isSkipAnimation && m_TweenOpen != null)
		{
			m_TweenOpen.Reset();
			m_TweenOpen.enabled = true;
			m_TweenOpen.Play(true);
		}
	}
}
