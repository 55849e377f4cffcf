using System.Net;

namespace VelraTro.Security.Upstream.MIVAVIK.Tests
{
    /// <summary>
    /// Stands as the HTTP client's primary handler: keeps each request's address and body, and
    /// answers each with the same status and body.
    /// </summary>
    public class RecordingHandler : HttpMessageHandler
    {
        private readonly HttpStatusCode _status;
        private readonly string _reply;

        public RecordingHandler(HttpStatusCode status, string reply)
        {
            _status = status;
            _reply = reply;
        }

        public List<(Uri Uri, string Body)> Requests { get; } = new List<(Uri Uri, string Body)>();

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Requests.Add((request.RequestUri, await request.Content.ReadAsStringAsync(cancellationToken)));
            return new HttpResponseMessage(_status) { Content = new StringContent(_reply) };
        }
    }
}
