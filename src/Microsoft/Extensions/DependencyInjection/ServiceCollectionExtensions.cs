/*
 * Adds the MIVAVIK upstream park service to dependency injection. A named HttpClient gets a retry
 * handler for selected status codes, and ParkService is bound to IUpstreamParkService. ParkService
 * creates its clients under that same name, so its posts pass through the retry policy.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using VelraTro.Model;
using VelraTro.Security.Model;
using VelraTro.Security.Upstream.Abstractions.Extensions;
using VelraTro.Security.Upstream.MIVAVIK;
using VelraTro.Security.Upstream.MIVAVIK.Model;
using Microsoft.Extensions.DependencyInjection;
using Polly;
using Polly.Extensions.Http;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Besides the timeout and server-error codes, 404 is listed, so a not-found reply is
        /// retried as well.
        /// </summary>
        private static readonly HttpStatusCode[] httpStatusCodesWorthRetrying = new HttpStatusCode[] {
            HttpStatusCode.NotFound, // 404
            HttpStatusCode.RequestTimeout, // 408
            HttpStatusCode.InternalServerError, // 500
            HttpStatusCode.BadGateway, // 502
            HttpStatusCode.ServiceUnavailable, // 503
            HttpStatusCode.GatewayTimeout // 504
        };

        /// <exclude />
        public static IServiceCollection AddMIVAVIK(this IServiceCollection services)
        {
            // The policy handles results only, not exceptions. It allows three retries after the
            // first try, waiting 100, 200 and then 300 ms. If the last reply still matches, that
            // reply is returned.
            services.AddHttpClient(ParkService.ProviderName)
                .AddPolicyHandler(Policy
                    .HandleResult<HttpResponseMessage>(response => httpStatusCodesWorthRetrying.Contains(response.StatusCode))
                    .WaitAndRetryAsync(3, retryAttempt => TimeSpan.FromMilliseconds(100 * retryAttempt)));

            // Transient, so each resolution builds a new ParkService.
            services.AddTransient<IUpstreamParkService, ParkService>();

            return services;
        }
    }
}
