using UnityEngine;

/// <summary>
/// Objects loaded from asset packs built for the device carry shaders the editor cannot draw:
/// in the editor each material takes the editor's shader of the same name again. On devices it
/// does nothing.
/// </summary>
public static class ReApplyShaders
{
	public static void ShaderReattachForEditor( GameObject obj )
	{
		if( obj == null || !Application.isEditor )
		{
			return;
		}
		foreach( Renderer renderer in obj.GetComponentsInChildren<Renderer>( true ) )
		{
			Material[] materials = renderer.sharedMaterials;
			if( materials == null )
			{
				continue;
			}
			foreach( Material mat in materials )
			{
				if( mat == null || mat.shader == null )
				{
					continue;
				}
				Shader shader = Shader.Find( mat.shader.name );
				if( shader != null )
				{
					mat.shader = shader;
				}
			}
		}
	}
}
