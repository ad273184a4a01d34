/*
 * Wraps the message box calls: paged listing, marking a message read, sending, deleting and
 * searching players by name. A message is identified by the sender's PlayerId together with its
 * RegisterDate, cast to long. The read call skips the server entirely for messages that are not
 * new.
 */
using UnityEngine;


using ZALDENEX.Net;



public class ZALDENEXNetAPIMessage
{
    public ZALDENEXNetAPIMessage()
    {
    }


    /// <summary>
    /// offset and count are passed through unchecked for the server to page the list.
    /// </summary>
    public void RequestGetMessageList( int offset, int count, System.Action<bool> didLoad )
    {
        ReqApiMessageGetList req        = NetCommand.REQ_API_MESSAGE_GET_LIST.ToRequest() as ReqApiMessageGetList;

        req.offset              = offset;
        req.count               = count;
        req.type                = 0;//特に使わないが、一応固定

        req.ConnectToServer( (res) =>
                             {
                                 didLoad( !res.IsError );
                             } );
    }

    public void RequestSetReadMessage( MessageInfo info, System.Action<bool> didLoad )
    {
        // An already-read message gets an immediate true, and no request is sent.
        if( !info.isNew )
        {
            didLoad( true );

            return;
        }

        ReqApiMessageSetRead req        = NetCommand.REQ_API_MESSAGE_SET_READ.ToRequest() as ReqApiMessageSetRead;

        req.target_player_id            = info.PlayerId;
        // This PlayerId and RegisterDate pair is the same key that RequestDeleteMessage uses.
        req.register_date               = (long)info.RegisterDate;

        req.ConnectToServer( (res) =>
                             {
                                 didLoad( !res.IsError );
                             } );
    }

    public void RequestSendMessage( MessageInfo info, string subject, string message, System.Action<bool> didLoad )
    {
        ReqApiMessageSend req   = NetCommand.REQ_API_MESSAGE_SEND.ToRequest() as ReqApiMessageSend;

        req.target_player_id    = info.PlayerId;
        req.title               = subject;
        req.text                = message;

        req.ConnectToServer( (res) =>
                             {
                                 didLoad( !res.IsError );
                             } );
    }


    public void RequestDeleteMessage( MessageInfo info, System.Action<bool> didLoad )
    {
        ReqApiMessageDelete req = NetCommand.REQ_API_MESSAGE_DELETE.ToRequest() as ReqApiMessageDelete;

        req.target_player_id    = info.PlayerId;
        req.register_date       = (long)info.RegisterDate;

        req.ConnectToServer( (res) =>
                             {
                                 didLoad( !res.IsError );
                             } );
    }

    public void RequestPlayerSearch( string name, System.Action<bool> didLoad )
    {
        ReqApiMessageSearch req    = NetCommand.REQ_API_MESSAGE_SEARCH.ToRequest() as ReqApiMessageSearch;
        // The name is sent UTF-8 encoded and then Base64 encoded through the shared helper rather
        // than as raw text.
        req.player_name            = ZALDENEXNetAPI.StringToUTF8Base64( name );

        req.ConnectToServer( (res) =>
                             {
                                 didLoad( !res.IsError );
                             } );
    }
}
