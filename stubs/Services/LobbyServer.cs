// Stand-in for the game's lobby server (not rebuilt): a plain HTTP server on 127.0.0.1 that takes the game's POSTs, prints and keeps each one, and answers with a small JSON reply.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class LobbyServer
{
	/// <summary>"PATH BODY" of every request taken, in order.</summary>
	public readonly ConcurrentQueue<string> Received = new ConcurrentQueue<string>();

	HttpListener listener;

	/// <summary>Listens at that port (0: a free one) and returns the address to point the game at.</summary>
	public string Start(int port)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		string address = "http://127.0.0.1:" + port + "/";
		listener = new HttpListener();
		listener.Prefixes.Add(address);
		listener.Start();
		Task.Run(Serve);
		return address;
	}

	public void Stop()
	{
		listener.Close();
	}

	async Task Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (Exception)
			{
				return; // stopped
			}
			string line = context.Request.Url.AbsolutePath + " " + new StreamReader(context.Request.InputStream).ReadToEnd();
			Console.WriteLine("Lobby: " + context.Request.HttpMethod + " " + line);
			Received.Enqueue(line);
			byte[] reply = Encoding.UTF8.GetBytes("{\"_t\":\"OkResponse\"}");
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}
	}
}
