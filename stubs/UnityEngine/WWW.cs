// Stand-in for Unity's WWW and WWWForm: a real HTTP POST of the form's fields (the process's proxy setting honoured).
// The request is sent when the WWW is made; the coroutine that yields it goes on once it is done.
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW
	{
		internal bool isDone;

		public WWW(string url, WWWForm form)
		{
			try
			{
				using (var client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) })
					client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result.Dispose();
			}
			catch (System.Exception e) { Debug.Log("WWW error: " + url + " " + e.GetBaseException().Message); }
			isDone = true;
		}
	}
}
