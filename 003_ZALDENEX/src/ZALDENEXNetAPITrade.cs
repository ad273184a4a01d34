/*
 * Wraps the trade requests sent to the server. Each public method turns a NetCommand into a
 * request through ToRequest, casts it to the matching request type, fills its fields, calls
 * ConnectToServer, and then reports back through a callback. Callbacks with one bool get only
 * !IsError. Callbacks with two bools also get !IsConnectError, so the caller can tell a connection
 * failure from other errors. The send and resend paths unpack AttachmentEncoder lists, then hand
 * them to private overloads that join each array into a CSV string with
 * ZALDENEXNetAPI.IdxAryToString.
 */
using ZALDENEX.Net;
using System;

public class ZALDENEXNetAPITrade
{
    public void RequestTradeGetList(Action<bool> didLoad)
    {
        // If ToRequest returns another type, `as` yields null, and the ConnectToServer call then
        // throws NullReferenceException.
        ZALDENEX.Net.ReqApiTradeGetList request = NetCommand.REQ_API_TRADE_GET_LIST.ToRequest() as ReqApiTradeGetList;
        request.ConnectToServer((res) =>
        {
            // Only success or failure reaches the caller; the response object itself is not passed
            // on.
            didLoad(!res.IsError);
        });
    }

    public void RequestTradeGetInfo(int playerId, long registerDate, Action<bool> didLoad)
    {
        ZALDENEX.Net.ReqApiTradeGetInfo request = NetCommand.REQ_API_TRADE_GET_INFO.ToRequest() as ReqApiTradeGetInfo;
        // Info, read, gain, cancel, refuse and end all send this same pair of player id and
        // register date.
        request.target_player_id = playerId;
        request.register_date = registerDate;

        request.ConnectToServer((res) =>
        {
            didLoad(!res.IsError);
        });
    }

    public void RequestTradeSetRead(int playerId, long registerDate, Action<bool> didLoad)
    {
        ZALDENEX.Net.ReqApiTradeSetRead request = NetCommand.REQ_API_TRADE_SET_READ.ToRequest() as ReqApiTradeSetRead;
        request.target_player_id = playerId;
        request.register_date = registerDate;

        request.ConnectToServer((res) =>
        {
            didLoad(!res.IsError);
        });
    }

    public void RequestTradeSendTrade(int playerId, AttachmentEncoder send, AttachmentEncoder request, Action<bool, bool> didLoad)
    {
        // The offered side sends item type, index and count lists. The requested side sends
        // template ids plus level and personality lists, built with create: true.
        this.RequestTradeSendTrade(
            playerId,
            send.GetItemTypeList(),
            send.GetIdxList(),
            send.GetNumList(),
            request.GetItemTypeList(),
            request.GetTemplateIdList(),
            request.GetNumList(),
            request.GetLevelList(create: true),
            request.GetPersonalList(create: true),
            didLoad);
    }

    public void RequestTradeResendTrade(int playerId, long registerDate, int[] sendCardIdxList, AttachmentEncoder otherSend, Action<bool, bool> didLoad)
    {
        // Unlike the first send, the offered cards arrive as a plain index array, and the level
        // and personality lists are built with create: false.
        this.RequestTradeResendTrade(
            playerId,
            registerDate,
            sendCardIdxList,
            otherSend.GetItemTypeList(),
            otherSend.GetTemplateIdList(),
            otherSend.GetNumList(),
            otherSend.GetLevelList(create: false),
            otherSend.GetPersonalList(create: false),
            didLoad);
    }

    public void RequestGain(int playerId, long registerDate, Action<bool, bool> didLoad)
    {
        ZALDENEX.Net.ReqApiTradeGain request = NetCommand.REQ_API_TRADE_GAIN.ToRequest() as ReqApiTradeGain;
        request.target_player_id = playerId;
        request.register_date = registerDate;

        request.ConnectToServer((res) =>
        {
            // When IsError is set but IsConnectError is not, the callback receives (false, true).
            didLoad(!res.IsError, !res.IsConnectError);
        });
    }

    public void RequestTradeCancel(int targetPlayerId, long registerDate, Action<bool, bool> didLoad)
    {
        ZALDENEX.Net.ReqApiTradeCancel request = NetCommand.REQ_API_TRADE_CANCEL.ToRequest() as ReqApiTradeCancel;
        request.target_player_id = targetPlayerId;
        request.register_date = registerDate;

        request.ConnectToServer((res) =>
        {
            didLoad(!res.IsError, !res.IsConnectError);
        });
    }

    public void RequestTradeRefuse(int targetPlayerId, long registerDate, Action<bool, bool> didLoad)
    {
        ZALDENEX.Net.ReqApiTradeRefuse request = NetCommand.REQ_API_TRADE_REFUSE.ToRequest() as ReqApiTradeRefuse;
        request.target_player_id = targetPlayerId;
        request.register_date = registerDate;

        request.ConnectToServer((res) =>
        {
            didLoad(!res.IsError, !res.IsConnectError);
        });
    }

