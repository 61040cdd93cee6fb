// Stand-in for the Unity engine's WWW request: a real HTTP GET through the framework's HttpClient,
// which takes the environment's http_proxy setting.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        readonly Task request;

        public string text { get; private set; } = "";

        // Null on success.
        public string error { get; private set; }

        public bool isDone => request.IsCompleted;

        public WWW(string url)
        {
            request = Get(url);
        }

        async Task Get(string url)
        {
            try
            {
                using var client = new HttpClient();
                using var response = await client.GetAsync(url);
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }
}
