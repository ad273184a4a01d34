/*
 * Empty component with no members; attaching it does nothing.
 */
using UnityEngine;
using ZALDENEX.Net;
using ZALDENEX;

public class TUITitle_DebugSelectServer : MonoBehaviour
{
}
