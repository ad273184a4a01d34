/*
 * Wraps item server calls: fetching the item list, using an item by index, and consuming gems on a
 * card. The medicine and ammunition helpers look up their item index in the player's current item
 * data and reuse the generic use request. Gem consumption chooses one of two private requests
 * based on the cocktail status.
 */
using UnityEngine;


using ZALDENEX.Net;



public class ZALDENEXNetAPIItem
{
    public ZALDENEXNetAPIItem()
    {
    }


    public void RequestItemGetList( System.Action<bool> didLoad )
    {
        ReqApiItemGetList req   = NetCommand.REQ_API_ITEM_GET_LIST.ToRequest() as ReqApiItemGetList;

        req.ConnectToServer( (res) =>
                             {
                                 didLoad( !res.IsError );
                             } );
    }


    public void RequestItemUse(int itemIndex, System.Action<bool> didLoad)
    {
        ReqApiItemUse req       = NetCommand.REQ_API_ITEM_USE.ToRequest() as ReqApiItemUse;
        req.item_index          = itemIndex;

        req.ConnectToServer((res) =>
        {
            didLoad(!res.IsError);
        });
    }

    /// <summary>
    /// The index is read from PlayerInfo at the moment of the call, so it reflects whatever
    /// medicine entry is current then.
    /// </summary>
    public void RequestMedicineUse(System.Action<bool> didLoad)
    {
        this.RequestItemUse(GameMng.Inst.PlayerInfo.Value.Item.Medicine.ItemIndex, didLoad);
    }

    public void RequestAmmunitionUse(System.Action<bool> didLoad)
    {
        this.RequestItemUse(GameMng.Inst.PlayerInfo.Value.Item.Ammunition.ItemIndex, didLoad);
    }

    /// <summary>
    /// Only eAbility routes to the ability request, in which case useNum is ignored. Every other
    /// status routes to the parameter request, in which case abilityIdx is ignored.
    /// </summary>
    public void RequestItemConsumeGem(CocktailDefine.EStatus status, int itemIdx, int useNum, int cardID, int abilityIdx, System.Action<bool> didLoad)
    {
        bool isAtoS = false;
        if( status == CocktailDefine.EStatus.eAbility )
        {
            isAtoS = true;
        }

        if( isAtoS )
        {
            this.RequestItemConsumeGemAbility( itemIdx, cardID, abilityIdx, didLoad );
        }
        else
        {
            this.RequestItemConsumeGemParam( itemIdx, useNum, cardID, didLoad );
        }
    }

    private void RequestItemConsumeGemParam( int itemIdx, int useNum, int cardID, System.Action<bool> didLoad )
    {
        ReqApiItemConsumeGemParam req           = NetCommand.REQ_API_ITEM_CONSUME_GEM_PARAM.ToRequest() as ReqApiItemConsumeGemParam;
        req.target_item_index                   = itemIdx;
        req.target_item_count                   = useNum;
        // cardID is sent as the card index field, so callers must pass the card's index value
        // here.
        req.target_card_index                   = cardID;

        req.ConnectToServer( (res) =>
                             {
                                 didLoad( !res.IsError );
                             } );
    }

    private void RequestItemConsumeGemAbility( int itemIdx, int cardID, int abilityIdx, System.Action<bool> didLoad )
    {
        ReqApiItemConsumeGemAbility req         = NetCommand.REQ_API_ITEM_CONSUME_GEM_ABILITY.ToRequest() as ReqApiItemConsumeGemAbility;
        req.target_item_index                   = itemIdx;
        req.target_card_index                   = cardID;
        // abilityIdx selects which ability slot of the target card the gem is applied to.
        req.target_ability_index                = abilityIdx;

        req.ConnectToServer( (res) =>
                             {
                                 didLoad( !res.IsError );
                             } );
    }
}
