// Stand-in for Unity's WWW and WWWForm: a real HTTP request, finished before the constructor returns,
// through the proxy that the http_proxy environment variable names.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW
	{
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public string text { get; private set; }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			HttpClientHandler handler = new HttpClientHandler();
			handler.UseProxy = !string.IsNullOrEmpty(proxy);
			if (handler.UseProxy)
				handler.Proxy = new WebProxy(proxy);
			using (HttpClient client = new HttpClient(handler))
			{
				// Requests give up after 30 seconds, unlike Unity's WWW, which sets no timeout of
				// its own.
				client.Timeout = TimeSpan.FromSeconds(30);
				try
				{
					HttpResponseMessage response = form == null ? client.GetAsync(url).Result
						: client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
					text = response.Content.ReadAsStringAsync().Result;
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e)
				{
					text = "";
					error = e.GetBaseException().Message;
				}
			}
			isDone = true;
		}
	}
}
