// Stand-in for the engine's WWW: a real HTTP GET, in the background (UnityEngine).
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient();
		readonly Task m_task;
		byte[] m_bytes = new byte[0];
		string m_error;

		public WWW(string url) { m_task = Get(url); }

		async Task Get(string url)
		{
			try
			{
				using (HttpResponseMessage reply = await s_http.GetAsync(url).ConfigureAwait(false))
				{
					m_bytes = await reply.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!reply.IsSuccessStatusCode) m_error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
				}
			}
			catch (Exception e) { m_error = e.Message; }
		}

		public bool isDone { get { return m_task.IsCompleted; } }
		// null while loading and on success.
		public string error { get { return isDone ? m_error : null; } }
		public byte[] bytes { get { return isDone ? m_bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Always blank; unlike Unity, the downloaded bytes are never decoded into it.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(); } }

		public void Dispose() { }
	}
}
