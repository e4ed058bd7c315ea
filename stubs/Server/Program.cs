// The web servers' stand-in as a console program: Server PORT, runs until killed.
using System;
using System.IO;
using System.Threading;

namespace Server {
	public static class Program {
		public static void Main(string[] args) {
			int port = int.Parse(args[0]);
			string www = Path.Combine(AppContext.BaseDirectory, "www");
			new StubServer(port, www).Start();
			Console.WriteLine("[server] listening on 127.0.0.1:" + port + ", serving " + www);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
