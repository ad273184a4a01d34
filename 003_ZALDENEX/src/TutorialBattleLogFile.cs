/*
 * Loads a tutorial battle's log and deck from two .dat files in the Tutorial folder under
 * streaming assets. Init must be called first, since it sets the file names, the index and the
 * types to build. Load then reads each file with a coroutine, and each parse decrypts, inflates
 * and unpacks the bytes into a new message object. The results stay in two fields read back
 * through GetLogData and GetDeckData, and a failure in any step sets isError.
 */
using UnityEngine;
using System.Collections;
using System;
using ElbeRix.Unity.IO;
using System.Diagnostics;

public class TutorialBattleLogFile : MonoBehaviour
{
    static readonly string DATA_EXT = ".dat";
    IMsgPack m_LogData;
    IMsgPack m_DeckData;

	public bool isError{ get; private set; }

	string m_FileLogName = string.Empty;
    string m_FileDeckName = string.Empty;
    /// <summary>
    /// For a log name "a" this gives StreamingAssetsURL + "/Tutorial/a.dat".
    /// </summary>
    string LocalFileLogPath{ get { return FileFolder + m_FileLogName + DATA_EXT; } }
    string LocalFileDeckPath{ get { return FileFolder + m_FileDeckName + DATA_EXT; } }
    string FileFolder{ get { return ElbeRix.Unity.MCSystem.StreamingAssetsURL + "/Tutorial/"; } }

    int m_Index;
    Type m_LogType;
    Type m_DeckType;

    public void Init( int index, string logName, string deckName )
    {
        m_Index = index;
        m_FileLogName = logName;
        m_FileDeckName = deckName;
        // The parsers build an instance of each of these types through Activator.
        m_LogType = typeof( ZALDENEX.Net.TutorialBattleLog );
        m_DeckType = typeof( ZALDENEX.Net.TutorialBattleDeck);
    }

    public virtual void Dispose()
    {
		// Removes only this component, not its GameObject.
		Destroy(this);
    }

    public ZALDENEX.Net.TutorialBattleLog GetLogData()
    {
        // Null until the log has parsed, and the as cast also gives null if the stored object has
        // another type.
        return m_LogData as ZALDENEX.Net.TutorialBattleLog;
    }

    public ZALDENEX.Net.TutorialBattleDeck GetDeckData()
    {
        return m_DeckData as ZALDENEX.Net.TutorialBattleDeck;
    }

    /// <summary>
    /// didLoad gets true, the index from Init and this component once both files parse. Otherwise
    /// isError is set and didLoad gets false.
    /// </summary>
    public void Load( Action<bool, int, TutorialBattleLogFile> didLoad )
    {

        // ローカルのストリーミングから
        StartCoroutine(LoadFromLocal(LocalFileLogPath, (byte[] data) =>
        {
			// This runs in the coroutine callback, so Load returns before any data is ready, and
			// didLoad is the only signal of completion.
			m_LogData = ParseLog( data, m_LogType);
			
			if(m_LogData == null)
			{
				isError = true;
				if( didLoad != null )
					didLoad( false, m_Index, this );
				return;
			}
			
			// The deck is requested only after the log has parsed, so a bad log stops here without
			// reading the deck.
			StartCoroutine(LoadFromLocal(LocalFileDeckPath, (byte[] data2) =>
			{
				m_DeckData = ParseDeck( data2, m_DeckType);
				
				if(m_DeckData == null)
				{
					isError = true;
					if( didLoad != null )
						didLoad( false, m_Index, this );
					return;
				}

				if( didLoad != null )
					didLoad( true, m_Index, this );
				
				
			}
			));
           
        }));
    }

    IEnumerator LoadFromLocal(string fileName, Action<byte[]> didEnd)
    {
        bool bError = false;
        
        byte[] data = null;
        var www = new WWW( fileName );

        // Waits one frame at a time until the request finishes.
        while( !www.isDone )
        {
            yield return null;
        }

        bError = (www.error != null);

        // The bytes are read before the request is disposed.
        data = www.bytes;
        www.Dispose();

        // A missing or unreadable file passes null on, which the parse reports as an error.
        if( bError )
        {
            isError = true;
            data = null;
        }

        if (didEnd != null)
        {
            didEnd(data);
        }
        
    }

    IMsgPack ParseLog( byte[] data, Type type )
    {
		try
		{
			// The steps run in a fixed order: decrypt, then zlib-inflate, then unpack. Any step
			// that throws ends in the catch.
			data = MCEncryptHelper.DecryptData( Define.CRYPT_KEY, data );
			data = Ionic.Zlib.ZlibStream.UncompressBuffer( data );

			var dat = MsgPackHelper.Unpack( data );

            var msg = Activator.CreateInstance( type ) as IMsgPack;
            msg.Parse( dat );
            return msg;
		}
		catch( Exception )
		{
			// The exception is swallowed, and returning null makes Load report false.
			isError = true;
		}
		return null;
    }

    IMsgPack ParseDeck( byte[] data, Type type )
    {
		try
		{
			// Runs the same steps as ParseLog, on the deck bytes.
			data = MCEncryptHelper.DecryptData( Define.CRYPT_KEY, data );
			data = Ionic.Zlib.ZlibStream.UncompressBuffer( data );
			
			var dat = MsgPackHelper.Unpack( data );
			
			var msg = Activator.CreateInstance( type ) as IMsgPack;
			msg.Parse( dat );
			return msg;
		}
		catch( Exception )
		{
			isError = true; 
		}
		return null;
    }


    /// <summary>
    /// Calls are compiled out unless _ZALDENEX_DEBUG_MODE_ is defined.
    /// </summary>
    [Conditional("_ZALDENEX_DEBUG_MODE_")]
    static void DumpData( object[] dat, Type type )
    {
	}

}
