// Stand-in for Unity's WWW (engine not available here): files are read at once; http and https go
// through HttpClient on a background task, the hosts named in WWW_HOST_MAP going to the given base
// URL instead. Failures set error and never throw into the game.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		private static readonly HttpClient s_Client = new HttpClient();
		private readonly string m_Url;
		private volatile bool m_IsDone;
		private string m_Error;
		private byte[] m_Bytes;
		private Texture2D m_Texture;

		public WWW(string url)
		{
			m_Url = url;
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				Task.Run(delegate { Fetch(MapHost(url)); });
			}
			else
			{
				string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring("file://".Length) : url;
				try
				{
					m_Bytes = File.ReadAllBytes(path);
				}
				catch (Exception e)
				{
					m_Error = "Couldn't open file " + path + ": " + e.Message;
				}
				m_IsDone = true;
			}
		}

		private void Fetch(string url)
		{
			try
			{
				using (HttpResponseMessage response = s_Client.GetAsync(url).Result)
				{
					m_Bytes = response.Content.ReadAsByteArrayAsync().Result;
					if (!response.IsSuccessStatusCode)
					{
						m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				Exception inner = e is AggregateException && e.InnerException != null ? e.InnerException : e;
				m_Error = inner.Message;
			}
			m_IsDone = true;
		}

		// WWW_HOST_MAP: "host=http://127.0.0.1:port;host2=...": the path and query are kept.
		private static string MapHost(string url)
		{
			string setting = Environment.GetEnvironmentVariable("WWW_HOST_MAP");
			if (string.IsNullOrEmpty(setting))
			{
				return url;
			}
			Uri uri = new Uri(url);
			foreach (string entry in setting.Split(';'))
			{
				int eq = entry.IndexOf('=');
				if (eq > 0 && string.Equals(entry.Substring(0, eq).Trim(), uri.Host, StringComparison.OrdinalIgnoreCase))
				{
					return entry.Substring(eq + 1).Trim().TrimEnd('/') + uri.PathAndQuery;
				}
			}
			return url;
		}

		public bool isDone
		{
			get { return m_IsDone; }
		}

		public string error
		{
			get { return m_IsDone ? m_Error : null; }
		}

		public byte[] bytes
		{
			get { return m_IsDone && m_Bytes != null ? m_Bytes : new byte[0]; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		public Texture2D texture
		{
			get
			{
				// Cached, so each read gives the same texture; Unity makes a new Texture2D on each
				// read.
				if (m_Texture == null)
				{
					m_Texture = new Texture2D(2, 2);
					m_Texture.LoadImage(bytes);
				}
				return m_Texture;
			}
		}

		/// <summary>
		/// The encoding is ignored and a space becomes %20; Unity's EscapeURL uses the given
		/// encoding and writes a space as +.
		/// </summary>
		public static string EscapeURL(string s, Encoding e)
		{
			return Uri.EscapeDataString(s);
		}

	}
}
