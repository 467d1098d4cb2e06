// Stand-in for the Unity 4 engine (UnityEngine): WWW and WWWForm doing real HTTP. hostMap is the
// setting that points a host name of the game's addresses at this machine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		internal static int s_Pending;

		/// <summary>Host name (or host:port) to the address that stands for it, such as "127.0.0.1:8080".</summary>
		public static readonly Dictionary<string, string> hostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		volatile bool m_Done;
		string m_Error;
		byte[] m_Bytes = new byte[0];

		public string url { get; private set; }

		public WWW(string url) : this(url, new HttpRequestMessage(HttpMethod.Get, Map(url))) { }

		public WWW(string url, WWWForm form) : this(url, Post(url, new FormUrlEncodedContent(form.m_Fields))) { }

		public WWW(string url, byte[] postData, Hashtable headers) : this(url, PostRaw(url, postData, headers)) { }

		WWW(string url, HttpRequestMessage request)
		{
			this.url = url;
			Interlocked.Increment(ref s_Pending);
			s_Client.SendAsync(request).ContinueWith(t =>
			{
				try
				{
					HttpResponseMessage res = t.Result;
					m_Bytes = res.Content.ReadAsByteArrayAsync().Result;
					if (!res.IsSuccessStatusCode)
					{
						m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					Exception inner = e is AggregateException && e.InnerException != null ? e.InnerException : e;
					m_Error = inner.Message;
				}
				Interlocked.Decrement(ref s_Pending);
				m_Done = true;
			});
		}

		static HttpRequestMessage Post(string url, HttpContent content)
		{
			return new HttpRequestMessage(HttpMethod.Post, Map(url)) { Content = content };
		}

		static HttpRequestMessage PostRaw(string url, byte[] postData, Hashtable headers)
		{
			ByteArrayContent content = new ByteArrayContent(postData);
			HttpRequestMessage req = Post(url, content);
			foreach (DictionaryEntry h in headers)
			{
				string key = h.Key.ToString();
				if (key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				if (!req.Headers.TryAddWithoutValidation(key, h.Value.ToString()))
				{
					content.Headers.TryAddWithoutValidation(key, h.Value.ToString());
				}
			}
			return req;
		}

		static Uri Map(string url)
		{
			Uri u = new Uri(url);
			string to;
			if (hostMap.TryGetValue(u.Authority, out to) || hostMap.TryGetValue(u.Host, out to))
			{
				return new Uri("http://" + to + u.PathAndQuery);
			}
			return u;
		}

		public bool isDone { get { return m_Done; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return m_Done ? System.Text.Encoding.UTF8.GetString(m_Bytes) : string.Empty; } }
		/// <summary>A blank texture: images are not decoded.</summary>
		public Texture2D texture { get { return new Texture2D(); } }

		/// <summary>
		/// Dispose does nothing here, so the request runs on and still sets its result; Unity's
		/// Dispose aborts a download that is still in progress.
		/// </summary>
		public void Dispose() { }
	}
}
