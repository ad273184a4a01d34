/*
 * Boot-time setup: BootInit adds one NetMng to the given object, whose Init keeps that object
 * across scene loads and adds a ZALDENEXNetManager; later calls return early.
 */
using PN = ExitGames.Client.Photon;
using UnityEngine;
using ZALDENEX.Net;

public class NetMng : MonoBehaviour
{
    public static NetMng Inst { get; private set; }

    public static void BootInit( GameObject netObj )
    {
        if( Inst != null )
        {
            return;
        }

        Inst = netObj.AddComponent< NetMng >();
        Inst.Init();
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Init()
    {
        DontDestroyOnLoad( gameObject );
        gameObject.AddComponent< ZALDENEXNetManager >();
    }
}
