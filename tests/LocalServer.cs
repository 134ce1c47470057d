using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

// The ranking and ads servers for a test: an HttpListener on 127.0.0.1 (a free port) that Property.ApiUrl points at
// (NINJA_API_URL); it serves the ads JSON and a PNG icon, answers "OK" to anything else and keeps each request's path.
sealed class LocalServer : IDisposable
{
	static readonly byte[] Png = { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 64, 0, 0, 0, 64 };
	readonly HttpListener m_Listener = new HttpListener();
	readonly List<string> m_Requests = new List<string>();
	public readonly string Url;

	public LocalServer()
	{
		// Port 0 makes the OS pick a free port; the probe is stopped so HttpListener can bind it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		m_Listener.Prefixes.Add(Url);
		m_Listener.Start();
		// Set before World.Start, which is why each test makes the server first.
		Environment.SetEnvironmentVariable("NINJA_API_URL", Url);
		// Serve runs on a pool thread; Requests copies the list under the lock because the test
		// thread reads it.
		Task.Run(Serve);
	}

	/// <summary>The paths with queries received so far.</summary>
	public List<string> Requests { get { lock (m_Requests) return new List<string>(m_Requests); } }

	async Task Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			// Dispose closes the listener, which makes this throw and ends the loop.
			try { context = await m_Listener.GetContextAsync(); } catch (Exception) { return; }
			string path = context.Request.Url.AbsolutePath;
			// The query is kept so tests can match it, e.g. /ranking/send?...&score=.
			lock (m_Requests) m_Requests.Add(context.Request.Url.PathAndQuery);
			string ads = "{\"ads\":[" + Ad("Jump") + "," + Ad("Slash") + "," + Ad("Puzzle") + "]}";
			// Routed by path alone; the query plays no part.
			byte[] body = path == "/ads/recommendations" ? Encoding.UTF8.GetBytes(ads) : path == "/icon.png" ? Png : Encoding.UTF8.GetBytes("OK");
			context.Response.OutputStream.Write(body);
			context.Response.Close();
		}
	}

	string Ad(string name)
	{
		return "{\"title\":\"Ninja " + name + "\",\"icon\":\"" + Url + "icon.png\",\"url\":\"market://details?id=ninja" + name.ToLower() + "\"}";
	}

	public void Dispose()
	{
		// Cleared so a later test without a server does not keep this URL.
		Environment.SetEnvironmentVariable("NINJA_API_URL", null);
		m_Listener.Close();
	}
}
