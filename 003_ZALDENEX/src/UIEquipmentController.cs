/*
 * Opens the card equipment screen from a prefab, shows the card's status next to an equipment
 * window, and refreshes both after an equip change. On a first visit the window's first list
 * callback calls OnInitEnd, which fades in and plays a tutorial event. When that event ends, the
 * tutorial flag is saved and the equip button is enabled. On later visits Init fades in straight
 * away.
 */
using System;

using ZALDENEX.Net;

using UnityEngine;

using ZALDENEX;

public class UIEquipmentController : MonoBehaviour
{
	private const int TutorialEventId = 41217;
	[SerializeField]
	private MUIStatus    _UIStatus;
	[SerializeField]
	private UIEquipmentWindow _EquipWnd;
	[SerializeField]
	private PSP2CursorBase[] _AbirityCursorList;
			
	private CardInfo    m_BasedCardInfo;
	private Action<UIAtlas>  m_DidLoad;
	
	private AbilityInfoWnd m_AbilityWindow = null;
		
	public static UIEquipmentController Open(CardInfo baseCardInfo, Action<UIAtlas> didLoad)
	{
		// The prefab must carry a UIEquipmentController on its root.
		GameObject obj = (GameObject)GameObject.Instantiate( MCSceneAssets.Load( "Equip/UIEquipment" ) );
		var controller = obj.GetComponent<UIEquipmentController>();
		
		controller.Init(baseCardInfo, didLoad);
		
		return controller;
	}

	void Start()
	{
	}
	
	void Update()
	{
	}
	
	private void Init(CardInfo baseCardInfo, Action<UIAtlas> didLoad)
	{
		m_BasedCardInfo = baseCardInfo;
		m_DidLoad = didLoad;

		_UIStatus.Init();
		// The first call uses false and forwards the loaded atlas through OnLoadAtlas. Refreshes
		// use true and pass no callback.
		_UIStatus.SetDataE(new MergeCardInfo(m_BasedCardInfo), false, this.OnLoadAtlas);
		
		_EquipWnd.Init( m_BasedCardInfo, UpdateEquipeedInfo, OnInitEnd, _AbirityCursorList );

		var isTutorialEnd = ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ETutorial.eCardEquip);

		if(isTutorialEnd == true)
		{
			GraphicsMng.Inst.Fade.In(0.3f);
		}

	}
	
	private void UpdateEquipeedInfo()
	{
		// The status is rebuilt from the same card object after each equip change.
		_UIStatus.SetDataE(new MergeCardInfo(m_BasedCardInfo), true, null);
		
		_EquipWnd.UpdateEquipInfo();
	}

	private void OnInitEnd()
	{
		GraphicsMng.Inst.Fade.In(0.3f);
		
		// Saving the flag and writing the tutorial data means the next visit takes the immediate
		// fade in Init.
		FirstTutorial(delegate() {
			ZALDENEXApp.SharedInstance.LocalData.Tutorial.SetFlag(ETutorial.eCardEquip);
			ZALDENEXApp.SharedInstance.LocalData.WriteToTutorialData();
			
			_EquipWnd.SetEquipButton(true);
		});
	}

	private void FirstTutorial( Action didEnd )
	{
		EventAccessor.Open( TutorialEventId, didEnd );
	}

	private void OnLoadAtlas(UIAtlas loadedAtlas)
	{
		// The atlas is forwarded only when an owner callback exists and the atlas is non-null
		// under Unity's object truth test.
		if (m_DidLoad != null && loadedAtlas)
		{
			m_DidLoad(loadedAtlas);
		}
	}

	/*
		アビリティ
	*/
	private void DispAbility1()
	{
		// The back button layer is lowered to 20 while the ability window is open and restored to
		// 30 when it closes. The info bar uses layer 30 as well. DispAbility2 and DispAbility3 do
		// the same for abilities 1 and 2.
		SetBackButtonLayer( 20 );
		
		m_AbilityWindow = AbilityInfoWnd.Open(m_BasedCardInfo.CardAbility.GetAbility(0));
		m_AbilityWindow.DidClose += delegate(){
			SetBackButtonLayer( 30 );
		};
	}

	private void DispAbility2()
	{
		SetBackButtonLayer( 20 );
		
		m_AbilityWindow = AbilityInfoWnd.Open(m_BasedCardInfo.CardAbility.GetAbility(1));
		m_AbilityWindow.DidClose += delegate(){
			SetBackButtonLayer( 30 );
		};
	}

	private void DispAbility3()
	{
		SetBackButtonLayer( 20 );
		
		m_AbilityWindow = AbilityInfoWnd.Open(m_BasedCardInfo.CardAbility.GetAbility(2));
		m_AbilityWindow.DidClose += delegate(){
			SetBackButtonLayer( 30 );
		};
	}
	
	void SetBackButtonLayer( int layerID )
	{
	}
}
