// Stand-in for Unity's networking core: real HTTP through HttpClient (its DefaultProxy, i.e. http_proxy), results on the frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal static class Web
    {
        static HttpClient client;
        static IWebProxy clientProxy;
        static int pending;

        // Requests still on the wire (the Driver lets them land before the next frame).
        public static int Pending { get { return Volatile.Read(ref pending); } }

        static HttpClient Client
        {
            get
            {
                lock (typeof(Web))
                {
                    IWebProxy p = HttpClient.DefaultProxy;
                    if (client == null || p != clientProxy)
                    {
                        client = new HttpClient(new SocketsHttpHandler { Proxy = p, UseProxy = true });
                        clientProxy = p;
                    }
                    return client;
                }
            }
        }

        public sealed class Result { public int status; public string reason; public byte[] body; }

        // Sends on a worker; done(result, error) runs on the frame loop (Engine.Post).
        public static void Send(string method, string url, byte[] body, IEnumerable<KeyValuePair<string, string>> headers,
            Action<float> progress, Action<Result, Exception> done)
        {
            Interlocked.Increment(ref pending);
            Task.Run(async () =>
            {
                Result r = null; Exception err = null;
                try { r = await Fetch(method, new Uri(url), body, headers, progress); }
                catch (Exception e) { err = e is AggregateException ? e.InnerException : e; }
                Engine.Post(() => done(r, err));
                Interlocked.Decrement(ref pending);
            });
        }

        static async Task<Result> Fetch(string method, Uri uri, byte[] body, IEnumerable<KeyValuePair<string, string>> headers, Action<float> progress)
        {
            if (uri.IsFile) return new Result { status = 200, reason = "OK", body = File.ReadAllBytes(uri.LocalPath) };
            HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(method), uri);
            if (body != null) req.Content = new ByteArrayContent(body);
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (req.Headers.TryAddWithoutValidation(h.Key, h.Value ?? "")) continue;
                    if (req.Content == null) req.Content = new ByteArrayContent(new byte[0]);
                    req.Content.Headers.Remove(h.Key);
                    req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value ?? "");
                }
            using (HttpResponseMessage resp = await Client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead))
            {
                long len = resp.Content.Headers.ContentLength ?? 0;
                MemoryStream ms = new MemoryStream();
                using (Stream s = await resp.Content.ReadAsStreamAsync())
                {
                    byte[] buf = new byte[16384];
                    int n;
                    while ((n = await s.ReadAsync(buf, 0, buf.Length)) > 0)
                    {
                        ms.Write(buf, 0, n);
                        if (len > 0 && progress != null) progress(Math.Min(0.99f, (float)ms.Length / len));
                    }
                }
                return new Result { status = (int)resp.StatusCode, reason = resp.ReasonPhrase, body = ms.ToArray() };
            }
        }
    }
}
