// Stand-in for the game's score server: POST /games-score-fb/score_post.php prints the fields it received
// and answers 200; anything else is 404. Kestrel takes requests in proxy form, so a game run with
// http_proxy pointing here reaches it under the game's own URL.
WebApplication app = WebApplication.CreateBuilder(args).Build();

app.MapPost("/games-score-fb/score_post.php", async (HttpRequest request) =>
{
	IFormCollection form = await request.ReadFormAsync();
	Console.WriteLine("score received: email=" + form["email"] + " score=" + form["score"] + " imei=" + form["imei"] + " platform=" + form["platform"]);
	return Results.Ok();
});

app.Run();
