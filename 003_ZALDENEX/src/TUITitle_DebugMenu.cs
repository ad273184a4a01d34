/*
 * Empty component with no members; attaching it does nothing.
 */
using UnityEngine;
using ZALDENEX;
using ZALDENEX.Net;


public class TUITitle_DebugMenu : MonoBehaviour
{
}
