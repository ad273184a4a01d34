/*
 * Builds a one-unit quad mesh in the XZ plane at runtime and assigns it to this object's
 * MeshFilter. It then scales the object to 200 by 134 on x and z.
 */
using UnityEngine;

/// <summary>
/// cardPlaneをheightとwidthで生成する
/// 変更はUVで行う
/// </summary>
public class GeometoryCreate : MonoBehaviour
{
  /// <summary>
  /// eTop is an alias for index 0, and eNum (4) sizes the vertex and UV arrays.
  /// </summary>
  private enum EGeometory {
    eTop = 0,
    eLeftU = eTop,
    eRightU,
    eLeftD,
    eRightD,

    eNum,
  }
	void Start ()
  {
    Mesh mesh = new Mesh();
    mesh.name = "cardPlane";
    SetPlane(ref mesh);
    MeshFilter meshFilt = GetComponent<MeshFilter>();
    meshFilt.mesh = mesh;

    SetDefaultCardScale();
	}
	
	// Update is called once per frame
	void Update ()
  {
	
	}

  private void SetDefaultCardScale()
  {
    transform.localScale = new Vector3(200, 1, 134);
  }

  private void SetPlane(ref Mesh mesh)
  {
    mesh.Clear();

    // Vertices
    Vector3[] verts       = new Vector3[(int)EGeometory.eNum];
    int       verCnt      = 0;
    // Vertex 1 lies along z and vertex 2 along x. The six indices split the square into two
    // triangles that share the edge between vertices 1 and 2.
    verts[verCnt++]     = Vector3.zero;
    verts[verCnt++]     = new Vector3(0, 0, 1);
    verts[verCnt++]     = new Vector3(1, 0, 0);
    verts[verCnt++]     = new Vector3(1, 0, 1);
    mesh.vertices       = verts;

    // インデックス
    int[] index         = new int[6];
    verCnt              = 0;
    index[verCnt++]     = (int)EGeometory.eLeftU;
    index[verCnt++]     = (int)EGeometory.eRightU;
    index[verCnt++]     = (int)EGeometory.eLeftD;
    index[verCnt++]     = (int)EGeometory.eRightU;
    index[verCnt++]     = (int)EGeometory.eRightD;
    index[verCnt++]     = (int)EGeometory.eLeftD;
    mesh.triangles      = index;

    // UVマップ
    Vector2[] uv        = new Vector2[(int)EGeometory.eNum];
    verCnt              = 0;
    // U runs along z and V along x, because vertex 1 gets U=1 and vertex 2 gets V=1.
    uv[verCnt++]        = Vector2.zero;
    uv[verCnt++]        = Vector2.right;
    uv[verCnt++]        = Vector2.up;
    uv[verCnt++]        = Vector2.one;
    mesh.uv             = uv;

    // その他
    mesh.RecalculateNormals();
    mesh.RecalculateBounds();
  }
}
