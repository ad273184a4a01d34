using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ElbeRix.Unity.Net
{
	/// <summary>
	/// Runs every HTTP access of the app through the engine's WWW. Accesses wait in one queue
	/// ordered by priority (equal priorities keep their order) and at most MAX_CONNET_COUNT run at
	/// the same time. Each finished access calls its DidLoadDelegate once with an MCNetConnection;
	/// a stopped access, or a failed one that ConnectErrorHandler takes over, calls nothing.
	/// </summary>
	public class MCNetManager : MonoBehaviour
	{
		/// <summary>
		/// How many accesses may run at once; a lower value only takes effect as running ones end.
		/// </summary>
		public int MAX_CONNET_COUNT = 2;

		/// <summary>
		/// Asked about each failed access (no connection, HTTP error) before its DidLoadDelegate: true
		/// takes the failure over and the access ends here (the handler may StartConnect it again);
		/// false, or no handler, hands it to DidLoadDelegate.
		/// </summary>
		public Func<MCNetConnectInfo, bool> ConnectErrorHandler;

		private static MCNetManager s_instance;

		private readonly List<MCNetConnectInfo> m_waitList = new List<MCNetConnectInfo>();
		private readonly List<Connecting> m_connectingList = new List<Connecting>();

		/// <summary>
		/// An access that has started. Stopped ones keep running in the engine, but their reply is
		/// dropped.
		/// </summary>
		private class Connecting
		{
			public MCNetConnectInfo Info;
			public bool IsStopped;
		}

		/// <summary>
		/// The manager; created on first use on its own object that survives scene loads.
		/// </summary>
		public static MCNetManager SharedInstance
		{
			get
			{
				if (s_instance == null)
				{
					GameObject obj = new GameObject("MCNetManager");
					DontDestroyOnLoad(obj);
					s_instance = obj.AddComponent<MCNetManager>();
				}
				return s_instance;
			}
		}

		/// <summary>
		/// True while any access is running or waiting.
		/// </summary>
		public bool isNowConnecting
		{
			get
			{
				return m_connectingList.Count > 0 || m_waitList.Count > 0;
			}
		}

		/// <summary>
		/// Queues a GET of url.
		/// </summary>
		public MCNetConnectInfo StartConnectGet(string tag, int priority, string url, string dataType, Action<MCNetConnection> didLoad)
		{
			MCNetConnectInfo info = new MCNetConnectInfo();
			info.Tag = tag;
			info.Priority = priority;
			info.Url = url;
			info.DataType = dataType;
			info.DidLoadDelegate = didLoad;

			StartConnect(info);
			return info;
		}

		/// <summary>
		/// Queues an access behind every waiting one of the same or higher priority.
		/// </summary>
		public void StartConnect(MCNetConnectInfo info)
		{
			int index = m_waitList.FindLastIndex(i => i.Priority >= info.Priority) + 1;
			m_waitList.Insert(index, info);
		}

		/// <summary>
		/// Stops every waiting and running access of the tag. Does nothing before the manager exists.
		/// </summary>
		public static void StopForTag(string tag)
		{
			if (s_instance == null)
			{
				return;
			}
			s_instance.Stop(info => info.Tag == tag);
		}

		/// <summary>
		/// Stops every waiting and running access of the data type (MCDownloadDataType name).
		/// </summary>
		public void StopForDataType(string dataType)
		{
			Stop(info => info.DataType == dataType);
		}

		/// <summary>
		/// Stops every waiting and running access.
		/// </summary>
		public void StopAll()
		{
			Stop(info => true);
		}

		private void Stop(Predicate<MCNetConnectInfo> match)
		{
			m_waitList.RemoveAll(match);
			foreach (Connecting connecting in m_connectingList.FindAll(c => match(c.Info)))
			{
				connecting.IsStopped = true;
				m_connectingList.Remove(connecting);
			}
		}

		private void Update()
		{
			while (m_connectingList.Count < MAX_CONNET_COUNT && m_waitList.Count > 0)
			{
				MCNetConnectInfo info = m_waitList[0];
				m_waitList.RemoveAt(0);

				Connecting connecting = new Connecting() { Info = info };
				m_connectingList.Add(connecting);
				StartCoroutine(Connect(connecting));
			}
		}

		private IEnumerator Connect(Connecting connecting)
		{
			MCNetConnectInfo info = connecting.Info;
			WWW www = info.IsPost ? new WWW(info.Url, info.GetPostData()) : new WWW(info.Url);
			yield return www;

			if (connecting.IsStopped)
			{
				yield break;
			}
			m_connectingList.Remove(connecting);

			MCNetConnection con = new MCNetConnection(info, www);
			if (con.IsError)
			{
				Debug.LogWarning("[MCNetManager] " + info.Url + " : " + www.error);
				if (ConnectErrorHandler != null && ConnectErrorHandler(info))
				{
					yield break;
				}
			}
			if (info.DidLoadDelegate != null)
			{
				info.DidLoadDelegate(con);
			}
		}
	}
}
