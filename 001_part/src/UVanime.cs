/*
 * Steps the main texture through the tiles of a grid, driven by elapsed time.
 */
using UnityEngine;

public class UVanime : MonoBehaviour
{
	
	public int uvAnimationTileX = 4;
	public int uvAnimationTileY = 4;

	public float framesPerSecond = 10f;

	
	void Update()
	{
		int index = (int)(Time.time * framesPerSecond);
		    
		    index = index % (uvAnimationTileX * uvAnimationTileY);

		    Vector2 size = new Vector2 (1.0f / uvAnimationTileX,1.0f / uvAnimationTileY);

		    int uIndex = index % uvAnimationTileX;
		    
		    int vIndex = index / uvAnimationTileX;

		    // With the 4x4 default, index 6 gives column 2, row 1 and offset (0.5, 0.5); rows
		    // count down from the top of the texture.
		    Vector2 offset = new Vector2 (uIndex * size.x,(1.0f - size.y) - vIndex * size.y);

		    renderer.material.SetTextureOffset("_MainTex",offset);

				renderer.material.SetTextureScale("_MainTex",size);

	}
}
