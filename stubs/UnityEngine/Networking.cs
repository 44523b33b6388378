// Stand-in for the Unity engine (UnityEngine.Networking.UnityWebRequest): a real HTTP GET. The
// frame that waits on it waits until it is answered or fails.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		private readonly string url;

		private Task<HttpResponseMessage> response;

		private UnityWebRequest(string url)
		{
			this.url = url;
		}

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri);
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			try
			{
				response = client.GetAsync(url);
			}
			catch (Exception e) when (e is InvalidOperationException || e is UriFormatException)
			{
				response = Task.FromException<HttpResponseMessage>(e);
			}
			return new UnityWebRequestAsyncOperation(this);
		}

		/// <summary>
		/// No answer came: the connection failed or timed out.
		/// </summary>
		public bool isNetworkError
		{
			get { return response.IsFaulted || response.IsCanceled; }
		}

		public string GetResponseHeader(string name)
		{
			if (!response.IsCompletedSuccessfully)
			{
				return null;
			}
			HttpResponseMessage message = response.Result;
			IEnumerable<string> values;
			if (message.Headers.TryGetValues(name, out values) || message.Content.Headers.TryGetValues(name, out values))
			{
				return values.First();
			}
			return null;
		}

		/// <summary>
		/// Releases the answer; the request is not read after this.
		/// </summary>
		public void Dispose()
		{
			if (response != null && response.IsCompletedSuccessfully)
			{
				response.Result.Dispose();
			}
		}

		internal void Wait()
		{
			try
			{
				response.Wait();
			}
			catch (AggregateException)
			{
			}
		}
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		private readonly UnityWebRequest request;

		internal UnityWebRequestAsyncOperation(UnityWebRequest request)
		{
			this.request = request;
		}

		internal override void Wait()
		{
			request.Wait();
		}
	}
}
