/*
 * Marker showing its grid coordinates, zero-padded to two digits so (3, 12) reads "(03,12)",
 * placed at a given local position.
 */
using UnityEngine;

public class MultiMapPointObject : MonoBehaviour
{
    [SerializeField]
    private TextMesh _TextMeshPoint = null;

    public void Init(int pointX, int pointY, Vector3 position)
    {
        _TextMeshPoint.text = "(" + pointX.ToString("00") + "," + pointY.ToString("00") + ")";
        gameObject.transform.localPosition = position;
    }
}
