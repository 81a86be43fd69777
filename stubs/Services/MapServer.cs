// Stand-in for the LanvaRex map service (not reachable here): a small local HTTP server answering the auth key and blank map tiles.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class MapServer
{
	private static HttpListener m_Listener;
	private static byte[] m_Tile;

	// Starts listening on 127.0.0.1 at a free port and answers the base URL, e.g. "http://127.0.0.1:5123".
	public static string Start()
	{
		// Binding port 0 lets the system pick a free port; it is released for the listener at once.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();

		string baseUrl = "http://127.0.0.1:" + port;
		m_Tile = BlankPng.Encode(256, 256);
		m_Listener = new HttpListener();
		m_Listener.Prefixes.Add(baseUrl + "/");
		m_Listener.Start();
		Thread thread = new Thread(Serve);
		thread.IsBackground = true;
		thread.Start(m_Listener);
		return baseUrl;
	}

	public static void Stop()
	{
		if (m_Listener != null) {
			m_Listener.Close();
			m_Listener = null;
		}
	}

	private static void Serve(object state)
	{
		HttpListener listener = (HttpListener)state;
		while (listener.IsListening) {
			HttpListenerContext context;
			try {
				context = listener.GetContext();
			} catch (Exception) {
				// Stop closes the listener, which ends a waiting GetContext.
				return;
			}
			Answer(context);
		}
	}

	private static void Answer(HttpListenerContext context)
	{
		HttpListenerResponse response = context.Response;
		byte[] body;
		string path = context.Request.Url.AbsolutePath;
		if (path == "/v1/auth") {
			response.ContentType = "application/json";
			body = Encoding.UTF8.GetBytes("{\"status\":\"success\",\"key\":\"" + Guid.NewGuid().ToString("N") + "\"}");
		} else if (path == "/v1/map") {
			response.ContentType = "image/png";
			body = m_Tile;
		} else {
			response.StatusCode = 404;
			body = new byte[0];
		}
		response.ContentLength64 = body.Length;
		response.OutputStream.Write(body, 0, body.Length);
		response.Close();
	}
}
