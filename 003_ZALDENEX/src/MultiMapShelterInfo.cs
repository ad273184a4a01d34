/*
 * Tags a placed shelter object with its entry index and prefab index, both -1 until Init.
 * GetShelterInfo packs these, the inspector flags and height, and the object's current world
 * position, rotation and local scale into an MHShelterInfo.
 */
using UnityEngine;

public class MultiMapShelterInfo : MonoBehaviour
{
    [SerializeField]
    private bool _IsRide = false;

    [SerializeField]
    private bool _IsPop = false;

    [SerializeField]
    private float _ShelterHeight = 0.0f;

    private int _Index = -1;

    private int _ObjectIndex = -1;

    public void Init(int index, int objectIndex)
    {
        _Index = index;
        _ObjectIndex = objectIndex;
    }

    public MHMapInfo.MHShelterInfo GetShelterInfo()
    {
        return new MHMapInfo.MHShelterInfo(_Index, _ObjectIndex, _IsRide, _IsPop,
            gameObject.transform.position, gameObject.transform.eulerAngles, gameObject.transform.localScale,
            _ShelterHeight);
    }
}
