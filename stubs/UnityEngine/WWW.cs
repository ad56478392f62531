// Stand-in for the engine's download class (UnityEngine.WWW): a real HTTP GET through .NET's
// HttpClient, which honours the HTTP_PROXY setting. A coroutine that yields it waits for the answer
// (game time does not pass meanwhile, as frames here take no real time) and resumes on the next
// frame; text, texture (a Texture2D made from the bytes, or the error texture when the download
// failed) and error are then read.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<HttpResponseMessage> request;
		readonly string url;
		byte[] body;
		string failure;
		bool finished;

		public WWW(string url)
		{
			this.url = url;
			request = client.GetAsync(url);
		}

		public bool isDone
		{
			get
			{
				if (finished || !request.IsCompleted) return finished;
				try
				{
					var response = request.Result;
					body = response.Content.ReadAsByteArrayAsync().Result;
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (AggregateException e) { failure = e.InnerException.Message; }
				return finished = true;
			}
		}

		/// <summary>Waits for the answer: the frame loop calls it for a coroutine that yields this download.</summary>
		internal bool WaitDone()
		{
			((System.IAsyncResult)request).AsyncWaitHandle.WaitOne();
			return isDone;
		}

		public string error { get { return isDone ? failure : null; } }
		public string text { get { return isDone && body != null ? System.Text.Encoding.UTF8.GetString(body) : ""; } }
		public byte[] bytes { get { return isDone ? body : null; } }
		/// <summary>The image, named after its file; a failed download gives the engine's error texture, named "error".</summary>
		public Texture2D texture { get { return error != null ? new Texture2D("error") : new Texture2D(url.Substring(url.LastIndexOf('/') + 1)) { data = bytes }; } }
	}
}
