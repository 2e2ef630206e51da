// Stand-in for the Unity engine (not the engine itself): UnityWebRequest over HttpClient and file reads, WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fieldList = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fieldList.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public IEnumerable<KeyValuePair<string, string>> fields { get { return fieldList; } }
        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
        public string ToQueryString()
        {
            var sb = new StringBuilder();
            foreach (var kv in fieldList)
            {
                if (sb.Length > 0) sb.Append('&');
                sb.Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(kv.Value));
            }
            return sb.ToString();
        }
        public byte[] data { get { return Encoding.UTF8.GetBytes(ToQueryString()); } }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal volatile bool done;
        byte[] bytes;
        public bool isDone { get { return done; } }
        public byte[] data { get { return GetData(); } }
        public string text { get { return GetText(); } }
        protected virtual byte[] GetData() { return bytes; }
        protected virtual string GetText() { var d = GetData(); return d == null ? "" : Encoding.UTF8.GetString(d); }
        internal virtual void Receive(byte[] d, string url) { bytes = d; done = true; }
        internal void ClearForSend() { done = false; }
        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D tex;
        readonly bool readable;
        public DownloadHandlerTexture() : this(true) { }
        public DownloadHandlerTexture(bool readable) { this.readable = readable; }
        public Texture2D texture { get { return tex; } }
        internal override void Receive(byte[] d, string url)
        {
            if (d != null && d.Length > 0)
            {
                tex = new Texture2D(2, 2);
                tex.LoadImage(d, !readable);
            }
            else tex = null;
            base.Receive(d, url);
        }
    }

    public sealed class DownloadHandlerAudioClip : DownloadHandler
    {
        readonly string clipUrl;
        AudioClip clip;
        public DownloadHandlerAudioClip(string url, AudioType audioType) { clipUrl = url; }
        public DownloadHandlerAudioClip(Uri uri, AudioType audioType) : this(uri.ToString(), audioType) { }
        public AudioClip audioClip { get { return clip; } }
        internal override void Receive(byte[] d, string url)
        {
            // Any non-null payload gives an empty clip with zero samples, one channel and 44100
            // Hz, named after the URL. The bytes are never decoded, unlike Unity, which decodes
            // the downloaded audio into the clip.
            clip = d != null ? AudioClip.Create(clipUrl ?? url, 0, 1, 44100, false) : null;
            base.Receive(d, url);
        }
    }

    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public void Dispose() { }
    }
    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        public override bool isDone { get { return webRequest.isDone; } }
        public override float progress { get { return webRequest.downloadProgress; } }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST";

        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = Timeout.InfiniteTimeSpan };
        static readonly List<UnityWebRequest> inFlight = new List<UnityWebRequest>();

        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        Task task;
        DateTime waitUntil;
        UnityWebRequestAsyncOperation op;
        volatile bool done;
        byte[] resultBody; long resultCode; string resultError; Result resultKind;
        CancellationTokenSource cts;

        public string url { get; set; }
        public Uri uri { get { return new Uri(url); } set { url = value.ToString(); } }
        public string method { get; set; } = kHttpVerbGET;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public int timeout { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public bool isDone { get { return done; } }
        /// <summary>
        /// Progress here jumps from 0 straight to 1 on completion, while Unity reports fractional
        /// progress as bytes arrive.
        /// </summary>
        public float downloadProgress { get { return done ? 1f : 0f; } }

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(Uri uri) { url = uri.ToString(); }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(),
                new UploadHandlerRaw(formData?.data ?? new byte[0]) { contentType = "application/x-www-form-urlencoded" });
        }
        public static UnityWebRequest Post(string uri, string postData)
        {
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(),
                new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? "")) { contentType = "application/x-www-form-urlencoded" });
        }
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            var f = new WWWForm();
            foreach (var kv in formFields) f.AddField(kv.Key, kv.Value);
            return Post(uri, f);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            done = false; result = Result.InProgress; error = null; responseCode = 0;
            downloadHandler?.ClearForSend();
            op = new UnityWebRequestAsyncOperation { webRequest = this };
            cts = new CancellationTokenSource();
            if (timeout > 0) cts.CancelAfter(TimeSpan.FromSeconds(timeout));
            string u = url; string m = method; byte[] body = uploadHandler?.data; string ctype = uploadHandler?.contentType;
            var hdrs = new Dictionary<string, string>(headers);
            var token = cts.Token;
            waitUntil = DateTime.UtcNow.AddSeconds(10);
            task = Task.Run(() => Run(u, m, body, ctype, hdrs, token));
            // The request stays in progress, with responseCode, error and the handler's data
            // unset, until the host's WaitAll finds its task finished and publishes the result.
            // Unity completes a request with no such host call.
            lock (inFlight) inFlight.Add(this);
            return op;
        }

        async Task Run(string u, string m, byte[] body, string ctype, Dictionary<string, string> hdrs, CancellationToken token)
        {
            try
            {
                var target = new Uri(u);
                if (target.IsFile)
                {
                    // "file:///" + an absolute path ("file:////tmp/x") names that path, as in Unity
                    string p = target.IsUnc ? "/" + target.Host + Uri.UnescapeDataString(target.AbsolutePath) : target.LocalPath;
                    if (File.Exists(p)) { resultBody = File.ReadAllBytes(p); resultCode = 200; resultKind = Result.Success; }
                    else { resultKind = Result.ConnectionError; resultError = "Cannot connect to destination host"; }
                    return;
                }
                using (var req = new HttpRequestMessage(new HttpMethod(m ?? "GET"), target))
                {
                    if (body != null)
                    {
                        req.Content = new ByteArrayContent(body);
                        if (!string.IsNullOrEmpty(ctype)) req.Content.Headers.TryAddWithoutValidation("Content-Type", ctype);
                    }
                    foreach (var kv in hdrs)
                        if (!req.Headers.TryAddWithoutValidation(kv.Key, kv.Value) && req.Content != null)
                        {
                            req.Content.Headers.Remove(kv.Key);
                            req.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                        }
                    using (var resp = await client.SendAsync(req, token).ConfigureAwait(false))
                    {
                        resultBody = await resp.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                        resultCode = (long)resp.StatusCode;
                        if (resultCode >= 400) { resultKind = Result.ProtocolError; resultError = "HTTP/1.1 " + resultCode + " " + resp.ReasonPhrase; }
                        else resultKind = Result.Success;
                    }
                }
            }
            catch (OperationCanceledException) { resultKind = Result.ConnectionError; resultError = cts != null && cts.IsCancellationRequested && aborted ? "Request aborted" : "Request timeout"; }
            catch (Exception) { resultKind = Result.ConnectionError; resultError = "Cannot connect to destination host"; }
        }
        volatile bool aborted;

        void Publish()
        {
            if (done) return;
            responseCode = resultCode; error = resultError; result = resultKind;
            downloadHandler?.Receive(resultBody, url);
            done = true;
            op?.Complete();
        }

        /// <summary>Host: waits (real time, up to 10 s from each request's start) for requests in flight, then makes the finished ones done.</summary>
        internal static void WaitAll()
        {
            List<UnityWebRequest> l;
            lock (inFlight) l = new List<UnityWebRequest>(inFlight);
            if (l.Count == 0) return;
            foreach (var r in l)
            {
                var left = r.waitUntil - DateTime.UtcNow;
                if (left > TimeSpan.Zero) try { r.task.Wait(left); } catch (AggregateException) { }
            }
            foreach (var r in l)
                if (r.task.IsCompleted)
                {
                    lock (inFlight) inFlight.Remove(r);
                    r.Publish();
                }
        }
        internal static void AbandonAll() { lock (inFlight) inFlight.Clear(); }

        public void Abort()
        {
            aborted = true;
            cts?.Cancel();
        }
        public void Dispose()
        {
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
        }
    }
}
