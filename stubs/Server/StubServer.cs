// Stand-in for the game's web servers: answers the proxy-style requests the game sends through http_proxy.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Server {
	public class StubServer {
		readonly TcpListener listener;
		readonly string wwwDir;

		public StubServer(int port, string wwwDir) {
			listener = new TcpListener(IPAddress.Loopback, port);
			this.wwwDir = wwwDir;
		}

		public int Port {
			get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
		}

		public void Start() {
			listener.Start();
			Task.Run(Accept);
		}

		public void Stop() {
			listener.Stop();
		}

		async Task Accept() {
			while (true) {
				TcpClient client;
				try {
					client = await listener.AcceptTcpClientAsync();
				}
				catch (Exception) {
					return;
				}
				_ = Task.Run(() => Serve(client));
			}
		}

		void Serve(TcpClient client) {
			using (client) {
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string[] request = reader.ReadLine().Split(' ');
				while (!string.IsNullOrEmpty(reader.ReadLine())) {
				}
				Uri uri = new Uri(new Uri("http://localhost/"), request[1]);
				string name = uri.Segments[uri.Segments.Length - 1];
				string path = Path.Combine(wwwDir, name);
				byte[] body = new byte[0];
				string status = "404 Not Found";
				bool get = request[0] == "GET";
				if (get && name == "send-mail-review.php") {
					PrintMail(uri.Query.TrimStart('?'));
					status = "200 OK";
				}
				else if (get && File.Exists(path)) {
					body = File.ReadAllBytes(path);
					status = "200 OK";
				}
				Console.WriteLine("[server] " + request[0] + " " + request[1] + " " + status);
				string head = "HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
				stream.Write(Encoding.ASCII.GetBytes(head));
				stream.Write(body);
			}
		}

		static void PrintMail(string query) {
			StringBuilder mail = new StringBuilder("[server] mail");
			foreach (string pair in query.Split('&')) {
				int eq = pair.IndexOf('=');
				if (eq > 0) mail.Append("\n  " + pair.Substring(0, eq) + ": " + WebUtility.UrlDecode(pair.Substring(eq + 1)));
			}
			Console.WriteLine(mail);
		}
	}
}
