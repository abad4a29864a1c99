// Stand-in for the game's servers (settings, logs, ad and hint pages): one small HTTP server on 127.0.0.1 (a TcpListener).
// It serves the settings file for /horroryuki/init_and.php and answers every other request 200 with an empty body,
// recording method, URL and form fields. The game's URLs name hosts under .example: the process's HTTP proxy is
// pointed at this server (UseAsProxy), so the requests reach it with their URLs as they are.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class GameServer : IDisposable
{
	public class Request
	{
		public string Method, Url;
		public Dictionary<string, string> Form = new Dictionary<string, string>();
		public override string ToString() { return Method + " " + Url + (Form.Count > 0 ? " " + string.Join("&", Form.Select(f => f.Key + "=" + f.Value)) : ""); }
	}

	// the settings LoadXml reads, every node in its plainest working form; a test may change it
	public string Settings = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameServer", "settings.xml"));
	public readonly List<Request> Requests = new List<Request>();
	public event Action<Request> Received;
	public readonly string Address;
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

	public GameServer()
	{
		listener.Start();
		Address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
		new Thread(Serve) { IsBackground = true }.Start();
	}

	// the setting that points the game's server addresses at this machine
	public void UseAsProxy() { HttpClient.DefaultProxy = new WebProxy(Address); }

	void Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (Exception) { return; }
			using (client)
			using (var stream = client.GetStream())
				Answer(stream);
		}
	}

	// one HTTP/1.1 request a connection: "POST http://host/path HTTP/1.1", headers, a form body
	void Answer(NetworkStream stream)
	{
		var reader = new StreamReader(stream, Encoding.ASCII);
		var line = reader.ReadLine().Split(' ');
		var req = new Request { Method = line[0], Url = line[1] };
		int length = 0;
		for (string h; !string.IsNullOrEmpty(h = reader.ReadLine());)
			if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(h.Substring(15).Trim());
		var body = new char[length];
		for (int read = 0; read < length;) read += reader.Read(body, read, length - read);
		foreach (var pair in new string(body).Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			var kv = pair.Split('=');
			req.Form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
		}
		lock (Requests) Requests.Add(req);
		Received?.Invoke(req);
		var reply = req.Url.Contains("/horroryuki/init_and.php") ? Encoding.UTF8.GetBytes(Settings) : new byte[0];
		var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/xml\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head, 0, head.Length);
		stream.Write(reply, 0, reply.Length);
	}

	public void Dispose() { listener.Stop(); }
}
