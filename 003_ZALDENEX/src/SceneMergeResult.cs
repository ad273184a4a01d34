/*
 * Loads the background map for the current merge type, then sets up the UI manager and a merge or
 * re-death result controller for the stored card. It fades in before starting that controller.
 * Update and panel touches are forwarded to the controller, but Update forwards only after the
 * fade-in has ended.
 */
using UnityEngine;

public class SceneMergeResult : SceneBase
{
	[SerializeField] ZMRUIMng m_UIMng = null;
	[SerializeField] GameObject m_Map3DBase = null;
	
	// Use this for initialization
	void Start()
	{
		this.m_Mode = GameMng.Inst.ZombieMergeInfo.Type;
		
		// The type becomes a three-digit suffix; for example, type 2 loads "Merge002".
		string sceneName = "Merge" + ((int)m_Mode).ToString("000");
		ZALDENEXApp.SharedInstance.MapAssets.LoadMapPrefab(sceneName, (GameObject mapObj) =>
		{
			if (mapObj != null)
			{
				//背景オブジェクトの挿入
				GameObject mapState = GameObject.Instantiate(mapObj) as GameObject;
				ParentChild.MakeParentChild(m_Map3DBase, mapState);
				SetShader(mapState);
				
				//ゾンビ情報取得
				MergeCardInfo card = GameMng.Inst.ZombieMergeInfo.Card;
				// Without a card the scene stops here: no fade-in runs and m_isLoadMap stays
				// false.
				if(card == null)
				{
					return;
				}
				
				this.m_UIMng.Init(this.m_Mode, card);
				
				//モードに合わせたコントローラインスタンス生成
				if(this.m_Mode == ZombieMergeDefine.EType.eMerge)
				{
					this.m_ResultController = new MergeResultController(this.m_UIMng, card);
				}
				else
				{
					this.m_ResultController = new ReDeathResultController(this.m_UIMng, card);
				}
				
				// Collects generations 0 and 1 after the map and UI are built.
				System.GC.Collect(1);
				
				//フェードインして開始
				GraphicsMng.Inst.Fade.In(0.3f);
				GraphicsMng.Inst.Fade.DidEnd += () =>
				{
					// IsReDeath is passed to both controllers, but only the re-death controller
					// reads it.
					this.m_ResultController.Play(GameMng.Inst.ZombieMergeInfo.IsReDeath);
					this.m_isLoadMap = true;
				};
			}
			else
			{
				ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.Fatal);
			}
		});
	}
	
	// Update is called once per frame
	void Update()
	{
		if (!this.m_isLoadMap)
		{
			return;
		}
		this.m_ResultController.Update();
	}
	
	private void SetShader(GameObject mapObj)
	{
		Renderer[] targetModel = mapObj.transform.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < targetModel.Length; i++)
		{
			Shader bgModelShader = Shader.Find("Unlit/Texture");
			// Reassigns the shader of the same name from Shader.Find. Reading material gives each
			// renderer its own material instance.
			if (targetModel[i].material.shader.name.Equals(bgModelShader.name))
			{
				targetModel[i].material.shader = bgModelShader;
			}
		}
		for (int i = 0; i < targetModel.Length; i++)
		{
			Shader bgModelShader = Shader.Find("Particles/Alpha Blended");
			if (targetModel[i].material.shader.name.Equals(bgModelShader.name))
			{
				targetModel[i].material.shader = bgModelShader;
			}
		}
	}
	
	public void PanelTouch_OnClick()
	{
		this.m_ResultController.PanelTouch_OnClick();
	}
	
	//フィールド
	
	ZombieMergeDefine.EType m_Mode = ZombieMergeDefine.EType.eMerge;
	IMRController m_ResultController = null;
	
	bool m_isLoadMap = false;
}
