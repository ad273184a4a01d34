using UnityEngine;

/// <summary>
/// Holds the container file that the event pack storage writes the downloaded event data into.
/// Sits on the app object beside QuestInfoMng (QuestMng.Init adds it).
/// </summary>
public class EventDataMng : MonoBehaviour
{
	/// <summary>
	/// Name of the container file inside the event directory.
	/// </summary>
	private const string CONTAINER_FILE = "event_data.dat";

	private ElbeRix.Unity.DataFileContainer m_DataContainer = null;

	/// <summary>
	/// Created on first use, so the event directory path is read only after boot has set it up.
	/// </summary>
	public ElbeRix.Unity.DataFileContainer DataContainer
	{
		get
		{
			if( m_DataContainer == null )
			{
				m_DataContainer = new ElbeRix.Unity.DataFileContainer( System.IO.Path.Combine( ClientDefine.EventDirectoryPath, CONTAINER_FILE ) );
			}
			return m_DataContainer;
		}
	}
}
