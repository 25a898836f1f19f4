// Stand-in for the engine's WWW and WWWForm: real GET/POST over one shared HttpClient (which honours
// http_proxy; while it is set, https addresses go as plain http) and file reads for file:// URLs and
// plain paths, each running as a task.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler()) { Timeout = TimeSpan.FromSeconds(30) };
        private static readonly List<WWW> s_Pending = new List<WWW>();
        private static readonly object s_Lock = new object();

        private readonly string m_Url;
        private Task m_Task;
        private bool m_Done;
        private byte[] m_Bytes;
        private string m_Error;

        public WWW(string url) : this(url, (WWWForm)null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            m_Url = url;
            if (form == null)
            {
                Begin(HttpMethod.Get, null, null);
            }
            else
            {
                string contentType;
                form.headers.TryGetValue("Content-Type", out contentType);
                Begin(HttpMethod.Post, form.data, contentType);
            }
        }

        public bool isDone
        {
            get { return m_Done; }
        }

        /// <summary>
        /// Unity reports the fraction downloaded so far; this stub gives only 0 before the frame
        /// loop marks the request done and 1 after.
        /// </summary>
        public float progress
        {
            get { return m_Done ? 1f : 0f; }
        }

        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public string data
        {
            get { return text; }
        }

        // A new texture of the downloaded PNG's size, or a blank 1x1 texture.
        public Texture2D texture
        {
            // JPG data, which Unity decodes here, also gives the blank 1x1 texture in this stub,
            // because LoadImage reads only PNG headers.
            get
            {
                Texture2D tex = new Texture2D(1, 1);
                tex.LoadImage(bytes);
                return tex;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (tex != null)
            {
                tex.LoadImage(bytes);
            }
        }

        /// <summary>
        /// Unity's Dispose aborts a download that is still running; here it does nothing, so the
        /// task runs on and Internal_WaitPending still waits for it.
        /// </summary>
        public void Dispose()
        {
        }

        // Called by the frame loop at the start of each frame: blocks until every WWW started so far has
        // finished (at most 30 seconds), then marks them done, so a WWW started in one frame is done in the next.
        internal static void Internal_WaitPending()
        {
            WWW[] pending;
            lock (s_Lock)
            {
                pending = s_Pending.ToArray();
            }
            if (pending.Length == 0)
            {
                return;
            }
            Task[] tasks = new Task[pending.Length];
            for (int i = 0; i < pending.Length; i++)
            {
                tasks[i] = pending[i].m_Task;
            }
            Task.WaitAll(tasks, TimeSpan.FromSeconds(30));
            lock (s_Lock)
            {
                foreach (WWW www in pending)
                {
                    if (www.m_Task.IsCompleted)
                    {
                        www.m_Done = true;
                        s_Pending.Remove(www);
                    }
                }
            }
        }

        private void Begin(HttpMethod method, byte[] body, string contentType)
        {
            string u = m_Url ?? "";
            bool isHttp = u.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                || u.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
            if (isHttp && !Host.Online)
            {
                Finish(null, "Could not resolve host: " + HostOf(u));
                m_Done = true;
                return;
            }
            if (!isHttp && u.Contains("://") && !u.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                Finish(null, "Unsupported URL: " + u);
                m_Done = true;
                return;
            }
            m_Task = isHttp ? Task.Run(() => Fetch(method, body, contentType)) : Task.Run(() => ReadFile(u));
            lock (s_Lock)
            {
                s_Pending.Add(this);
            }
        }

        private async Task Fetch(HttpMethod method, byte[] body, string contentType)
        {
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(method, Sent(m_Url)))
                {
                    if (body != null)
                    {
                        request.Content = new ByteArrayContent(body);
                        if (contentType != null)
                        {
                            request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
                        }
                    }
                    using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
                    {
                        byte[] content = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        int status = (int)response.StatusCode;
                        Finish(content, status >= 400 ? status + " " + response.ReasonPhrase : null);
                    }
                }
            }
            catch (Exception e)
            {
                Finish(null, e.Message);
            }
        }

        // The server stand-in has no TLS: while http_proxy points at it, an https address goes to it as plain http.
        private static string Sent(string u)
        {
            bool proxied = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy"));
            return proxied && u.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ? "http://" + u.Substring("https://".Length) : u;
        }

        private void ReadFile(string u)
        {
            string path = u;
            if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                path = Uri.UnescapeDataString(path.Substring("file://".Length));
            }
            try
            {
                Finish(File.ReadAllBytes(path), null);
            }
            catch (Exception)
            {
                Finish(null, "Couldn't open file " + path);
            }
        }

        // Runs on the request's task; isDone turns true when the frame loop has seen the task end.
        private void Finish(byte[] content, string errorText)
        {
            m_Bytes = content;
            m_Error = errorText;
        }

        private static string HostOf(string u)
        {
            Uri uri;
            return Uri.TryCreate(u, UriKind.Absolute, out uri) ? uri.Host : u;
        }
    }

    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get { return UrlEncoded(); }
        }

        private byte[] UrlEncoded()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> field in m_Fields)
            {
                if (sb.Length > 0)
                {
                    sb.Append('&');
                }
                sb.Append(Uri.EscapeDataString(field.Key)).Append('=').Append(Uri.EscapeDataString(field.Value));
            }
            return Encoding.UTF8.GetBytes(sb.ToString());
        }
    }
}
