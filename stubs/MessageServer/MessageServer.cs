// Stand-in for the studio's message server, which cannot be had: real HTTP on a loopback port,
// serving the status text (oMessageStatus.php) and the promo images from a folder (www/ by
// default). The game asks the studio's own address, so the host reaches this server as its proxy:
// HTTP_PROXY=http://127.0.0.1:PORT. The last part of a requested path names the file; a missing
// file answers 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class MessageServer
{
	TcpListener listener;
	readonly string folder;

	public int Port { get; private set; }

	public MessageServer(string folder, int port)
	{
		this.folder = folder;
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (SocketException) { return; }
			catch (ObjectDisposedException) { return; }
			using (client) Answer(client.GetStream());
		}
	}

	void Answer(NetworkStream stream)
	{
		var reader = new StreamReader(stream, Encoding.ASCII);
		var request = (reader.ReadLine() ?? "").Split(' ');
		while (!string.IsNullOrEmpty(reader.ReadLine())) { }
		string name = request.Length > 1 ? Path.GetFileName(new Uri(new Uri("http://localhost/"), request[1]).AbsolutePath) : "";
		string file = Path.Combine(folder, name);
		bool found = name.Length > 0 && File.Exists(file);
		byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
		Console.WriteLine("GET " + name + (found ? " 200" : " 404"));
		var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head, 0, head.Length);
		stream.Write(body, 0, body.Length);
	}

	/// <summary>dotnet run --project stubs/MessageServer -- [PORT] [FOLDER]</summary>
	public static void Main(string[] args)
	{
		string folder = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "www");
		var server = new MessageServer(folder, args.Length > 0 ? int.Parse(args[0]) : 8081);
		Console.WriteLine("message server on 127.0.0.1:" + server.Port + ", serving " + folder);
		Thread.Sleep(Timeout.Infinite);
	}
}
