using UnityEngine;

/// <summary>
/// Lets the shoulder buttons of the handheld build switch tabs: L presses the tab button on the
/// left, R the one on the right, while they are shown and the input layer is theirs.
/// </summary>
public class UIPSP2TabSwitch : MonoBehaviour
{
	[SerializeField] private GameObject _LeftTab;
	[SerializeField] private GameObject _RightTab;
	[SerializeField] private int _LayerID;

	void Update()
	{
		if (PSP2KeyInput.CurrentLayerID != _LayerID || MCUIManager.SharedInstance.LockInput)
		{
			return;
		}
		if (PSP2KeyInput.GetKeyButtonTrigger(PSP2KeyInput.ButtonName.LeftShoulder))
		{
			Press(_LeftTab);
		}
		else if (PSP2KeyInput.GetKeyButtonTrigger(PSP2KeyInput.ButtonName.RightShoulder))
		{
			Press(_RightTab);
		}
	}

	private void Press(GameObject tab)
	{
		if (tab != null && tab.activeInHierarchy)
		{
			UICamera.Press(tab);
		}
	}
}