    public void RequestTradeEnd(TradeListInfo trade, int[] cardIdxList, int[] cardEntryList, Action<bool, bool> didLoad)
    {
        ZALDENEX.Net.ReqApiTradeEnd request = NetCommand.REQ_API_TRADE_END.ToRequest() as ReqApiTradeEnd;
        // The target and register date come from the TradeListInfo, and the two index arrays
        // become separate CSV fields.
        request.target_player_id = trade.PlayerId;
        request.register_date = trade.RegisterDate;
        request.card_index_list_csv = ZALDENEXNetAPI.IdxAryToString(cardIdxList);
        request.entry_index_list_csv = ZALDENEXNetAPI.IdxAryToString(cardEntryList);

        request.ConnectToServer((res) =>
        {
            didLoad(!res.IsError, !res.IsConnectError);
        });
    }

    public void RequestTradeSearch(Action<bool> didLoad)
    {
        // Uses the same command as RequestPlayerSearch but leaves player_name unset.
        ZALDENEX.Net.ReqApiTradeSearch request = NetCommand.REQ_API_TRADE_SEARCH.ToRequest() as ReqApiTradeSearch;
        request.ConnectToServer((res) =>
        {
            didLoad(!res.IsError);
        });
    }

    private void RequestTradeSendTrade(int sendPlayerId, int[] SendTypeList, int[] SendIdxList, int[] SendNumList,
        int[] RecTypeList, int[] RecTempIdList, int[] RecNumList, int[] ReqLvList, int[] RecPersonalList, Action<bool, bool> didLoad)
    {
        // Each array becomes its own CSV field, and nothing checks that the array lengths match.
        ZALDENEX.Net.ReqApiTradeSend request = NetCommand.REQ_API_TRADE_SEND.ToRequest() as ReqApiTradeSend;
        request.target_player_id = sendPlayerId;
        request.send_type_list_csv = ZALDENEXNetAPI.IdxAryToString(SendTypeList);
        request.send_index_list_csv = ZALDENEXNetAPI.IdxAryToString(SendIdxList);
        request.send_value_list_csv = ZALDENEXNetAPI.IdxAryToString(SendNumList);

        request.receive_type_list_csv = ZALDENEXNetAPI.IdxAryToString(RecTypeList);
        request.receive_template_id_list_csv = ZALDENEXNetAPI.IdxAryToString(RecTempIdList);
        request.receive_value_list_csv = ZALDENEXNetAPI.IdxAryToString(RecNumList);

        request.receive_level_list_csv = ZALDENEXNetAPI.IdxAryToString(ReqLvList);
        request.receive_personality_list_csv = ZALDENEXNetAPI.IdxAryToString(RecPersonalList);

        request.ConnectToServer((res) =>
        {
            didLoad(!res.IsError, !res.IsConnectError);
        });
    }

    private void RequestTradeResendTrade(
        int playerId,
        long registerDate,
        int[] sendCardIdxList,
        int[] requestTypeList,
        int[] requestTemplateIdList,
        int[] requestNumList,
        int[] requestLvList,
        int[] requestPersonalList,
        Action<bool, bool> didLoad
    )
    {
        // Unlike the first send, this carries register_date and send_card_index_list_csv in place
        // of the send type, index and value lists.
        ZALDENEX.Net.ReqApiTradeResend request = NetCommand.REQ_API_TRADE_RESEND.ToRequest() as ReqApiTradeResend;
        request.target_player_id = playerId;
        request.register_date = registerDate;

        request.send_card_index_list_csv = ZALDENEXNetAPI.IdxAryToString(sendCardIdxList);
        request.receive_type_list_csv = ZALDENEXNetAPI.IdxAryToString(requestTypeList);
        request.receive_template_id_list_csv = ZALDENEXNetAPI.IdxAryToString(requestTemplateIdList);
        request.receive_value_list_csv = ZALDENEXNetAPI.IdxAryToString(requestNumList);
        request.receive_level_list_csv = ZALDENEXNetAPI.IdxAryToString(requestLvList);
        request.receive_personality_list_csv = ZALDENEXNetAPI.IdxAryToString(requestPersonalList);

        request.ConnectToServer((res) =>
        {
            didLoad(!res.IsError, !res.IsConnectError);
        });
    }

    public void RequestPlayerSearch(string name, Action<bool> didLoad)
    {
        ZALDENEX.Net.ReqApiTradeSearch request = NetCommand.REQ_API_TRADE_SEARCH.ToRequest() as ReqApiTradeSearch;
        // The name is not sent as it stands; it passes through ZALDENEXNetAPI.StringToUTF8Base64
        // first.
        request.player_name = ZALDENEXNetAPI.StringToUTF8Base64(name);
        request.ConnectToServer((res) =>
        {
            didLoad(!res.IsError);
        });
    }
}
