/*
 * Sets the footer's quest indicator. A campaign quest takes priority over a normal quest, each
 * picking its sprite name through Localization, and with neither the sprite stays disabled. The
 * sprite is resized to its pixel size in every case.
 */
using UnityEngine;

public class UIFooterQuestIcon : MCView
{
    public void Init(bool isCampaignQuest, bool isQuest)
    {
        this.InitInternalSprite();
        this.Sprites["icon_mission"].enabled = false;

        if ( isCampaignQuest )
        {
            this.Sprites["icon_mission"].enabled = true;
            this.Sprites["icon_mission"].spriteName = Localization.Localize("TEX_HOME_001");
        }
        else if ( isQuest )
        {
            this.Sprites["icon_mission"].enabled = true;
            this.Sprites["icon_mission"].spriteName = Localization.Localize("TEX_HOME_000");
        }

        this.Sprites["icon_mission"].MakePixelPerfect();
    }

    public void Dispose()
    {

    }
}
