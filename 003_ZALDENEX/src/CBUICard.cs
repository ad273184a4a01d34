/*
 * Holds one battle view's left and right field cards and status icons, picked by isLeft. A child
 * camera is found and switched off in Awake, together with this component, and stays off until Set
 * turns it on.
 */
using UnityEngine;

public class CBUICard : MonoBehaviour
{
	private Camera m_Camera = null;

	[SerializeField]
	private CBUIFieldCard m_LeftCard;
	[SerializeField]
	private CBUIFieldCard m_RightCard;

	[SerializeField]
	private CBUIIconRoot m_LeftIcon;
	[SerializeField]
	private CBUIIconRoot m_RightIcon;

	public int Layer { get { return this.gameObject.layer; } }

	public CBUIFieldCard GetCard(bool isLeft)
	{
		return isLeft ? m_LeftCard : m_RightCard;
	}

	public void SetStateIcon(BattleCardInfo card, bool isLeft)
	{
		CBUIIconRoot icon = isLeft ? m_LeftIcon : m_RightIcon;
		icon.SetIcon(card);
	}

	public void Set()
	{
		m_Camera.enabled = true;
	}

	// Use this for initialization
	private void Awake()
	{
		// GetComponentInChildren also searches this object itself; if no camera is found, the next
		// line fails on a null reference.
		m_Camera = transform.GetComponentInChildren<Camera>();

		m_Camera.enabled = false;
		this.enabled = false;
	}

	
	// Use this for initialization
	private void Start ()
	{
		
	}
	
	// Update is called once per frame
	private void Update ()
	{
		
	}
}
