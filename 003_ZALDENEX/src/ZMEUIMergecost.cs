using UnityEngine;

/// <summary>
/// Cost panel of the merge screen: the money a merge (or rebirth) of the picked cards costs
/// (worked out as they are picked), with the select button (confirm the picked sacrifices) and
/// the execute button, each sent to the scene's merge or rebirth handler as the panel shows one
/// or the other.
/// </summary>
public class ZMEUIMergecost : MonoBehaviour
{
	private UILabel m_Cost;
	private UIButton m_SelectBtn;
	private UIButton m_ExecBtn;

	public ZombieMergeDefine.EType Type { get; private set; }

	public void Init()
	{
		Transform cost = transform.Find( "Label_Cost" );
		Transform select = transform.Find( "Button_Select" );
		Transform exec = transform.Find( "Button_Exec" );
		m_Cost		= ( cost != null ) ? cost.GetComponent<UILabel>() : null;
		m_SelectBtn	= ( select != null ) ? select.GetComponent<UIButton>() : null;
		m_ExecBtn	= ( exec != null ) ? exec.GetComponent<UIButton>() : null;
		Type		= ZombieMergeDefine.EType.eNone;
	}

	/// <summary>Shows the panel for a merge or a rebirth; isCost shows the cost of the picked cards.</summary>
	public void SetDisplay( bool isDisp, ZombieMergeDefine.EType type, bool isCost )
	{
		gameObject.SetActive( isDisp );
		Type = type;
		if( m_Cost == null )
		{
			return;
		}
		m_Cost.gameObject.SetActive( isCost );
		if( isCost && type != ZombieMergeDefine.EType.eNone )
		{
			m_Cost.text = GameMng.Inst.ThisScene<SceneZombieMergeEmpower>().GetMergeCardDeck().GetTotalCost().ToString();
		}
	}

	public void SetDisplaySelectBtn( bool isDisp )
	{
		if( m_SelectBtn != null ) { m_SelectBtn.gameObject.SetActive( isDisp ); }
	}

	public void SetDisplayExecBtn( bool isDisp )
	{
		if( m_ExecBtn != null ) { m_ExecBtn.gameObject.SetActive( isDisp ); }
	}

	public void SetEnableSelectBtn( bool isEnable )
	{
		if( m_SelectBtn != null ) { UIButtonExtension.SetEnable( m_SelectBtn, isEnable ); }
	}

	public void SetEnableExecBtn( bool isEnable )
	{
		if( m_ExecBtn != null ) { UIButtonExtension.SetEnable( m_ExecBtn, isEnable ); }
	}

	/// <summary>
	/// The deck's estimate of the merge or rebirth shown follows the picked cards as they change
	/// (what the exec button then carries out), and the cost shown with it.
	/// </summary>
	private void Update()
	{
		if( Type == ZombieMergeDefine.EType.eNone )
		{
			return;
		}
		// Another scene (this one being left) or no base card: nothing to work out.
		SceneZombieMergeEmpower scene = GameMng.Inst.Scene as SceneZombieMergeEmpower;
		MergeCardDeck deck = scene != null ? scene.GetMergeCardDeck() : null;
		if( deck == null || deck.MergeBase == null )
		{
			return;
		}
		if( Type == ZombieMergeDefine.EType.eReDeath )
		{
			deck.ReDeathEstimate();
		}
		else
		{
			deck.MergeEstimate();
		}
		if( m_Cost != null && m_Cost.gameObject.activeSelf )
		{
			m_Cost.text = deck.GetTotalCost().ToString();
		}
		// In the tutorial's pick of several materials the select button is held off (ZMEUIMng) until a card is
		// picked; it then comes on, and the tutorial's arrow moves onto it.
		if( !TutorialMng.Inst.IsEnd && m_SelectBtn != null && m_SelectBtn.gameObject.activeSelf
			&& scene.GetSubMode() == ZombieMergeDefine.ESubMode.eSelectSacrifice_Multi )
		{
			bool picked = scene.GetSelectCount() > 0;
			if( m_SelectBtn.isEnabled != picked )
			{
				SetEnableSelectBtn( picked );
				scene.DispIconMergeOK( picked );
			}
		}
	}

	/// <summary>Select button: the chosen material is confirmed for the merge or the rebirth shown.</summary>
	private void OnSelect()
	{
		SceneZombieMergeEmpower scene = GameMng.Inst.ThisScene<SceneZombieMergeEmpower>();
		if( Type == ZombieMergeDefine.EType.eReDeath )
		{
			scene.BtnReDeathSelectOK_OnClick();
		}
		else
		{
			scene.BtnMergeSelectOK_OnClick();
		}
	}

	/// <summary>Exec button: the merge or the rebirth shown is carried out.</summary>
	private void OnExec()
	{
		SceneZombieMergeEmpower scene = GameMng.Inst.ThisScene<SceneZombieMergeEmpower>();
		if( Type == ZombieMergeDefine.EType.eReDeath )
		{
			scene.BtnReDeathOK_OnClick();
		}
		else
		{
			scene.BtnMergeOK_OnClick();
		}
	}
}
