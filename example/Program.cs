// The back end's part: registers the provider, gives it the image base address, then binds, pushes
// each vehicle read from standard input (license,channel,liftTime,headImage,bodyImage) and updates
// the status.
using VelraTro.Security.Model;
using VelraTro.Security.Upstream.Abstractions.Extensions;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("System.Net.Http", LogLevel.Warning);
builder.Services.AddMIVAVIK();
ImageExtensions.ImageBaseUri = builder.Configuration["ImageBaseUri"];
var app = builder.Build();

var service = app.Services.GetRequiredService<IUpstreamParkService>();
var auth = new AuthInfo { EndPoint = builder.Configuration["EndPoint"] };

Console.WriteLine($"bind: {await service.BindDeviceAsync(new BindDeviceRequest(), auth)}");

string line;
while ((line = Console.ReadLine()) != null)
{
    var fields = line.Split(',');
    var request = new PushVehicleItemRequest
    {
        License = fields[0],
        Channel = fields[1],
        LiftTime = DateTime.Parse(fields[2]),
        VehicleHeadName = fields[3],
        VehicleBodyName = fields[4],
    };
    var result = await service.PushVehicleAsync(request, auth);
    Console.WriteLine($"{request.License}: {result.Code} {result.IsSuccessful} {result.Message}");
}

Console.WriteLine($"status: {await service.UpdateStatusAsync(new PushParkStatusRequest(), auth)}");
