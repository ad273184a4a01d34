/*
 * A subclass of IDebugSelectContents that adds no members of its own.
 */
using UnityEngine;

public class DS_EnemyViewerContents : IDebugSelectContents
{}
