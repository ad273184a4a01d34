using UnityEngine;
using ZALDENEX;
using ZALDENEX.Param;
using ZALDENEX.Net;
using ZALDENEX.Modules.Facility;


public class TUITitle_DebugMenu : MonoBehaviour
{
}
