/*
 * Saves objects to disk and loads them back. Writing packs the object with MessagePack, compresses
 * the bytes with Zlib, then encrypts them with Define.CRYPT_KEY. Reading runs the same steps in
 * reverse order (decrypt, decompress, unpack), so both sides must keep this order and use the same
 * key.
 */
using UnityEngine;
using ElbeRix.Unity.IO;
using Ionic.Zlib;

public class MsgPackFileRW
{
    public MsgPackFileRW ()
    {
        
    }
    
    //ファイル書き出し
    public static void WriteFile<T>(T packData, string filePath) {

        //メッセージパック化
        MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker ();
        var bytes = packer.Pack (packData);

        //圧縮
        bytes = ZlibStream.CompressBuffer (bytes);

        //暗号化して出力
        string key = Define.CRYPT_KEY;
        // The key and the compress-then-encrypt order must match ReadFile, or reading gives bytes
        // that cannot be decompressed.
        MCEncryptHelper.WriteToFile (bytes, key, filePath);
    }
    
    //ファイル読み込み
    public static bool ReadFile<T>(string filePath, ref T packData) {

        //復号化
        string key = Define.CRYPT_KEY;
        var bytes = MCEncryptHelper.ReadFromFile (key, filePath);


        // A null result is treated as a missing file: the method returns false and leaves packData
        // as it was.
        if (bytes == null) { //暗号化失敗したらファイルが存在しません。
            return false;
        }

        //解凍
        bytes = ZlibStream.UncompressBuffer (bytes);

        //メッセージパックを戻す
        MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker ();
        packData = packer.Unpack<T> (bytes);

        return true;
    }
    
    //データ配列を渡して読み込み
    public static bool ReadFile<T>(byte[] data, ref T packData) {
        //復号化
        string key = Define.CRYPT_KEY;
        // This overload decrypts an in-memory buffer and does no null check, so it returns true
        // whenever no step throws.
        var bytes = MCEncryptHelper.DecryptData (key, data);

        //解凍
        bytes = ZlibStream.UncompressBuffer (bytes);

        //メッセージパックを戻す
        MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker ();
        packData = packer.Unpack<T> (bytes);

        return true;
    }
}
