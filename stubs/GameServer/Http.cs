// Stand-in for the game's server: the text files (version, maintenance, notices) served over HTTP from a folder.
using System;
using System.IO;
using System.Net;
using System.Threading;

static class Http
{
	static HttpListener s_listener;
	static Thread s_thread;

	public static void Start(string folder)
	{
		s_listener = new HttpListener();
		s_listener.Prefixes.Add("http://" + GameServer.Host + ":" + GameServer.HttpPort + "/");
		s_listener.Start();
		HttpListener listener = s_listener;
		s_thread = new Thread(() => Serve(listener, folder)) { IsBackground = true, Name = "http" };
		s_thread.Start();
	}

	public static void Stop()
	{
		s_listener.Close();
		s_thread.Join();
	}

	// Any path is answered by the file named as its last segment (the query is ignored).
	static void Serve(HttpListener listener, string folder)
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }	// stopped
			try
			{
				string path = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath));
				if (File.Exists(path))
				{
					byte[] body = File.ReadAllBytes(path);
					context.Response.ContentType = "text/plain; charset=utf-8";
					context.Response.ContentLength64 = body.Length;
					context.Response.OutputStream.Write(body, 0, body.Length);
				}
				else context.Response.StatusCode = 404;
				context.Response.Close();
			}
			catch (Exception) { }	// the client went away
		}
	}
}
