/*
 * Connects the upstream park-service interface to the MIVAVIK endpoint. Only vehicle pushes reach
 * the upstream. Each request becomes a single CarItem, which is posted as JSON to a fixed path
 * under the caller's endpoint, and the JSON reply is mapped to an UpstreamResult. Device binding
 * and status updates return true without any call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using VelraTro.Model;
using VelraTro.Security.Model;
using VelraTro.Security.Upstream.Abstractions.Extensions;
using VelraTro.Security.Upstream.MIVAVIK.Model;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace VelraTro.Security.Upstream.MIVAVIK
{
    /// <inheritdoc cref="IUpstreamParkService" />
    [Description("示例站点")]
    [Provider("MIVAVIK")]
    public class ParkService : IUpstreamParkService
    {
        /// <summary>
        /// Also used as the HttpClient name, which must match AddMIVAVIK for the retry handler to
        /// apply.
        /// </summary>
        internal const string ProviderName = "MIVAVIK";

        private readonly IHttpClientFactory _clientFactory;
        private readonly IServiceProvider _service;
        private readonly ILogger _logger;

        public ParkService(IHttpClientFactory clientFactory, IServiceProvider service, IWebHostEnvironment env, ILogger<ParkService> logger)
        {
            _clientFactory = clientFactory;
            _service = service;
            _logger = logger;
        }

        /// <exclude />
        public Task<bool> BindDeviceAsync(BindDeviceRequest request, AuthInfo auth)
        {
            // Succeeds without contacting the upstream.
            return Task.FromResult(true);
        }

        /// <exclude />
        public async Task<UpstreamResult> PushVehicleAsync(PushVehicleItemRequest request, AuthInfo auth)
        {
            // This result is returned unchanged when the request has no value or the reply body is
            // empty or not JSON.
            var result = new UpstreamResult { Code = "00001", IsSuccessful = false, Message = "请求失败" };

            if (request.HasVal())
            {
                var item = new CarItem();
                item.CarId = request.License;
                item.ExitName = request.Channel; // 出境关卡名称
                // Sent through CarItem.travelTime in yyyy-MM-dd HH:mm:ss form, because the
                // DateTime itself is ignored by JSON.
                item.TravelTime = request.LiftTime; // 出入境时间，格式为：yyyy-MM-dd HH:mm:ss
                item.TravelType = string.Empty; // 出入境类型
                item.DutyPerson = request.Channel; // 责任人
                // The head image name is used trimmed when it has a value; otherwise the body
                // image name is used untrimmed.
                item.DocId = request.VehicleHeadName.HasVal() ? request.VehicleHeadName.Trim() : request.VehicleBodyName; // 关联共有图片Id

                if (item.DocId.HasVal())
                {
                    // Only a DocId that has a value is turned into an absolute image URI.
                    item.DocId = item.DocId.ImageAbsoluteUri();
                }

                // The Uri constructor throws if EndPoint is not an absolute URI.
                var baseUri = new Uri(auth.EndPoint);

                var dto = new PushCarsRequest
                {
                    Items = new List<CarItem>() { item },
                };

                var jsonData = JsonConvert.SerializeObject(dto);

                var apiPath = "/receive-http/car/basicInfo";
                var httpContent = new StringContent(jsonData, Encoding.UTF8, "application/json");
                var uri = new Uri(baseUri, apiPath);
                var content = string.Empty;
                using (var client = _clientFactory.CreateClient(ProviderName))
                {
                    using (var response = await client.PostAsync(uri, httpContent))
                    {
                        // The body is read whatever the status code, so a JSON error reply still
                        // sets the result.
                        content = await response.Content.ReadAsStringAsync();
                    }
                }

                if (content.HasVal())
                {
                    try
                    {
                        var response = JsonConvert.DeserializeObject<ResultResponse>(content);

                        _logger.LogInformation($"上传车辆信息结果：{content}");

                        // The numeric Status becomes the string Code. The reply is logged only
                        // after it parses.
                        result = new UpstreamResult { Code = response.Status.ToString(), IsSuccessful = response.Success, Message = response.Message };
                    }
                    catch (JsonException)
                    {
                        // A body that is not the upstream's JSON, such as a gateway's error page,
                        // leaves the failure result as it is.
                    }
                }
            }

            return result;
        }

        /// <exclude />
        public Task<bool> UpdateStatusAsync(PushParkStatusRequest request, AuthInfo auth)
        {
            // Succeeds without contacting the upstream.
            return Task.FromResult(true);
        }
    }
}
