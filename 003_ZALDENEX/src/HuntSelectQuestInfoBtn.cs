using UnityEngine;

/// <summary>
/// Button of the hunt stage select screen that opens the quest panel; it can be pressed only while
/// the player has a hunt quest that is not cleared yet.
/// </summary>
public class HuntSelectQuestInfoBtn : MonoBehaviour
{
	/// <summary>Enables the button for the hunt quest the player holds now.</summary>
	public void Init()
	{
		QuestInfo quest = HuntSelectQuestInfo.GetHuntQuest();
		GetComponent<Collider>().enabled = ( quest != null && quest.QuestState != QuestDefine.EState.eClear );
	}

	/// <summary>NGUI click: the screen opens its quest panel.</summary>
	private void OnClick()
	{
		HuntSelectUIMng mng = FindObjectOfType( typeof( HuntSelectUIMng ) ) as HuntSelectUIMng;
		mng.OpenQuestInfo();
	}
}
