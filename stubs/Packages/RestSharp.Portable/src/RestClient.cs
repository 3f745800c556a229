// Stands in for RestSharp.Portable's RestClient and IRestResponse, handing each request on to
// HttpClient.
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace RestSharp.Portable
{
    public interface IRestResponse
    {
        HttpStatusCode StatusCode { get; }
        byte[] RawBytes { get; }
    }

    public class RestResponse : IRestResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public byte[] RawBytes { get; set; }
    }

    public class RestClient : IDisposable
    {
        private readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Resources are resolved against baseUrl, so a base ending in '/' keeps its last segment.
        /// </summary>
        public RestClient(string baseUrl)
        {
            BaseUrl = new Uri(baseUrl);
        }

        public Uri BaseUrl { get; }

        /// <summary>
        /// When false, a status outside 2xx throws HttpRequestException; when true it comes back
        /// as a response.
        /// </summary>
        public bool IgnoreResponseStatusCode { get; set; }

        public async Task<IRestResponse> Execute(IRestRequest request, CancellationToken cancellationToken)
        {
            // Only this stub's RestRequest gets through; any other IRestRequest fails the cast
            // with InvalidCastException, whereas RestSharp.Portable's RestClient works through the
            // IRestRequest interface.
            var restRequest = (RestRequest)request;
            var message = new HttpRequestMessage(restRequest.Method, new Uri(BaseUrl, restRequest.Resource));
            foreach (var header in restRequest.Headers)
            {
                message.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            if (restRequest.FileBytes != null)
            {
                var content = new MultipartFormDataContent();
                foreach (var field in restRequest.FormFields)
                {
                    content.Add(new StringContent(field.Value), field.Key);
                }
                var file = new ByteArrayContent(restRequest.FileBytes);
                file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                content.Add(file, restRequest.FileParameter, restRequest.FileName);
                message.Content = content;
            }
            else if (restRequest.Body != null)
            {
                message.Content = new StringContent(JsonConvert.SerializeObject(restRequest.Body), Encoding.UTF8, "application/json");
            }

            using (var response = await httpClient.SendAsync(message, cancellationToken).ConfigureAwait(false))
            {
                if (!IgnoreResponseStatusCode)
                {
                    response.EnsureSuccessStatusCode();
                }
                return new RestResponse
                {
                    StatusCode = response.StatusCode,
                    RawBytes = await response.Content.ReadAsByteArrayAsync(cancellationToken).ConfigureAwait(false)
                };
            }
        }

        public void Dispose()
        {
            httpClient.Dispose();
        }
    }
}
