/*
 * Drives the result screen's buttons: the score submission with its email form, the menu and
 * restart buttons, the store's cancel path and filterString. The submission test points http_proxy
 * at loopback listeners it opens, so the game's request reaches them: one that answers once, one
 * already closed that refuses connections.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ResultScreenTests : GameTest
{
	static PostURL ResultScreen(UIManagerScript ui)
	{
		// The registration panel starts off screen; submit brings it in.
		PostURL post = ui.resultScreenPrefab.AddComponent<PostURL>();
		post.submitButton = Child<UIImageButton>("SubmitButton", ui.resultScreenPrefab).gameObject;
		post.menuButton = Child<UIImageButton>("MenuButton", ui.resultScreenPrefab).gameObject;
		post.Registration = new GameObject("Registration");
		UIManagerScript.twinPositionToOutOFScreen(post.Registration);
		post.EmailInput = Child<UIInput>("EmailInput", post.Registration).gameObject;
		post.EmailInput.GetComponent<UIInput>().label = Child<UILabel>("EmailLabel", post.EmailInput);
		post.ErrorObject = Child<UILabel>("ErrorLabel", post.Registration).gameObject;
		post.okButton = Child<UIImageButton>("OkButton", post.Registration).gameObject;
		post.cancelButton = Child<UIImageButton>("CancelButton", post.Registration).gameObject;
		return post;
	}

	// a score server of the test's own: answers one request with 200 and gives back what it got
	static string Receive(TcpListener server)
	{
		using (TcpClient client = server.AcceptTcpClient())
		{
			NetworkStream stream = client.GetStream();
			string request = "";
			byte[] buffer = new byte[4096];
			// Reads until the blank line ending the headers has arrived and the body is as long as
			// Content-Length, which is parsed only once that line is there. With the blank line at
			// index 120 and 150 characters read, the body holds 150 − 120 − 4 = 26.
			while (!request.Contains("\r\n\r\n") || request.Length - request.IndexOf("\r\n\r\n") - 4
				< int.Parse(Regex.Match(request, @"Content-Length: (\d+)", RegexOptions.IgnoreCase).Groups[1].Value))
				request += Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
			stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
			return request;
		}
	}

	/// <summary>
	/// Port 0 let the system pick a free port, so the URL uses the one it chose.
	/// </summary>
	static string Proxy(TcpListener listener) { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port; }

	[Fact]
	public async Task TheScoreIsSentWithAValidEmailToTheScoreServer()
	{
		UIManagerScript ui = Screens();
		Add<GameScript>("Game");
		PostURL post = ResultScreen(ui);
		Engine.RegisterLevel(0, () => new GameObject("Logo"));
		PlayerPrefs.SetString("Email", "old@example.com");
		Run();
		post.submitButtonClicked();
		Assert.True(OnScreen(post.Registration));
		UILabel email = post.EmailInput.GetComponent<UIInput>().label, error = post.ErrorObject.GetComponent<UILabel>();
		Assert.Equal("old@example.com", email.text);

		string proxy = Environment.GetEnvironmentVariable("http_proxy");
		// closed is started and stopped only to get a port number nobody listens on, so a request
		// through it is refused.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0), closed = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		closed.Start();
		closed.Stop();
		try
		{
			Environment.SetEnvironmentVariable("http_proxy", Proxy(server));
			// Accepting runs on another task so the test can keep submitting; the first two
			// submissions must not reach it.
			Task<string> received = Task.Run(() => Receive(server));
			email.text = "not an email";
			post.okButtonClicked();
			// A bad address keeps the form open with OK and Cancel usable.
			Assert.Equal("EmailID is wrong", error.text);
			Assert.True(post.okButton.GetComponent<UIImageButton>().enabled && post.cancelButton.GetComponent<UIImageButton>().enabled);
			post.cancelButtonClicked();
			Assert.False(OnScreen(post.Registration));
			Assert.Equal("", error.text);
			Assert.True(post.submitButton.GetComponent<UIImageButton>().enabled && post.menuButton.GetComponent<UIImageButton>().enabled);

			// Through the closed port the request fails, and the error label shows it after one
			// frame.
			Environment.SetEnvironmentVariable("http_proxy", Proxy(closed));
			email.text = "Player@example.com";
			post.okButtonClicked();
			Run();
			Assert.Equal("Connection Error", error.text);
			Assert.False(received.IsCompleted);

			Environment.SetEnvironmentVariable("http_proxy", Proxy(server));
			GameScript.currentRunningScore = 100;
			GameScript.currentCoinsCollected = 5;
			GameScript.currentDiamondsCollected = 1;
			GameScript.currentEnemiesHit = 2;
			post.okButtonClicked();
			string request = await received;
			// Through a proxy the request line carries the full URL, so the game's own address is
			// checked.
			Assert.StartsWith("POST http://apps.scores.example/games-score-fb/score_post.php", request);
			// The email is form-encoded, with @ as %40; the score field comes from the four run
			// values set above.
			Assert.EndsWith("email=Player%40example.com&score=12150&imei=" + SystemInfo.deviceUniqueIdentifier + "&platform=4", request);
			Run();
			Assert.Equal("Player@example.com", PlayerPrefs.GetString("Email"));
			Assert.NotNull(GameObject.Find("Logo"));
		}
		finally
		{
			server.Stop();
			// The variable is restored even when an assert fails, as the rest of the process reads
			// it.
			Environment.SetEnvironmentVariable("http_proxy", proxy);
		}
	}

	[Fact]
	public void TheMenuAndRestartButtonsGoWhereTheySay()
	{
		UIManagerScript ui = Screens();
		Add<GameScript>("Game");
		PostURL post = ResultScreen(ui);
		Engine.RegisterLevel(0, () => new GameObject("Reloaded"));
		Run();
		UIManagerScript.twinPositionToCenterOFScreen(ui.resultScreenPrefab);
		post.menuButtonClicked();
		Assert.Equal(1, UIManagerScript.dethCnt);
		Assert.True(OnScreen(ui.mainMaenuPrefab));
		Assert.False(OnScreen(ui.resultScreenPrefab));
		// timeScale is zeroed first to show that restart sets it back to 1.
		Time.timeScale = 0;
		post.restartButtonClicked();
		Assert.False(GameScript.isTutorialOn);
		Assert.True(PlayerController.wasRestarted);
		Assert.Equal(1f, Time.timeScale);
		Run();
		Assert.NotNull(GameObject.Find("Reloaded"));
	}

	[Fact]
	public void TheStoreCancelsBackToTheScreenThatOpenedIt()
	{
		UIManagerScript ui = Screens();
		PostURL post = ResultScreen(ui);
		StoreManager store = ui.storeScreenPrefab.AddComponent<StoreManager>();
		ui.purchaseScreenPrefab.AddComponent<PurchaseScreenManager>().balanceLabel = Child<UILabel>("BalanceLabel", ui.purchaseScreenPrefab);
		Run();
		// Cancel returns to whichever screen opened the store: the main menu here, the result
		// screen, page 8, below.
		ui.storeButtonClicked();
		Assert.True(OnScreen(ui.storeScreenPrefab));
		store.cancelButtonClicked();
		Assert.True(OnScreen(ui.mainMaenuPrefab));
		Assert.False(OnScreen(ui.storeScreenPrefab));
		UIManagerScript.twinPositionToOutOFScreen(ui.mainMaenuPrefab);
		UIManagerScript.twinPositionToCenterOFScreen(ui.resultScreenPrefab);
		post.storeButtonClicked();
		Assert.True(OnScreen(ui.storeScreenPrefab));
		store.cancelButtonClicked();
		Assert.True(OnScreen(ui.resultScreenPrefab));
		Assert.Equal(8, UIManagerScript.currentPage);
		post.storeButtonClicked();
		store.purchaseButtonClicked();
		Assert.True(OnScreen(ui.purchaseScreenPrefab));
		Assert.False(PurchaseScreenManager.fromMe);
		store.upgradesButtonClicked();
		Assert.True(OnScreen(ui.upgradsScreenPrefab));
	}

	[Fact]
	public void FilterStringSplitsAtTheFilterAndTrims()
	{
		// Each piece is trimmed; a string without the separator comes back as one trimmed piece.
		Assert.Equal(new[] { "a", "b", "c" }, PostURL.filterString("a| b | c", '|'));
		Assert.Equal(new[] { "a b" }, PostURL.filterString(" a b ", '|'));
	}
}
