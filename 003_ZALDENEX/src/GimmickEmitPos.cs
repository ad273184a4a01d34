using UnityEngine;

/// <summary>
/// A place of the hunt field where a gimmick (relief goods, ball) can appear. A place in use is
/// marked invalid until its gimmick is gone.
/// </summary>
public class GimmickEmitPos : MonoBehaviour
{
	public bool IsValid { get; private set; }

	private void Awake()
	{
		IsValid = true;
	}

	public void SetValidPos()
	{
		IsValid = true;
	}

	public void SetInValidPos()
	{
		IsValid = false;
	}
}
