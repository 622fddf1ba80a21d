// Stand-in of Unity 4's WWW and WWWForm: a real HTTP GET (or a POST of the form as
// application/x-www-form-urlencoded) through HttpClient; "file://" URLs read the file. The
// player loop waits (real time, up to 30 s) for every request in flight
// before it resumes coroutines; a coroutine waiting on a WWW goes on in the frame after the one it
// asked in, as in Unity, so a request takes one frame of game time; isDone, error, text and bytes
// change only then, on the loop's thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

        public WWWForm() { }

        /// <summary>An empty field name is sent as "=value", so the server still gets the value.</summary>
        public void AddField(string fieldName, string value) =>
            m_fields.Add(new KeyValuePair<string, string>(fieldName ?? string.Empty, value ?? string.Empty));

        internal byte[] Encode()
        {
            var sb = new StringBuilder();
            foreach (var f in m_fields)
            {
                if (sb.Length > 0) sb.Append('&');
                sb.Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
            }
            return Encoding.UTF8.GetBytes(sb.ToString());
        }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient s_http = new HttpClient(new SocketsHttpHandler { UseProxy = false })
        {
            Timeout = Timeout.InfiniteTimeSpan,
        };

        sealed class Result
        {
            public byte[] Bytes;
            public string Error;
        }

        readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
        readonly Task<Result> m_task;
        readonly DateTime m_started = DateTime.UtcNow;
        bool m_done;
        string m_error;
        byte[] m_bytes = Array.Empty<byte>();
        Texture2D m_texture;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            m_task = Fetch(url, form?.Encode(), m_cancel.Token);
            Engine.RegisterWww(this);
        }

        static async Task<Result> Fetch(string url, byte[] body, CancellationToken token)
        {
            try
            {
                if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                    return File.Exists(path)
                        ? new Result { Bytes = await File.ReadAllBytesAsync(path, token).ConfigureAwait(false) }
                        : new Result { Error = "Couldn't open file " + path };
                }
                using var request = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (body != null)
                {
                    request.Content = new ByteArrayContent(body);
                    request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                using HttpResponseMessage response = await s_http.SendAsync(request, token).ConfigureAwait(false);
                byte[] bytes = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                return new Result { Bytes = bytes, Error = error };
            }
            catch (Exception e)
            {
                return new Result { Error = e.Message };
            }
        }

        /// <summary>Called by the player loop: waits for the answer, or fails the request with "timeout".</summary>
        internal void WaitDone(float timeoutSeconds)
        {
            if (m_done) return;
            TimeSpan left = m_started.AddSeconds(timeoutSeconds) - DateTime.UtcNow;
            if (left < TimeSpan.Zero) left = TimeSpan.Zero;
            if (m_task.Wait(left))
            {
                m_bytes = m_task.Result.Bytes ?? Array.Empty<byte>();
                m_error = m_task.Result.Error;
            }
            else
            {
                m_cancel.Cancel();
                m_error = "timeout";
            }
            m_done = true;
        }

        public bool isDone => m_done;

        /// <summary>Null on success; otherwise what went wrong (a non-2xx status is an error).</summary>
        public string error => m_error;

        public byte[] bytes => m_bytes;

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(m_bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public float progress => m_done ? 1f : 0f;

        public Texture2D texture
        {
            get
            {
                if (!m_done) return null;
                if (m_texture == null)
                {
                    m_texture = new Texture2D(2, 2);
                    m_texture.LoadImage(m_bytes);
                }
                return m_texture;
            }
        }

        public AssetBundle assetBundle => null;

        public void Dispose()
        {
            if (!m_done)
            {
                m_cancel.Cancel();
                m_done = true;
                m_error = "aborted";
            }
            Engine.ForgetWww(this);
        }
    }
}
