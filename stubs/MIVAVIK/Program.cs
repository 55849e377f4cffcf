// A stand-in for the MIVAVIK upstream server: it takes the cars that ParkService posts, checks and
// prints each one, and answers in the upstream's reply shape with what it worked out.
using System.Globalization;
using System.Text.Json;

var app = WebApplication.Create(args);

app.MapPost("/receive-http/car/basicInfo", (JsonElement body) =>
{
    var cars = body.GetProperty("PList").EnumerateArray().ToList();
    var wrong = 0;
    foreach (var car in cars)
    {
        Console.WriteLine($"car: {car.GetRawText()}");
        var carId = car.GetProperty("carId").GetString();
        var travelTime = car.GetProperty("travelTime").GetString();
        if (string.IsNullOrWhiteSpace(carId) || !DateTime.TryParseExact(travelTime, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
        {
            wrong++;
        }
    }

    return wrong == 0
        ? Results.Json(new { message = $"took {cars.Count} car(s)", status = 0, success = true })
        : Results.Json(new { message = $"{wrong} of {cars.Count} car(s) are wrong: each needs a carId and a travelTime as yyyy-MM-dd HH:mm:ss", status = 1, success = false }, statusCode: 400);
});

app.Run();
