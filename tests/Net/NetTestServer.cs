// A small HTTP server on a free loopback port for the network tests: answers each path with a body of its own.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests.Net
{
	/// <summary>
	/// Answers GET and POST on 127.0.0.1: "/404..." with status 404, anything else with "body:" + path.
	/// Records the paths in the order the requests arrived.
	/// </summary>
	public sealed class NetTestServer : IDisposable
	{
		private readonly HttpListener m_listener = new HttpListener();
		private readonly List<string> m_paths = new List<string>();

		public NetTestServer()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			m_listener.Prefixes.Add(Url + "/");
			m_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public int Port { get; private set; }

		public string Url
		{
			get { return "http://127.0.0.1:" + Port; }
		}

		/// <summary>Paths requested so far, in arrival order.</summary>
		public string[] Paths
		{
			get { lock (m_paths) { return m_paths.ToArray(); } }
		}

		private void Serve()
		{
			while (m_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = m_listener.GetContext();
				}
				catch (HttpListenerException)
				{
					return;
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				string path = context.Request.Url.AbsolutePath;
				lock (m_paths)
				{
					m_paths.Add(path);
				}
				if (path.StartsWith("/404"))
				{
					context.Response.StatusCode = 404;
				}
				byte[] body = Encoding.UTF8.GetBytes("body:" + path);
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			m_listener.Close();
		}
	}
}
