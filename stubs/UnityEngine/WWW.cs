// Stand-in for the Unity engine (UnityEngine.WWW, WWWForm): reads real files (file://) at once and fetches
// http:// in the background on this machine; isDone turns true when the answer is in. Not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, byte[]>> fields = new List<KeyValuePair<string, byte[]>>();
        internal readonly List<KeyValuePair<string, byte[]>> files = new List<KeyValuePair<string, byte[]>>();

        public void AddBinaryData(string fieldName, byte[] contents) { files.Add(new KeyValuePair<string, byte[]>(fieldName, contents)); }
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, byte[]>(fieldName, System.Text.Encoding.UTF8.GetBytes(value))); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        internal HttpContent ToContent()
        {
            if (files.Count == 0)
            {
                List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
                foreach (KeyValuePair<string, byte[]> f in fields) pairs.Add(new KeyValuePair<string, string>(f.Key, System.Text.Encoding.UTF8.GetString(f.Value)));
                return new FormUrlEncodedContent(pairs);
            }
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (KeyValuePair<string, byte[]> f in fields) content.Add(new ByteArrayContent(f.Value), f.Key);
            foreach (KeyValuePair<string, byte[]> f in files) content.Add(new ByteArrayContent(f.Value), f.Key, f.Key + ".dat");
            return content;
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly Task task;
        byte[] m_Bytes;
        string m_Error;

        public string url { get; private set; }
        public bool isDone { get { return task == null || task.IsCompleted; } }
        /// <summary>
        /// This is only 0 or 1 here, while Unity reports the fraction downloaded in between.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }

        /// <summary>The answer's bytes; reading them before the answer is in waits for it.</summary>
        public byte[] bytes { get { Wait(); return m_Bytes; } }
        public string error { get { Wait(); return m_Error; } }
        public string text { get { byte[] b = bytes; return b == null ? "" : System.Text.Encoding.UTF8.GetString(b); } }
        public int size { get { byte[] b = bytes; return b == null ? 0 : b.Length; } }

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            if (url.StartsWith("file://"))
            {
                ReadFile(url.Substring(7));
                return;
            }
            if (!url.StartsWith("http://") && !url.StartsWith("https://"))
            {
                m_Error = "unsupported URL";
                return;
            }
            task = form == null ? Fetch(http.GetAsync(url)) : Fetch(http.PostAsync(url, form.ToContent()));
        }

        void ReadFile(string path)
        {
            if (!File.Exists(path) && File.Exists(Uri.UnescapeDataString(path))) path = Uri.UnescapeDataString(path);
            try
            {
                m_Bytes = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                m_Error = "Couldn't open file " + path + ": " + e.Message;
                m_Bytes = new byte[0];
            }
        }

        async Task Fetch(Task<HttpResponseMessage> request)
        {
            try
            {
                using (HttpResponseMessage resp = await request.ConfigureAwait(false))
                {
                    m_Bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.GetBaseException().Message;
                m_Bytes = new byte[0];
            }
        }

        void Wait()
        {
            // This blocks the calling thread until the request ends, while Unity raises an error
            // when the bytes are read before isDone.
            if (task != null && !task.IsCompleted) task.Wait();
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
        public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }

        /// <summary>
        /// This does nothing here, so a running request goes on, while Unity's Dispose aborts the
        /// download.
        /// </summary>
        public void Dispose() { }
    }
}
