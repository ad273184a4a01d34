/*
 * Value bundle of one square's editor state: popup position, the pop, bird-pop, no-entry, upland
 * and arrival flags, and a height value.
 */
using UnityEngine;

public struct MultipMapSquareInfoParam
{
    public Vector2 popupPos { get; set; }
    public bool isPopup { get; set; }
    public bool isBirdPopup { get; set; }
    public bool isDoNotEnter { get; set; }
    public bool isUpland { get; set; }
    public int heightValue { get; set; }
    public bool isArrive { get; set; }

    public void Dump()
    {

    }
}
