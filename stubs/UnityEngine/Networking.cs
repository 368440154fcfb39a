// Stand-in for Unity's UnityWebRequest: a real HTTP GET. The setting WEB_HOST (for example
// http://127.0.0.1:8080) replaces the URL's scheme and host, so that requests reach this machine only;
// without it, no request is sent and the result is a network error.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        readonly string url;

        UnityWebRequest(string url)
        {
            this.url = url;
        }

        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        // The request completes before this returns, so the coroutine goes on in the next frame.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            string host = Environment.GetEnvironmentVariable("WEB_HOST");
            isNetworkError = true;
            if (!string.IsNullOrEmpty(host))
            {
                string target = host.TrimEnd('/') + new Uri(url).PathAndQuery;
                try
                {
                    using (HttpResponseMessage response = client.GetAsync(target).GetAwaiter().GetResult())
                    {
                        isNetworkError = false;
                        isHttpError = (int)response.StatusCode >= 400;
                    }
                }
                catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
                {
                    Debug.Log("GET " + target + " failed: " + e.Message);
                }
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }
    }
}
