using UnityEngine;

/// <summary>
/// The arrow that, during the tutorial, points at the info bar's back button to lead the player
/// back to the home screen.
/// </summary>
public class UITutorialReturnIcon : MonoBehaviour
{
	private const string PREFAB_PATH = "Tutorial/Icon_Triangle_Return";
	private const string BACK_BUTTON_PATH = "Right_Anchor_Battery/Button_Back";

	/// <summary>
	/// Puts the arrow on the info bar's back button (on the scene root when there is no info bar).
	/// </summary>
	public static UITutorialReturnIcon Create()
	{
		GameObject obj = Instantiate(MCSceneAssets.Load(PREFAB_PATH)) as GameObject;
		if (UIInfobar.SharedInstance != null)
		{
			ParentChild.MakeParentChild(UIInfobar.SharedInstance.transform.FindChild(BACK_BUTTON_PATH).gameObject, obj);
		}
		UITutorialReturnIcon icon = obj.GetComponent<UITutorialReturnIcon>();
		if (icon == null)
		{
			icon = obj.AddComponent<UITutorialReturnIcon>();
		}
		return icon;
	}
}
