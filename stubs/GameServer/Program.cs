// Stand-in for the game's server: keeps each user's kill and gold totals in memory, adds what the game posts to
// /users/{id}/kill and /users/{id}/gold, and answers with the user's record. Listens on 127.0.0.1 only, on the port
// given as its argument (5080 by default); the game reaches it through the http_proxy setting.
using System.Text.Json;

var users = new Dictionary<string, Dictionary<string, object>>();
var builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
var app = builder.Build();
app.MapPost("/users/{id}/{total:regex(^(kill|gold)$)}", async (string id, string total, HttpRequest request) =>
{
    string body = await new StreamReader(request.Body).ReadToEndAsync();
    int amount = int.Parse(JsonSerializer.Deserialize<Dictionary<string, string>>(body)[total]);
    string answer;
    lock (users)
    {
        if (!users.TryGetValue(id, out var user))
            users[id] = user = new Dictionary<string, object> { ["id"] = id, ["kill"] = 0, ["gold"] = 0 };
        user[total] = (int)user[total] + amount;
        answer = JsonSerializer.Serialize(user);
    }
    Console.WriteLine("POST " + request.Path + " " + body + " -> " + answer);
    return Results.Text(answer, "application/json");
});
app.Run("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "5080"));
