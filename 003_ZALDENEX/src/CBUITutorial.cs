/*
 * Shows the battle tutorial overlay. Create does nothing after the tutorial has ended or while an
 * instance exists. Otherwise it instantiates the prefab, places it at BattleEffect_UI and runs
 * Init on the component under Anchor/Panel. Init hands the 2D effect camera to the parent UIAnchor
 * and shows the fast-forward icon and blinking text. Dispose destroys the instance it finds,
 * unless the tutorial has ended.
 */
using UnityEngine;

public class CBUITutorial : MonoBehaviour 
{
	public GameObject AnchorCircleJP;
	public GameObject AnchorCircleEN;
	public GameObject CircleGo;

	private bool m_Init;

	private GameObject		m_Icon_Triangle_Fast;
	private GameObject		m_Fast;

	public static void Create()
	{
		//チュートリアル終了後.
		if( TutorialMng.Inst.IsEnd == true )
		{
			return;
		}

		//多重生成防止.
		if( FindObjectOfType( typeof(CBUITutorial) ) != null )
		{
			return;
		}

		GameObject obj = Instantiate (MCSceneAssets.Load ("CardBattle/UI_Tutorial_Battle"))as GameObject;

		GameObject target = GameObject.Find("BattleEffect_UI");

		//座標指定.
		obj.transform.localPosition = target.transform.localPosition;

		
		GameObject wk = obj.transform.FindChild("Anchor/Panel").gameObject;
		var CBUI_Tutorial = wk.GetComponent<CBUITutorial>();
		CBUI_Tutorial.Init();
	}

	public static void Dispose()
	{
		//チュートリアル終了後.
		if( TutorialMng.Inst.IsEnd == true )
		{
			return;
		}
		
		CBUITutorial tutorial = FindObjectOfType( typeof(CBUITutorial) ) as CBUITutorial;
		if( tutorial != null )
		{
			Destroy( tutorial.gameObject );
		}
	}

	public void Init()
	{
		// Guards against a second call adding another BlinkAnim.
		if( m_Init == true )
		{
			return;
		}

		m_Init = true;

		GameObject uiRoot = GameObject.Find ("BattleEffect_UI/Root_Effect2D/Camera_2D");
		Camera camera = uiRoot.GetComponent<Camera>();
		
		//親に設置しているUIAnchorにカメラがないので個別設定.
		GameObject wrapper = transform.parent.gameObject;
		UIAnchor uiAnchor = wrapper.GetComponent<UIAnchor>();
		uiAnchor.uiCamera = camera;
		


		m_Icon_Triangle_Fast	= transform.FindChild("Icon_Triangle_Hayaokuri").gameObject;

		m_Fast					= transform.FindChild("Text_Fast").gameObject;
		// The text blinks through an added BlinkAnim component.
		m_Fast.AddComponent<BlinkAnim>();

		m_Icon_Triangle_Fast.SetActive(true);
		m_Fast.SetActive(true);
	}
	
}
