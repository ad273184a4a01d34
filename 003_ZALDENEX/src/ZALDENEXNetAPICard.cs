/*
 * Wraps card server requests. Each builds a typed request from its NetCommand, turns index arrays
 * into comma-separated text with ZALDENEXNetAPI.IdxAryToString, and reports success to didLoad as
 * !res.IsError. Fusion has three overloads that all end in the array form, and its callback also
 * gets an EErrType mapped from the result code. Sell and ability reset reject a null or empty
 * index array by reporting false without contacting the server.
 */
using System;
using ZALDENEX.Net;

public class ZALDENEXNetAPICard
{
    public ZALDENEXNetAPICard()
    {
    }

    public void RequestCardGetList(Action<bool> didLoad)
    {
        ReqApiCardGetList req = NetCommand.REQ_API_CARD_GET_LIST.ToRequest() as ReqApiCardGetList;
        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    public void RequestCardFusion(int uniqueCardID, int[] sacCardIDAry, int delAbilityID, Action<bool, EErrType> didLoad)
    {
        // The single ability id becomes a one-element array, so it is sent as a one-item CSV; for
        // example, 42 is sent as "42".
        int[] noDelAry = new int[] { delAbilityID };
        this.RequestCardFusion(uniqueCardID, sacCardIDAry, noDelAry, didLoad);
    }

    public void RequestCardFusion(int uniqueCardID, int[] sacCardIDAry, Action<bool, EErrType> didLoad)
    {
        // An empty array becomes an empty CSV string, so ability_index_csv is sent empty.
        int[] delAbilityAry = new int[0];
        this.RequestCardFusion(uniqueCardID, sacCardIDAry, delAbilityAry, didLoad);
    }

    /// <summary>
    /// カード合成
    /// </summary>
    /// <param name="uniqueCardID">使用カードUniqueID</param>
    /// <param name="sacrificeIdAry">除外カードUniqueID配列</param>
    /// <param name="delAbilityIdx">忘却アビリティ</param>
    /// <param name="didLoad">コールバック通知</param>
    public void RequestCardFusion(int uniqueCardID, int[] sacrificeIdAry, int[] delAbilityIdx, Action<bool, EErrType> didLoad)
    {
        ReqApiCardFusion req = NetCommand.REQ_API_CARD_FUSION.ToRequest() as ReqApiCardFusion;

        req.base_card_index = uniqueCardID;
        // A null or empty sacrifice array turns into an empty CSV here instead of causing a
        // failure.
        req.sacrifice_card_index_csv = ZALDENEXNetAPI.IdxAryToString(sacrificeIdAry);
        req.ability_index_csv = ZALDENEXNetAPI.IdxAryToString(delAbilityIdx);

        req.ConnectToServer((res) =>
        {
            // The error type is derived for every response, successful or not, so callers should
            // read it together with the success flag.
            EErrType errType = this.GetErrorType((int)res.ResultCode);
            didLoad.Invoke(!res.IsError, errType);
        });
    }

    /// <summary>
    /// カード輪廻転生の確認
    /// </summary>
    /// <param name="uniqueCardID">使用カードUniqueID</param>
    /// <param name="sacrificeIdAry">除外カードUniqueID配列</param>
    /// <param name="didLoad">コールバック通知</param>
    public void RequestCardReincarnatPrepare(int uniqueCardID, int[] sacrificeIdAry, Action<bool> didLoad)
    {
        ReqApiCardReincarnatPrepare req = NetCommand.REQ_API_CARD_REINCARNAT_PREPARE.ToRequest() as ReqApiCardReincarnatPrepare;

        req.base_card_index = uniqueCardID;
        // Follows the same CSV rule as fusion, so an empty sacrifice array is sent as an empty
        // string.
        req.sacrifice_card_index_csv = ZALDENEXNetAPI.IdxAryToString(sacrificeIdAry);

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    /// <summary>
    /// カード輪廻転生の実行
    /// </summary>
    /// <param name="uniqueCardID">使用カードUniqueID</param>
    /// <param name="didLoad">コールバック通知</param>
    public void RequestCardReincarnat(int uniqueCardID, Action<bool> didLoad)
    {
        ReqApiCardReincarnat req = NetCommand.REQ_API_CARD_REINCARNAT.ToRequest() as ReqApiCardReincarnat;

        req.base_card_index = uniqueCardID;

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    public void RequestCardSell(int[] idxAry, Action<bool> didLoad)
    {
        // A null or empty list reports false at once, and no request is sent.
        if (idxAry == null)
        {
            didLoad.Invoke(false);
            return;
        }
        else if (idxAry.Length == 0)
        {
            didLoad.Invoke(false);
            return;
        }

        ReqApiCardSell req = NetCommand.REQ_API_CARD_SELL.ToRequest() as ReqApiCardSell;

        req.target_index_csv = ZALDENEXNetAPI.IdxAryToString(idxAry);

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    public void RequestCardAbilityReset(int uniqueCardID, int[] idxAry, int useType, int item_index, Action<bool> didLoad)
    {
        ReqApiCardAbilityReset req = NetCommand.REQ_API_CARD_ABILITY_RESET.ToRequest() as ReqApiCardAbilityReset;

        req.base_card_index = uniqueCardID;
        // The request object is already built when this check fails, but it is never sent. A null
        // or empty array reports false.
        if (idxAry == null)
        {
            didLoad.Invoke(false);
            return;
        }
        else if (idxAry.Length == 0)
        {
            didLoad.Invoke(false);
            return;
        }
        req.reset_ability_index_csv = ZALDENEXNetAPI.IdxAryToString(idxAry);
        // use_type and item_index are passed through unchecked.
        req.use_type = useType;
        req.item_index = item_index;
        
        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }



    // カードを装備する
    public void RequestCardEquip(int uniqueCardID, int equipIndex, Action<bool> didLoad)
    {
        ReqApiCardEquip req = NetCommand.REQ_API_CARD_EQUIP.ToRequest() as ReqApiCardEquip;

        req.card_index = uniqueCardID;
        req.equip_index = equipIndex;

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    // カードを手放す
    public void RequestCardScrap(int uniqueCardID, Action<bool> didLoad)
    {
        ReqApiCardScrap req = NetCommand.REQ_API_CARD_SCRAP.ToRequest() as ReqApiCardScrap;

        req.card_index = uniqueCardID;

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    /// <summary>
    /// Gives coarse error categories for fusion. Any result code that GetErrorType does not map
    /// becomes eNone.
    /// </summary>
    public enum EErrType
    {
        eNone,
        eAppUpdate,
        eMemCache,  // SESSION_CHECKエラー
    }

    private EErrType GetErrorType(int resultCode)
    {
        // ERR_VER_OTHER maps to eAppUpdate and ERROR_MEM_GET_SESSION maps to eMemCache. Any other
        // code, including success, gives eNone.
        switch ((ServerResultCode)resultCode)
        {
        case ServerResultCode.ERR_VER_OTHER:
            return EErrType.eAppUpdate;
        case ServerResultCode.ERROR_MEM_GET_SESSION:
            return EErrType.eMemCache;
        }
        return EErrType.eNone;
    }
}
