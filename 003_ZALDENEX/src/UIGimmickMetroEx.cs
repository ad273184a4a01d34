using UnityEngine;

/// <summary>
/// Gimmick of the metro stage: a card that gives a grenade plays the grenade effect for a while,
/// and the grenade button is turned on (or off, after damage).
/// </summary>
public class UIGimmickMetroEx : MonoBehaviour
{
	private const float EFFECT_TIME = 1.5f;

	/// <summary>The grenade button of the metro gimmick.</summary>
	public class GrenadeButton
	{
		private GameObject m_Obj;

		public bool IsOn { get; private set; }

		/// <summary>Damage also marks the button as hit.</summary>
		public bool IsDamage { get; private set; }

		public GrenadeButton( GameObject obj )
		{
			m_Obj = obj;
		}

		public void SetGrenadeButton( bool isOn, bool isDamage )
		{
			IsOn		= isOn;
			IsDamage	= isDamage;
			if( m_Obj != null )
			{
				m_Obj.SetActive( isOn );
			}
		}
	}

	private UIMng m_UIMng;
	private float m_EffectRest;

	public GrenadeButton Button { get; private set; }

	public bool IsPlayEffect
	{
		get { return m_EffectRest > 0f; }
	}

	public static UIGimmickMetroEx Create( UIMng uimng )
	{
		UIGimmickMetroEx ui = PrefabView.Open<UIGimmickMetroEx>( "Hunt/Gimmick/MetroEx/UI_MetroEx" );
		ui.m_UIMng = uimng;
		Transform button = ui.transform.Find( "Button_Grenade" );
		ui.Button = new GrenadeButton( ( button != null ) ? button.gameObject : null );
		return ui;
	}

	public void SetDisplay( bool isDisp )
	{
		gameObject.SetActive( isDisp );
	}

	public void InVisible()
	{
		SetDisplay( false );
	}

	/// <summary>Plays the effect of the card that gave the grenade.</summary>
	public void Play( HuntCardInfo card )
	{
		SetDisplay( true );
		m_EffectRest = EFFECT_TIME;
	}

	private void Update()
	{
		if( m_EffectRest > 0f )
		{
			m_EffectRest -= AppMng.DeltaTime;
		}
	}
}
