/*
 * Applies _Default on Awake, and if the object stays active, Start hides it.
 */
using UnityEngine;

public class HideOnJudge : MonoBehaviour
{
	[SerializeField]
	private		bool		_Default = true;

	void		Awake()
	{
		enabled = _Default;
		gameObject.SetActive( _Default );
	}

	void		Start()
	{
		gameObject.SetActive( false );
	}

	void		Update()
	{
	}
}
