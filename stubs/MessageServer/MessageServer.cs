// Stand-in for the game's message server, which cannot be had here: a small HTTP server on loopback
// that keeps the player messages it receives, in order and in memory. POST /messages adds the body as
// one message; GET /messages?count=N answers the newest N, one a line.
// Start: dotnet run --project stubs/MessageServer -- PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public class MessageServer
{
	readonly HttpListener listener = new HttpListener();
	readonly List<string> messages = new List<string>();

	public MessageServer(int port)
	{
		listener.Prefixes.Add("http://localhost:" + port + "/");
	}

	public static void Main(string[] args)
	{
		MessageServer server = new MessageServer(args.Length > 0 ? int.Parse(args[0]) : 8080);
		server.Start();
		Console.WriteLine("message server on port " + (args.Length > 0 ? args[0] : "8080"));
		Thread.Sleep(Timeout.Infinite);
	}

	public void Start()
	{
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Close(); }

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			string answer = "";
			if (context.Request.HttpMethod == "POST")
			{
				string message = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd().Trim('\r', '\n');
				lock (messages) messages.Add(message);
			}
			else
			{
				int count;
				if (!int.TryParse(context.Request.QueryString["count"], out count)) count = 0;
				lock (messages) answer = string.Join("\n", messages.GetRange(Math.Max(0, messages.Count - count), Math.Min(count, messages.Count)));
			}
			byte[] body = Encoding.UTF8.GetBytes(answer);
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}
}
