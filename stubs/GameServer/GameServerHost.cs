// Game server stand-in: the HTTP listener on 127.0.0.1 that serves the boot files and the API calls.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
	/// <summary>
	/// Listens on http://127.0.0.1:{port}/: GET serves BootFiles, POST /game/api/{api}.php answers
	/// through GameApi, GET /photon/auth?user=&amp;pass= answers Photon's custom authentication
	/// (GameApi.PhotonAuthenticate; the server hands out its own address for Photon); anything else is 404.
	/// Each request is logged on standard output.
	/// Tests start it in-process with Start(0) (a free loopback port) and read Url.
	/// </summary>
	public class GameServerHost
	{
		private const string API_PREFIX = "/game/api/";
		private const string API_SUFFIX = ".php";
		private const string PHOTON_AUTH_PATH = "/photon/auth";

		private readonly BootFiles m_files;
		private HttpListener m_listener;

		/// <param name="seedPath">the seed data file</param>
		public GameServerHost(string seedPath)
		{
			Seed seed = new Seed(seedPath);
			m_files = new BootFiles(seed);
			Api = new GameApi(seed);
			m_files.TableRows = Api.ServedTableRows;
			m_files.IsVersionListed = Api.IsVersionListed;
		}

		/// <summary>
		/// The seed file beside the program.
		/// </summary>
		public static string DefaultSeedPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "seed.json"); }
		}

		/// <summary>The API calls and the players' state.</summary>
		public GameApi Api { get; private set; }

		/// <summary>Base URL while running ("http://127.0.0.1:{port}", no trailing slash).</summary>
		public string Url { get; private set; }

		/// <summary>The bound port while running.</summary>
		public int Port { get; private set; }

		/// <summary>
		/// Starts listening on 127.0.0.1:port; port 0 picks a free one.
		/// </summary>
		public void Start(int port)
		{
			Port = port != 0 ? port : FreePort();
			Url = "http://127.0.0.1:" + Port;
			Api.PhotonAddress = "127.0.0.1:" + Port;
			m_listener = new HttpListener();
			m_listener.Prefixes.Add(Url + "/");
			m_listener.Start();
			Task.Run(Serve);
		}

		/// <summary>
		/// Stops listening.
		/// </summary>
		public void Stop()
		{
			if (m_listener != null)
			{
				m_listener.Close();
				m_listener = null;
			}
		}

		private static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		private async Task Serve()
		{
			HttpListener listener = m_listener;
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception)
				{
					// Stop closed the listener.
					return;
				}
				try
				{
					Answer(context);
				}
				catch (Exception e)
				{
					Console.WriteLine("[GameServer] " + context.Request.Url.AbsolutePath + " failed: " + e);
					context.Response.StatusCode = 500;
					context.Response.Close();
				}
			}
		}

		private void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			byte[] body = null;
			string log;

			if (context.Request.HttpMethod == "POST" && path.StartsWith(API_PREFIX) && path.EndsWith(API_SUFFIX))
			{
				string api = path.Substring(API_PREFIX.Length, path.Length - API_PREFIX.Length - API_SUFFIX.Length);
				string form;
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				{
					form = reader.ReadToEnd();
				}
				ApiReply reply = Api.Handle(new ApiRequest(api, form));
				if (reply != null)
				{
					body = reply.ToBytes();
					log = "API " + api + " player " + reply.PlayerId + " -> 0x" + reply.ResultCode.ToString("x4") + " [" + string.Join(", ", reply.RecordNames) + "]";
				}
				else
				{
					log = "API " + api + " -> no such api";
				}
			}
			else if (context.Request.HttpMethod == "GET" && path == PHOTON_AUTH_PATH)
			{
				string answer = Api.PhotonAuthenticate(context.Request.QueryString["user"], context.Request.QueryString["pass"]);
				body = Encoding.UTF8.GetBytes(answer);
				log = "Photon auth user " + context.Request.QueryString["user"] + " -> " + answer;
			}
			else
			{
				body = context.Request.HttpMethod == "GET" ? m_files.Get(path) : null;
				log = "GET " + path + (body != null ? " -> " + body.Length + " bytes" : " -> not found");
			}
			Console.WriteLine("[GameServer] " + log);

			if (body == null)
			{
				context.Response.StatusCode = 404;
				context.Response.Close();
				return;
			}
			context.Response.ContentType = "application/octet-stream";
			context.Response.Close(body, false);
		}
	}
}
