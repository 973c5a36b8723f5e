// Stand-in for the Unity engine (UnityEngine.WWW, WWWForm): reads real files and HTTP on this machine. Not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, byte[]>> fields = new List<KeyValuePair<string, byte[]>>();
        public void AddBinaryData(string fieldName, byte[] contents) { fields.Add(new KeyValuePair<string, byte[]>(fieldName, contents)); }
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, byte[]>(fieldName, System.Text.Encoding.UTF8.GetBytes(value))); }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string url { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://"))
                {
                    bytes = File.ReadAllBytes(url.Substring(7));
                }
                else if (form == null)
                {
                    bytes = http.GetByteArrayAsync(url).GetAwaiter().GetResult();
                }
                else
                {
                    var content = new MultipartFormDataContent();
                    foreach (var f in form.fields) content.Add(new ByteArrayContent(f.Value), f.Key, f.Key);
                    var resp = http.PostAsync(url, content).GetAwaiter().GetResult();
                    bytes = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!resp.IsSuccessStatusCode) error = ((int)resp.StatusCode).ToString();
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            isDone = true;
        }

        public void Dispose() { }
    }
}
