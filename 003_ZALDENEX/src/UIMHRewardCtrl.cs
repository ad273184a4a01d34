/*
 * Shows the hunt's reward box display. Open instantiates the prefab, initialises the model, and
 * activates either the left or right view. addBox records a box in the model and then has the
 * active view animate and refresh from it.
 */
using UnityEngine;


public class UIMHRewardCtrl : MonoBehaviour
{
	[SerializeField]
	private UIMHRewardView _ViewL;
	[SerializeField]
	private UIMHRewardView _ViewR;

	/// <summary>
	/// The active layout chosen by SwitchView; the other layout stays inactive.
	/// </summary>
	private UIMHRewardView _View;
	private UIMHRewardModel _Model = new UIMHRewardModel();
	
	public static UIMHRewardCtrl Open(bool isRight, UnityEngine.Camera camera2D)
	{
		GameObject obj = Instantiate(MCSceneAssets.Load("MultiHunt/UIMH_Reward")) as GameObject;
		UIMHRewardCtrl parent = obj.GetComponent<UIMHRewardCtrl>();
		parent.Init(isRight, camera2D);
		return parent;
	}

	private void Init(bool isRight, UnityEngine.Camera camera2D)
	{
		
		_Model.Init();
		_View = this.SwitchView(isRight);
		_View.Init(_Model, camera2D);
	}


	public void Dispose()
	{
		Destroy(this.gameObject);
	}

	UIMHRewardView SwitchView(bool isRight)
	{
		_ViewL.gameObject.SetActive(!isRight);
		_ViewR.gameObject.SetActive(isRight);

		UIMHRewardView view = isRight ? _ViewR : _ViewL;
		return view;
	}

	public void addBox(UIMHRewardModel.boxGrade boxGrade )
	{
		// The model is updated first so dispUpdate draws from data that already includes the new
		// box.
		_Model.addBox(boxGrade);
		_View.getBoxDirection(boxGrade);
		_View.dispUpdate(_Model);
	}
	
	private void OnDestroy()
	{
	}
}
