/*
 * Builds a labelled marker for every cell of a grid whose size comes from the inspector, 50 by 50
 * by default. Start creates an MHMapInfo of that size and looks up each cell's square info by its
 * X and Y index. It spawns the "PointR" prefab for valid cells on the center line and "Point" for
 * all others, each placed at the square's position.
 */
using UnityEngine;

public class MultiMapPoint : MonoBehaviour
{
    private MHMapInfo _MapInfo = null;

    [SerializeField]
    [Tooltip("横マス目の数")]
    private int _HorizontalGridCount = 50;

    [SerializeField]
    [Tooltip("縦マス目の数")]
    private int _VerticalGridCount = 50;

    void Start()
    {
        _MapInfo = new MHMapInfo(_HorizontalGridCount, _VerticalGridCount);

        for (int y = 0; y < _VerticalGridCount; ++y)
        {
            for (int x = 0; x < _HorizontalGridCount; ++x)
            {
                // Find scans the whole list for each cell, so a 50 by 50 grid runs 2,500 scans at
                // startup.
                var find = _MapInfo.SquaresInfo.Find(info => x == info.PosIndexX && y == info.PosIndexY);
                if (find.IsValidData && _MapInfo.IsCenterLine(x))
                {
                    GameObject obj = Instantiate(MCSceneAssets.Load("MapMultiHunt/Map/PointR")) as GameObject;
                    MultiMapPointObject point = obj.GetComponent<MultiMapPointObject>();
                    point.Init(find.PosIndexX, find.PosIndexY, find.Position());
                }
                else
                {
                    GameObject obj = Instantiate(MCSceneAssets.Load("MapMultiHunt/Map/Point")) as GameObject;
                    MultiMapPointObject point = obj.GetComponent<MultiMapPointObject>();
                    point.Init(find.PosIndexX, find.PosIndexY, find.Position());
                }
            }
        }
    }

    void Update()
    {

    }
}
