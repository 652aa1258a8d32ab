/*
 * Declares a contract that supplies an HttpClientHandler through one get-only property.
 */
namespace GarnoLio.Core.ServiceInterface
{
    using System.Net.Http;

    public interface IHttpClientUtils
    {
        HttpClientHandler HttpClientHandlerWithAutomaticDecompression { get; }
    }
}
