// Stand-in for the game's server: serves the plain files of stubs/server/ on this machine (127.0.0.1) under the path
// the game's address has, and points the game at it through the DATA_DOMAIN setting when that is not set.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class ServerStandIn
{
	/// <summary>The port the stand-in listens on; download_server.txt names it.</summary>
	public const int Port = 18765;
	/// <summary>The path of the game's address below the host.</summary>
	public const string Prefix = "/pokega/normal/";

	static HttpListener listener;

	/// <summary>The address the game's DATA_DOMAIN points at.</summary>
	public static string Domain { get { return "http://127.0.0.1:" + Port + Prefix.TrimEnd('/'); } }

	/// <summary>stubs/server of the checkout this program was built from.</summary>
	public static string Root
	{
		get
		{
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			{
				string path = Path.Combine(d.FullName, "stubs", "server");
				if (Directory.Exists(path)) return path;
			}
			throw new DirectoryNotFoundException("stubs/server");
		}
	}

	/// <summary>Sets DATA_DOMAIN to the stand-in when unset, and serves the files unless something already answers on the port.</summary>
	public static void Start()
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DATA_DOMAIN")))
			Environment.SetEnvironmentVariable("DATA_DOMAIN", Domain);
		if (listener != null || Answers()) return;
		string root = Root;
		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + Port + Prefix);
		listener.Start();
		new Thread(() => Serve(root)) { IsBackground = true }.Start();
	}

	static bool Answers()
	{
		try
		{
			using (TcpClient client = new TcpClient())
				return client.ConnectAsync("127.0.0.1", Port).Wait(500) && client.Connected;
		}
		catch (Exception)
		{
			return false;
		}
	}

	static void Serve(string root)
	{
		while (listener.IsListening)
		{
			HttpListenerContext context = listener.GetContext();
			string relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.Substring(Prefix.Length));
			string file = Path.GetFullPath(Path.Combine(root, relative));
			if (file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file))
			{
				byte[] bytes = File.ReadAllBytes(file);
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			else
			{
				context.Response.StatusCode = 404;
			}
			context.Response.Close();
		}
	}
}
