using System;
using System.Net.Http;
using System.Text;
using System.Threading;

/// <summary>
/// A POST under way, read as Unity's WWW is: once done, text holds the reply or error the failure.
/// </summary>
public class WWWRequest
{
	private static readonly HttpClient client = new HttpClient();

	/// <summary>
	/// Requests not done yet.
	/// </summary>
	public static int Pending;

	public volatile bool done;
	public string text;
	public string error;

	public WWWRequest(string url, string body)
	{
		Interlocked.Increment(ref Pending);
		Post(url, body);
	}

	private async void Post(string url, string body)
	{
		try
		{
			using (HttpResponseMessage reply = await client.PostAsync(url, new StringContent(body, Encoding.UTF8, "application/json")))
			{
				reply.EnsureSuccessStatusCode();
				text = await reply.Content.ReadAsStringAsync();
			}
		}
		catch (Exception e)
		{
			error = e.Message;
		}
		done = true;
		Interlocked.Decrement(ref Pending);
	}
}
