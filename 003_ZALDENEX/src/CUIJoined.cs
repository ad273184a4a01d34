/*
 * Shows the team-formed prefab with the team name in its first UILabel and plays a DirectionRoot.
 * On completion it invokes the callback and destroys itself. Update switches this component off
 * once the root reports it is animating.
 */
using UnityEngine;
using System;

public class CUIJoined : MonoBehaviour, IDisposable
{
    Action DidEnd;
	DirectionRoot m_Root;

    /// <summary>
    /// True only while this component still exists (Unity's overloaded null check) and is enabled;
    /// Update clears enabled as soon as the root animates.
    /// </summary>
    public bool isAnim{ get { return this != null && enabled;} }
	/// <summary>
	/// チーム結成演出
	/// </summary>
	public static CUIJoined Open(Action didEnd)
	{
		GameObject go = Instantiate(MCSceneAssets.Load(PrefabRoot.CampaignDir + "UI_TeamMake")) as GameObject;
		CUIJoined prefab = go.AddComponent<CUIJoined>();
		prefab.Init(didEnd);
		return prefab;
	}

    public void Dispose()
    {
		// Unity's == reports destroyed objects as null, so a second call after destruction returns
		// here instead of destroying again.
		if(this == null || gameObject == null)
            return;
 
        DidEnd = null;
        Destroy(gameObject);
    }
	
    // ----------------------------------------------------
	void Init(Action didEnd)
    {
		DidEnd = didEnd;

		// 名前表示
		UILabel leaderName = GetComponentInChildren<UILabel>();
		leaderName.text = Localization.Localize("CAMPAIGN_TEAM_NAME_TITLE", GameMng.Inst.PlayerInfo.Campaign.GetTeamName());
        
		//　演出付与
		m_Root = gameObject.AddComponent<DirectionRoot>();
		m_Root.Init();
		m_Root.Play(()=> {
			onClick();
		});
    }

    void Update()
    {
        if (!m_Root.isAnim)
            return;

        enabled = false;
    }

    // ----------------------------------------------------
    void onClick()
    {
        if (DidEnd != null)
            DidEnd();

        Dispose();
	}
}
