// Stand-in for the UnityHTTP plug-in (Request/Response): real HTTP (see Web.cs), the callback on the frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace UnityHTTP
{
    /// <summary>
    /// Only the body is kept here, whereas the plug-in's Response also carries the status code,
    /// message and headers.
    /// </summary>
    public class Response
    {
        public byte[] bytes;
        public string Text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
    }

    public class Request
    {
        public string method;
        public Uri uri;
        public Stream byteStream;
        public Response response;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Request(string method, string uri)
        {
            this.method = method.ToUpperInvariant();
            this.uri = new Uri(uri);
        }

        public Request(string method, string uri, WWWForm form) : this(method, uri)
        {
            byteStream = new MemoryStream(form.data);
            foreach (KeyValuePair<string, string> h in form.headers) AddHeader(h.Key, h.Value);
        }

        // A later header of the same name replaces the earlier one.
        public void AddHeader(string name, string value) { headers[name] = value; }

        public void Send(Action<Request> callback)
        {
            byte[] body = null;
            if (byteStream != null) { MemoryStream ms = new MemoryStream(); byteStream.CopyTo(ms); body = ms.ToArray(); }
            Web.Send(method, uri.AbsoluteUri, body, headers, null, (r, e) =>
            {
                if (e != null)
                {
                    Engine.Write("UnityHTTP: " + method + " " + uri + " failed: " + e.GetBaseException().Message);
                    return;
                }
                response = new Response { bytes = r.body };
                if (callback != null) callback(this);
            });
        }
    }
}
