/*
 * A MonoBehaviour with no members whose type argument must derive from IDebugSelectContents.
 */
using UnityEngine;

public class DS_IEnemyViewerScrollView<Prefab> : MonoBehaviour where Prefab : IDebugSelectContents
{
}
