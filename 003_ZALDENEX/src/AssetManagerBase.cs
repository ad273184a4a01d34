/*
 * Empty MonoBehaviour base from which asset manager components derive.
 */
using UnityEngine;
public class AssetManagerBase : MonoBehaviour
{	
}
