// Stand-in for UnityEngine.WWW and WWWForm: real HTTP (see Web.cs); a WWW is done only on the frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's WWW, this has no text, Dispose or form-posting constructor.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        float got;
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public float progress { get { return isDone ? 1f : got; } }
        public override bool keepWaiting { get { return !isDone; } }

        // A fresh texture made from the downloaded image each time it is read (8x8 when the data is no image).
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(8, 8);
                if (bytes != null) t.LoadImage(bytes);
                return t;
            }
        }

        public WWW(string url)
        {
            Web.Send("GET", url, null, null, p => got = p, (r, e) =>
            {
                if (e != null) error = e.GetBaseException().Message;
                else
                {
                    bytes = r.body;
                    if (r.status >= 400) error = r.status + " " + r.reason;
                }
                isDone = true;
            });
        }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<(string name, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();
        readonly string boundary = "StandInBoundary" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            files.Add((fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        // url-encoded while the form has only text fields, multipart once it holds binary data.
        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = files.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=" + boundary;
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                if (files.Count == 0)
                {
                    List<string> parts = new List<string>();
                    foreach (KeyValuePair<string, string> f in fields) parts.Add(WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value));
                    return Encoding.UTF8.GetBytes(string.Join("&", parts));
                }
                MemoryStream ms = new MemoryStream();
                Action<string> put = s => { byte[] b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); };
                foreach (KeyValuePair<string, string> f in fields)
                    put("--" + boundary + "\r\nContent-Type: text/plain; charset=\"utf-8\"\r\nContent-disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
                foreach (var f in files)
                {
                    put("--" + boundary + "\r\nContent-Type: " + f.mime + "\r\nContent-disposition: form-data; name=\"" + f.name + "\"; filename=\"" + f.file + "\"\r\n\r\n");
                    ms.Write(f.data, 0, f.data.Length);
                    put("\r\n");
                }
                put("--" + boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }
}
