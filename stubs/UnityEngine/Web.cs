// Stand-in for Unity's web requests: WWW and UnityEngine.Networking.UnityWebRequest make real HTTP
// GETs (HttpClient) and read file:// URLs. Both are yield instructions in coroutines; the frame
// that checks one waits for its answer, so runs are deterministic. Settings (class WebHosts):
// HostMap sends a URL's host name to a local address (UNITY_HOST_MAP="example.com=http://127.0.0.1:8123;other=..."),
// Timeout in seconds (UNITY_WEB_TIMEOUT, else 10). An unreachable host gives an error and no text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class WebHosts
    {
        /// <summary>Host name of a URL -> local base address (scheme, host, port) that answers for it.</summary>
        public static readonly Dictionary<string, string> HostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public static double Timeout = 10;

        static WebHosts() { Load(); Host.Resets.Add(Load); }

        static void Load()
        {
            HostMap.Clear();
            foreach (var pair in (Environment.GetEnvironmentVariable("UNITY_HOST_MAP") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) HostMap[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
            }
            Timeout = double.TryParse(Environment.GetEnvironmentVariable("UNITY_WEB_TIMEOUT"), System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out var t) ? t : 10;
        }

        internal sealed class Answer
        {
            public byte[] data = new byte[0];
            public long code;
            public string error;
        }

        internal static Task<Answer> Get(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
                return Task.FromResult(new Answer { error = "Malformed URL" });
            if (uri.IsFile)
            {
                try { return Task.FromResult(new Answer { data = File.ReadAllBytes(uri.LocalPath), code = 200 }); }
                catch (Exception) { return Task.FromResult(new Answer { error = "Cannot connect to destination host" }); }
            }
            if (HostMap.TryGetValue(uri.Host, out string local))
                uri = new Uri(local.TrimEnd('/') + uri.PathAndQuery);
            double timeout = Timeout;
            return Task.Run(async () =>
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeout) })
                {
                    try
                    {
                        using (var response = await client.GetAsync(uri))
                        {
                            var answer = new Answer { data = await response.Content.ReadAsByteArrayAsync(), code = (long)response.StatusCode };
                            if (!response.IsSuccessStatusCode) answer.error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                            return answer;
                        }
                    }
                    catch (TaskCanceledException) { return new Answer { error = "Request timeout" }; }
                    catch (HttpRequestException e) when (e.InnerException is SocketException s && s.SocketErrorCode == SocketError.HostNotFound)
                    {
                        return new Answer { error = "Cannot resolve destination host" };
                    }
                    catch (Exception) { return new Answer { error = "Cannot connect to destination host" }; }
                }
            });
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Task<WebHosts.Answer> request;
        public WWW(string url) { request = WebHosts.Get(url); }
        WebHosts.Answer Result { get { return request.GetAwaiter().GetResult(); } }
        public override bool keepWaiting { get { request.Wait(); return false; } }
        public string text { get { return Encoding.UTF8.GetString(Result.data); } }
        public string error { get { return Result.error; } }
        public Texture2D texture { get { var t = new Texture2D(); t.LoadEncoded(Result.data); return t; } }
        /// <summary>
        /// Dispose does nothing in this stub, whereas Unity's Dispose frees the resources of the
        /// request.
        /// </summary>
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal Func<byte[]> data;
        public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data()); } }
    }
    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task request;
        public override bool isDone { get { request.Wait(); return true; } }
    }

    public class UnityWebRequest : IDisposable
    {
        Task<WebHosts.Answer> request;
        public string url { get; set; }
        public DownloadHandler downloadHandler { get; set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { url = uri, downloadHandler = new DownloadHandlerBuffer() };
        }
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            request = WebHosts.Get(url);
            if (downloadHandler != null) downloadHandler.data = () => request.GetAwaiter().GetResult().data;
            return new UnityWebRequestAsyncOperation { request = request };
        }
        public string error { get { return request == null ? null : request.GetAwaiter().GetResult().error; } }
        /// <summary>
        /// Dispose does nothing here, whereas Unity's UnityWebRequest.Dispose releases the request
        /// and its download handler.
        /// </summary>
        public void Dispose() { }
    }
}
