using UnityEngine;

/// <summary>
/// Scales its object by NGUIUtilAspectCheck.GetScale, so that it fits a screen narrower than the
/// layout.
/// </summary>
public class NGUIUtilAspectScale : MonoBehaviour
{
	public void Init()
	{
		transform.localScale = transform.localScale * NGUIUtilAspectCheck.GetScale();
	}
}
