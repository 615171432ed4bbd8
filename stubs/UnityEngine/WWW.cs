// Stand-in for UnityEngine.WWW: a download a coroutine can yield on. http(s) goes through HttpClient (finished before the
// next simulated frame, so the clock stays the same from run to run),
// file:// reads the file system; text, bytes, error (null when it went well), textureNonReadable, GetAudioClip; Dispose lets go of the data.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Http = new HttpClient();

		readonly string m_Url;
		volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;

		public WWW(string url)
		{
			m_Url = url;
			// The read or request finishes inside the constructor, so isDone is already true once
			// it returns, unlike Unity's WWW, which downloads while frames go on.
			if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				ReadFile(url);
			else if (url != null && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
				Fetch(url).GetAwaiter().GetResult();
			else
				Finish(null, "<url> malformed");
		}

		void Finish(byte[] bytes, string error)
		{
			m_Bytes = bytes ?? new byte[0];
			m_Error = error;
			m_Done = true;
		}

		// ---- file:// ----
		void ReadFile(string url)
		{
			string path = LocalPath(url);
			try
			{
				Finish(File.ReadAllBytes(path), null);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
			{
				Finish(null, "Couldn't open file " + path);
			}
		}

		/// <summary>The file a file:// address names ("file:///x" and "file:////x" alike; %-escapes undone when the raw name is absent).</summary>
		static string LocalPath(string url)
		{
			string path = url.Substring("file://".Length);
			if (path.StartsWith("localhost/", StringComparison.OrdinalIgnoreCase)) path = path.Substring("localhost".Length);
			while (path.StartsWith("//")) path = path.Substring(1);
			// Windows: "/C:/..." is the drive path
			if (path.Length >= 3 && path[0] == '/' && char.IsLetter(path[1]) && path[2] == ':') path = path.Substring(1);
			if (!File.Exists(path) && path.Contains("%"))
			{
				string unescaped = Uri.UnescapeDataString(path);
				if (File.Exists(unescaped)) path = unescaped;
			}
			return path;
		}

		// ---- http(s):// ----
		async Task Fetch(string url)
		{
			try
			{
				using (HttpResponseMessage response = await s_Http.GetAsync(url).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					string error = null;
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + (response.ReasonPhrase ?? response.StatusCode.ToString());
					Finish(body, error);
				}
			}
			catch (Exception e)
			{
				Finish(null, e.InnerException != null ? e.InnerException.Message : e.Message);
			}
		}

		// ---- the result ----
		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Done; } }
		/// <summary>
		/// Only 0 or 1 here; Unity's WWW also reports partial progress.
		/// </summary>
		public float progress { get { return m_Done ? 1f : 0f; } }
		public override bool keepWaiting { get { return !m_Done; } }

		/// <summary>Null when the download went well, else what went wrong (an HTTP status as "404 Not Found").</summary>
		public string error { get { return m_Done ? m_Error : null; } }

		public byte[] bytes
		{
			get
			{
				if (!m_Done) { Debug.LogError("WWW is not ready downloading yet"); return new byte[0]; }
				return m_Bytes;
			}
		}

		/// <summary>The data as UTF-8 text (a byte order mark dropped).</summary>
		public string text
		{
			get
			{
				if (!m_Done) { Debug.LogError("WWW is not ready downloading yet"); return ""; }
				byte[] b = m_Bytes;
				int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, start, b.Length - start);
			}
		}

		/// <summary>A texture of the downloaded image's size (read from its header); 8x8 when the data is no image, as Unity shows.</summary>
		public Texture2D textureNonReadable
		{
			get
			{
				Texture2D tex = new Texture2D(8, 8);
				tex.name = Path.GetFileNameWithoutExtension(m_Url ?? "");
				if (m_Done) tex.LoadImage(m_Bytes);
				return tex;
			}
		}

		/// <summary>Lets go of the downloaded data.</summary>
		public void Dispose()
		{
			m_Bytes = new byte[0];
		}

		/// <summary>A clip named after the file, of unknown length (0: a source plays it until stopped).</summary>
		public AudioClip GetAudioClip(bool threeD)
		{
			// Neither the data nor threeD is used and no audio is decoded, unlike Unity, which
			// builds the clip from the downloaded data.
			return new AudioClip(Path.GetFileNameWithoutExtension(m_Url ?? ""), 0f);
		}
	}
}
