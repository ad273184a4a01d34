using UnityEngine;

/// <summary>
/// Puts its object and all children on a named layer (e.g. "Room") so the camera that draws that
/// layer shows them; used for effects created at run time under another parent.
/// </summary>
public class LayerFinder : MonoBehaviour
{
	[SerializeField]
	private string m_LayerName = string.Empty;

	public string LayerName { get { return m_LayerName; } }

	/// <summary>Moves the object and its children to the layer named layerName (unknown names change nothing).</summary>
	public void Set( string layerName )
	{
		m_LayerName = layerName;
		Apply();
	}

	private void Start()
	{
		Apply();
	}

	private void Apply()
	{
		if( string.IsNullOrEmpty( m_LayerName ) )
		{
			return;
		}
		int layer = LayerMask.NameToLayer( m_LayerName );
		if( layer < 0 )
		{
			return;
		}
		foreach( Transform t in GetComponentsInChildren<Transform>( true ) )
		{
			t.gameObject.layer = layer;
		}
	}
}
