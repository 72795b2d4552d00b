// Plain stand-in for the Unity engine, written from the scripts' calls: WWW, fetched for real and at once (5 s real-time timeout).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		public bool isDone { get { return true; } }
		public string text { get; private set; }
		public string data { get { return text; } }
		public string error { get; private set; }

		public WWW(string url)
		{
			text = "";
			try
			{
				using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
				{
					if (!response.IsSuccessStatusCode) { error = (int)response.StatusCode + " " + response.ReasonPhrase; return; }
					text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				}
			}
			catch (TaskCanceledException) { error = "Timed out fetching " + url; }
			catch (Exception ex) { error = ex.GetBaseException().Message; }
		}
	}
}
