// Stand-in for UnityEngine.WWW and WWWForm (engine): real HTTP with HttpClient, started at construction
// (GET, or POST with a form or bytes), timing out after 10 s. When GAME_SERVER (e.g. http://127.0.0.1:8089) is
// set, it replaces the scheme, host and port of every request (path and query kept). While a request is in
// flight, each frame waits up to one frame of real time for it (Engine.Frame), so game time keeps pace.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly StringBuilder m_Body = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (m_Body.Length > 0) m_Body.Append('&');
            m_Body.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value));
        }

        public byte[] data { get { return Encoding.UTF8.GetBytes(m_Body.ToString()); } }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static readonly List<Task> s_Pending = new List<Task>();

        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }

        public WWW(string url, byte[] postData)
        {
            Task task = Run(url, postData);
            lock (s_Pending) s_Pending.Add(task);
        }

        public bool isDone { get { return m_Done; } }
        public string error { get { return m_Done ? m_Error : null; } }
        public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }

        static string MapUrl(string url)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server)) return url;
            return new Uri(server).GetLeftPart(UriPartial.Authority) + new Uri(url).PathAndQuery;
        }

        async Task Run(string url, byte[] postData)
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, MapUrl(url));
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                using (HttpResponseMessage response = await s_Client.SendAsync(request, m_Cancel.Token).ConfigureAwait(false))
                {
                    m_Bytes = await response.Content.ReadAsByteArrayAsync(m_Cancel.Token).ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            finally
            {
                m_Done = true;
            }
        }

        /// <summary>Waits until a request in flight ends, at most seconds of real time.</summary>
        internal static void WaitPending(float seconds)
        {
            Task[] pending;
            lock (s_Pending)
            {
                s_Pending.RemoveAll(t => t.IsCompleted);
                pending = s_Pending.ToArray();
            }
            if (pending.Length > 0) Task.WaitAny(pending, TimeSpan.FromSeconds(seconds));
        }

        /// <summary>Aborts the request if it is still in flight.</summary>
        public void Dispose() { m_Cancel.Cancel(); }
    }
}
