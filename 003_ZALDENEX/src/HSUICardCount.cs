/*
 * Fills two child labels with the player's card count and card capacity, each zero-padded to three
 * digits (7 becomes "007"). Init must run before anything else touches the label fields, because
 * they stay null until it runs.
 */
using UnityEngine;

public class HSUICardCount : MonoBehaviour
{
	private UILabel m_UILabelCardGet;

	private UILabel m_UILabelCardAll;
    public void Init()
    {
        m_UILabelCardGet = transform.FindChild("Label_CardGet").gameObject.GetComponent<UILabel>();
        m_UILabelCardAll = transform.FindChild("Label_CardAll").gameObject.GetComponent<UILabel>();
        bool isTutorial = GameMng.Inst.TutorialMng.IsExec();
        int cardCount = isTutorial ? GameMng.Inst.PlayerInfo.Card.GetCardNum_Tutorial() : GameMng.Inst.PlayerInfo.Card.Num;

        int maxCard = GameMng.Inst.PlayerInfo.Card.MaxCard;

        // The red warning checks the real card count, not the tutorial count that is displayed.
        // For example, with MaxCard 100, a Num of 90 or more turns the shown number red.
        if (GameMng.Inst.PlayerInfo.Card.Num >= GameMng.Inst.PlayerInfo.Card.MaxCard - 10)
        {
            m_UILabelCardGet.text = ColorLabel.GetColorText(ColorLabel.EColor.eRed, cardCount.ToString("000"));
        }
        else
        {
            m_UILabelCardGet.text = cardCount.ToString("000");
        }
        m_UILabelCardAll.text = maxCard.ToString("000");
    }
}
