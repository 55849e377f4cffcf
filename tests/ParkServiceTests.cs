/*
 * Exercises the MIVAVIK park service through dependency injection, with the HTTP client's primary
 * handler replaced by a RecordingHandler so each test sees exactly what was posted and chooses the
 * reply. Build wires up the service and sets the shared image base. SentCar pulls the single car
 * out of the single recorded request. The tests check the request address, the car's JSON fields,
 * how the image is chosen, the fixed failure result, which reply codes are retried, and that
 * binding and status updates make no call.
 */
using System.Net;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using VelraTro.Security.Model;
using VelraTro.Security.Upstream.Abstractions.Extensions;
using Xunit;

namespace VelraTro.Security.Upstream.MIVAVIK.Tests
{
    public class ParkServiceTests
    {
        private readonly AuthInfo _auth = new AuthInfo { EndPoint = "http://upstream.test" };

        private static IUpstreamParkService Build(RecordingHandler handler)
        {
            // ImageBaseUri is static and shared by every service built, so each Build resets it;
            // the trailing slash keeps "park/" when a name is joined to it, as the expected docId
            // shows.
            ImageExtensions.ImageBaseUri = "http://images.test/park/";
            var builder = WebApplication.CreateBuilder();
            builder.Services.AddMIVAVIK();
            // Routes the client named MIVAVIK through the recording handler; every assertion on
            // handler.Requests relies on the service sending through that name.
            builder.Services.AddHttpClient("MIVAVIK").ConfigurePrimaryHttpMessageHandler(() => handler);
            return builder.Build().Services.GetRequiredService<IUpstreamParkService>();
        }

        private static JsonElement SentCar(RecordingHandler handler)
        {
            var sent = Assert.Single(handler.Requests);
            // Both Assert.Single calls fail the test unless exactly one request was sent and its
            // PList holds exactly one car.
            return Assert.Single(JsonDocument.Parse(sent.Body).RootElement.GetProperty("PList").EnumerateArray());
        }

        [Fact]
        public async Task PushVehicle_PostsTheCarAndReturnsTheReply()
        {
            var handler = new RecordingHandler(HttpStatusCode.OK, "{\"message\":\"ok\",\"status\":7,\"success\":true}");
            var request = new PushVehicleItemRequest { License = "粤B12345", Channel = "东门", LiftTime = new DateTime(2026, 12, 13, 8, 5, 9), VehicleHeadName = " head.jpg ", VehicleBodyName = "body.jpg" };

            var result = await Build(handler).PushVehicleAsync(request, _auth);

            Assert.Equal("http://upstream.test/receive-http/car/basicInfo", handler.Requests[0].Uri.ToString());
            var car = SentCar(handler);
            Assert.Equal("粤B12345", car.GetProperty("carId").GetString());
            Assert.Equal("东门", car.GetProperty("exitName").GetString());
            // Single-digit hour, minute and second are zero-padded, so 8:05:09 is sent as
            // 08:05:09.
            Assert.Equal("2026-12-13 08:05:09", car.GetProperty("travelTime").GetString());
            // The padded head name " head.jpg " is expected to arrive trimmed and joined to the
            // image base.
            Assert.Equal("http://images.test/park/head.jpg", car.GetProperty("docId").GetString());
            // The numeric status 7 comes back as the string Code "7".
            Assert.Equal(("7", true, "ok"), (result.Code, result.IsSuccessful, result.Message));
        }

        /// <summary>
        /// A null or blank head falls back to the body image; if the body is blank too, its raw
        /// name, here a single space, is sent as docId without the base address.
        /// </summary>
        [Theory]
        [InlineData(" ", "body.jpg", "http://images.test/park/body.jpg")]
        [InlineData(null, " ", " ")]
        public async Task PushVehicle_TakesTheBodyImageWithoutAHeadImageAndLeavesAnEmptyName(string head, string body, string docId)
        {
            var handler = new RecordingHandler(HttpStatusCode.OK, "{}");

            await Build(handler).PushVehicleAsync(new PushVehicleItemRequest { License = "A1", VehicleHeadName = head, VehicleBodyName = body }, _auth);

            Assert.Equal(docId, SentCar(handler).GetProperty("docId").GetString());
        }

        [Fact]
        public async Task PushVehicle_FailsWithoutARequestOrAJsonReply()
        {
            var handler = new RecordingHandler(HttpStatusCode.OK, "");
            var service = Build(handler);

            foreach (var request in new[] { null, new PushVehicleItemRequest { License = "A1" } })
            {
                var result = await service.PushVehicleAsync(request, _auth);
                Assert.Equal(("00001", false, "请求失败"), (result.Code, result.IsSuccessful, result.Message));
            }

            // Only the non-null request reached the handler; the null one fails before any send,
            // while the empty non-JSON reply gives the same fixed result.
            Assert.Single(handler.Requests);

            // An HTML error page with status 501 gives the same fixed failure.
            var errorPage = await Build(new RecordingHandler(HttpStatusCode.NotImplemented, "<html>501 Not Implemented</html>")).PushVehicleAsync(new PushVehicleItemRequest { License = "A1" }, _auth);
            Assert.Equal(("00001", false, "请求失败"), (errorPage.Code, errorPage.IsSuccessful, errorPage.Message));
        }

        /// <summary>
        /// A retried status makes four sends in all, the first plus three more; 400 and 501 stop
        /// after one.
        /// </summary>
        [Theory]
        [InlineData(HttpStatusCode.ServiceUnavailable, 4)]
        [InlineData(HttpStatusCode.NotFound, 4)]
        [InlineData(HttpStatusCode.BadRequest, 1)]
        [InlineData(HttpStatusCode.NotImplemented, 1)]
        public async Task PushVehicle_RetriesOnlyTheListedCodes(HttpStatusCode status, int calls)
        {
            var handler = new RecordingHandler(status, "");

            await Build(handler).PushVehicleAsync(new PushVehicleItemRequest { License = "A1" }, _auth);

            Assert.Equal(calls, handler.Requests.Count);
        }

        [Fact]
        public async Task BindAndUpdateStatus_SucceedWithoutAnUpstreamCall()
        {
            var handler = new RecordingHandler(HttpStatusCode.OK, "");
            var service = Build(handler);

            Assert.True(await service.BindDeviceAsync(new BindDeviceRequest(), _auth));
            Assert.True(await service.UpdateStatusAsync(new PushParkStatusRequest(), _auth));
            // Both methods report success even though the handler recorded no request.
            Assert.Empty(handler.Requests);
        }
    }
}
