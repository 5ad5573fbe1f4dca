using System.Net.Http;

namespace SyroRex.Services.DynamicContentService
{
    /// <summary>Gives the HTTP clients for web content; the platform implements it.</summary>
    public interface IHttpClientFactory
    {
        HttpClient CreateClient();
    }
}
