// Plain stand-in for the Unity engine's WWW, written for this project (no renderer, no real physics engine).
using System;
using System.Buffers.Binary;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
	// An HTTP GET through HttpClient, through the proxy that http_proxy names when the request starts.
	public class WWW : IDisposable {
		readonly Task<(byte[] body, string error)> request;
		readonly CancellationTokenSource cancel = new CancellationTokenSource();

		public WWW(string url) { request = Get(url, cancel.Token); }

		static async Task<(byte[], string)> Get(string url, CancellationToken token) {
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			var handler = new HttpClientHandler();
			if (!string.IsNullOrEmpty(proxy))
				handler.Proxy = new WebProxy(proxy);
			using var client = new HttpClient(handler);
			try {
				using HttpResponseMessage r = await client.GetAsync(url, token);
				byte[] body = await r.Content.ReadAsByteArrayAsync(token);
				return (body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
			} catch (Exception e) {
				return (new byte[0], e.Message);
			}
		}

		public bool isDone => request.IsCompleted;
		public string error => request.Result.error;
		public byte[] bytes => request.Result.body;
		public string text => Encoding.UTF8.GetString(bytes);

		// Sets the texture's size from the PNG's IHDR chunk.
		public void LoadImageIntoTexture(Texture2D tex) {
			byte[] b = bytes;
			if (b.Length < 24 || Encoding.ASCII.GetString(b, 1, 3) != "PNG")
				return;
			tex.width = BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(16));
			tex.height = BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(20));
		}

		// Stops the request if it is still running.
		public void Dispose() => cancel.Cancel();

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}
}
