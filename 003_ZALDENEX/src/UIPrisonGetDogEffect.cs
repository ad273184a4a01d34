using UnityEngine;

/// <summary>
/// Dog gimmick of the prison stage: the effect when a dog is won (which dog, how many uses), the
/// dog button, and the count of dogs left to send.
/// </summary>
public class UIPrisonGetDogEffect : MonoBehaviour
{
	/// <summary>Dogs left to send.</summary>
	public class DogCounter
	{
		private UILabel m_Label;

		public int Count { get; private set; }

		public DogCounter( UILabel label )
		{
			m_Label = label;
		}

		public void Set( int count )
		{
			Count = Mathf.Max( 0, count );
			Show();
		}

		/// <summary>One dog was sent.</summary>
		public void UpdateCount()
		{
			Set( Count - 1 );
		}

		public bool IsEnd()
		{
			return Count <= 0;
		}

		private void Show()
		{
			if( m_Label != null )
			{
				m_Label.text = Count.ToString();
			}
		}
	}

	/// <summary>The button that sends a dog.</summary>
	public class DogButton
	{
		private GameObject m_Obj;

		public bool IsOn { get; private set; }

		public DogButton( GameObject obj )
		{
			m_Obj = obj;
		}

		public void SetDogButton( bool isOn )
		{
			IsOn = isOn;
			if( m_Obj != null )
			{
				m_Obj.SetActive( isOn );
			}
		}
	}

	private UIMng m_UIMng;
	private UIGimmickPrison m_Prison;

	public DogCounter Counter { get; private set; }
	public DogButton Button { get; private set; }

	/// <summary>The dog won last (index of HuntAssetDefine.PRISON_OBJ_NAME).</summary>
	public int EffectID { get; private set; }

	public void Init( UIMng uiMng, UIGimmickPrison prison )
	{
		m_UIMng		= uiMng;
		m_Prison	= prison;
		Transform count = transform.Find( "Label_Count" );
		Transform button = transform.Find( "Button_Dog" );
		Counter	= new DogCounter( ( count != null ) ? count.GetComponent<UILabel>() : null );
		Button	= new DogButton( ( button != null ) ? button.gameObject : null );
	}

	/// <summary>A dog was won: shows it with the number of times it can be sent.</summary>
	public void PlayEffect( int effectID, int counter )
	{
		EffectID = effectID;
		Counter.Set( counter );
		Button.SetDogButton( true );
	}
}
