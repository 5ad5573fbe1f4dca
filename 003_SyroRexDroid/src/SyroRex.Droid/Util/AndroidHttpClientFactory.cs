using System;
using System.Net.Http;
using SyroRex.Services.DynamicContentService;

namespace SyroRex.Droid.Util
{
    /// <summary>
    /// HTTP clients for the web content; relative addresses resolve against the content server, which the
    /// environment variable SYROREX_CONTENT_URL sets.
    /// </summary>
    public class AndroidHttpClientFactory : IHttpClientFactory
    {
        public const string ContentUrlVariable = "SYROREX_CONTENT_URL";
        private const string DefaultContentUrl = "http://localhost:5080/";
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        public HttpClient CreateClient()
        {
            string contentUrl = Environment.GetEnvironmentVariable(ContentUrlVariable);
            return new HttpClient
            {
                BaseAddress = new Uri(string.IsNullOrEmpty(contentUrl) ? DefaultContentUrl : contentUrl),
                Timeout = Timeout
            };
        }
    }
}
