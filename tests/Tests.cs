/*
 * Drives the example program end to end. Run starts Example.dll under dotnet as a new process,
 * writes a whole script of host events to its standard input, closes it and returns everything
 * printed. Served does the same while a Python update server from a given folder listens on a free
 * loopback port, which is passed to the program as its HTTP proxy. Scripts are built from the
 * constants: Start brings up the start screen and Begin goes on into a run. Each run is a new
 * process, so PlayerPrefs and all static game state start empty in every fact.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

// Each test runs the start as a fresh process, plays its events and reads what it prints; each "show"
// begins with "state: ", so Split("state: ") gives what was printed before and each show in turn.
public class Tests {
	/// <summary>
	/// By the first fact, the start screen is up after 100 frames but not yet after 80.
	/// </summary>
	private const string Start = "frames 100\n";
	/// <summary>
	/// The touch at y 300, below the 1024 line, starts the run, and SetGameState 3 on the camera
	/// then gives the state Ingame, as the touch fact asserts.
	/// </summary>
	private const string Begin = Start + "touch 360 300\nframes 2\nsend Main Camera SetGameState 3\nframes 2\n";
	/// <summary>
	/// Clown hits the first clown of easy0-row0 and scores a point; Crash hits the cone of that row
	/// and ends the run; Death is a crash followed by Replay.
	/// </summary>
	private const string Clown = "hit easy0-row0-clown\n";
	private const string Crash = "hit easy0-row0-cone\n";
	private const string Death = Crash + "send GameController Replay\n";

	[Fact]
	public void SplashCapsTheWidthAndLoadsTheStartScreen() {
		string[] shows = Run("frames 80\nshow\nframes 20\nshow", "1440 2560").Split("state: ");
		// With 1440 x 2560 the width is capped at 1280 and the height scaled with it: 2560 × 1280
		// / 1440 = 2275.6, printed as 2275, before anything else.
		Assert.StartsWith("Screen.SetResolution 1280 x 2275", shows[0]);
		Assert.DoesNotContain("lane:", shows[1]);
		Assert.Contains("lane: 2", shows[2]);
		// loadStartScreen after one frame skips the rest of the splash; at the default width of
		// 720, no resolution is set.
		string early = Run("frames 1\nsend SplashScreen loadStartScreen\nframes 1\nshow");
		Assert.Contains("lane: 2", early);
		Assert.DoesNotContain("SetResolution", early);
	}

	[Fact]
	public void TouchBelowTheEightyPercentLineStartsARun() {
		// 1024 is 80% of 1280: a touch or click at y 1024 leaves the start panel up, and one at
		// 1023 starts the run. After Replay and SetGameState 2 the state is TabToStart, and only
		// the click at 1023 turns it to Ingame.
		string[] shows = Run(Start + "touch 360 1024\nframes 1\nshow\ntouch 360 1023\nframes 1\nshow\nsend Main Camera SetGameState 3\nshow\n"
			+ Crash + "send GameController Replay\nsend Main Camera SetGameState 2\nclick 360 1024\nframes 1\nshow\nclick 360 1023\nframes 1\nshow").Split("state: ");
		Assert.Contains("PAUSE: True", shows[1]);
		Assert.Contains("active StartPanel: True", shows[1]);
		Assert.Contains("PAUSE: False", shows[2]);
		Assert.Contains("active StartPanel: False", shows[2]);
		Assert.Contains("anim Main Camera:  | MoveCamToStartPos", shows[2]);
		Assert.Contains("anim Car:  | TurnOn", shows[2]);
		Assert.Contains("anim Menu: Playing=True Replay=False", shows[2]);
		Assert.StartsWith("Ingame", shows[3]);
		Assert.StartsWith("TabToStart", shows[4]);
		Assert.StartsWith("Ingame", shows[5]);
		Assert.Contains("PAUSE: False", shows[5]);
	}

	[Fact]
	public void TouchOnTheRightHalfMovesOneLaneAfterTheFirstFrame() {
		// The right touch in the frame just after the run starts leaves lane 2; the next one moves
		// to lane 3, and 30 frames later the car is at x 3.84 and the camera at 1.4.
		string[] shows = Run(Start + "touch 360 300\nframes 1\ntouch 600 300\nframes 1\nshow\ntouch 600 300\nframes 30\nshow").Split("state: ");
		Assert.Contains("lane: 2", shows[1]);
		Assert.Contains("lane: 3\ncar x: 3.84", shows[2]);
		Assert.Contains("camera x: 1.4", shows[2]);
	}

	[Fact]
	public void LanesStayWithinOneToThreeAndHoldWhilePausedOrOver() {
		string right = "touch 600 300\nframes 1\n", left = "touch 100 300\nframes 1\n";
		// From lane 2, two rights end at 3 and three lefts at 1; a right touch while paused, or
		// after the crash, leaves lane 1.
		string[] shows = Run(Begin + right + right + "show\n" + left + left + left + "show\nsend GameController Pause true\n" + right
			+ "show\nsend GameController Pause false\n" + Crash + right + "show").Split("state: ");
		Assert.Contains("lane: 3", shows[1]);
		Assert.Contains("lane: 1", shows[2]);
		Assert.Contains("lane: 1", shows[3]);
		Assert.Contains("lane: 1", shows[4]);
	}

	[Fact]
	public void RoadSwapsItsRearSegmentAndKeepsToTheTopSpeed() {
		// After 55 frames easy0-row0 is at z 3.., and five frames later at 4.. with its first
		// clown standing up. After 1500 more frames the road's z falls by 55 over 60 frames, one
		// second, checked to one decimal.
		string[] shows = Run(Begin + "frames 55\nshow\nframes 5\nshow\nframes 1500\nshow\nframes 60\nshow").Split("state: ");
		Assert.Contains("row easy0-row0 z 3", shows[1]);
		Assert.Matches("row easy0-row0 z 4.*: Clown [-.0-9]+ StandUp", shows[2]);
		Assert.Matches("row easy0-row1 z 4.*: Obstacle [-.0-9]+, Clown [-.0-9]+ StandUp, Clown [-.0-9]+\n", shows[2]);
		Assert.Equal(-55, Road(shows[4]) - Road(shows[3]), 1);
	}

	[Fact]
	public void DifficultyFollowsThePointsAtTheSwap() {
		string tenClowns = string.Concat(Enumerable.Repeat(Clown, 10));
		// The level of the group placed at a swap follows the points at that moment: 10 points
		// keep easy, 11 bring medium (medium1 in, easy1 gone) and 21 bring hard.
		string[] shows = Run(Begin + tenClowns + "frames 60\nshow\n" + Clown + "frames 140\nshow\n" + tenClowns + "frames 130\nshow").Split("state: ");
		Assert.Contains("row easy0-row0 z 4", shows[1]);
		Assert.DoesNotContain("row medium0", shows[1]);
		Assert.Contains("row medium1-row0", shows[2]);
		Assert.DoesNotContain("row easy1", shows[2]);
		Assert.Contains("row hard0-row0", shows[3]);
		Assert.DoesNotContain("row medium0", shows[3]);
	}

	[Fact]
	public void HittingAClownScores() {
		string output = Run(Begin + Clown + "show");
		Assert.Contains("points: 1\n", output);
		Assert.Contains("text Points: 1\n", output);
		Assert.Matches("row easy0-row0 z [.0-9]+: Clown [-.0-9]+ Death,", output);
		Assert.Contains("SoundManager plays clown once", output);
	}

	[Fact]
	public void AnyOtherHitEndsTheRun() {
		// 101 clowns and a crash: the new highscore is 101, the run pays 2 coins a point, 202,
		// stored as Bananas, and the score and the 100 achievement are reported; the second cone
		// hit comes after the game is already over.
		string output = Run(Start + "send GameController showLeaderboard\n" + string.Concat(Enumerable.Repeat(Clown, 101)) + Crash + "hit easy0-row1-cone\nshow");
		Assert.Contains("state: GameOverMenu", output);
		Assert.Contains("GAMEOVER: True", output);
		Assert.Contains("text Highscore: 101\n", output);
		Assert.Contains("active NewHighscore: True", output);
		Assert.Contains("text NewCoins: 202\n", output);
		Assert.Contains("pref Bananas: 202\n", output);
		Assert.Contains("pref Highscore: 101\n", output);
		Assert.Contains("BannerView.Show", output);
		Assert.Contains("text RewardedAdText: GET FREE", output);
		Assert.Contains("PlayGamesPlatform.ShowLeaderboardUI YOUR_LEADERBOARD_HIGHSCORE_ID", output);
		Assert.Contains("Social.ReportScore 101 YOUR_LEADERBOARD_HIGHSCORE_ID\nSocial.ReportProgress YOUR_ACHIEVEMENT_100_BADGE_ID 100\n", output);
		Assert.Contains("SoundManager stops\nSoundLoop stops\nSoundManager plays crash once", output);
		Assert.Contains("anim Car:  | Stop", output);
	}

	[Fact]
	public void GameOverWithoutANewHighscoreKeepsTheOldOne() {
		// The highscore of 2 from the first run outlasts a run of 1, while coins add up: 2 × 2 + 1
		// × 2 = 6.
		string output = Run(Begin + Clown + Clown + Crash + "send LevelReloader LevelReload\nframes 2\n" + Clown + Crash + "show");
		Assert.Contains("text Highscore: 2\n", output);
		Assert.Contains("active NewHighscore: False", output);
		Assert.Contains("pref Highscore: 2\n", output);
		Assert.Contains("pref Bananas: 6\n", output);
	}

	[Fact]
	public void InterstitialAndRateUsComeWithTheDeaths() {
		string three = Death + Death + Death, nine = three + three + three;
		// Show k opens shows[k], followed by what the deaths after it print. No interstitial
		// appears up to the third death; the fourth loads one and the fifth shows it. Rate-us is
		// hidden after five deaths and shown after nine; declining hides it, sets AppAlreadyRated
		// to 1, and it stays hidden through nine more deaths.
		string[] shows = Run(Start + three + "show\n" + Death + "show\n" + Death + "show\n" + three + Death + "show\nsend GameController OpenRateURL false\nshow\n" + nine + "show").Split("state: ");
		Assert.DoesNotContain("InterstitialAd", shows[0]);
		Assert.Contains("InterstitialAd.LoadAd", shows[1]);
		Assert.DoesNotContain("InterstitialAd.Show", shows[1]);
		Assert.Contains("InterstitialAd.Show", shows[2]);
		Assert.Contains("active RateUs: False", shows[3]);
		Assert.Contains("active RateUs: True", shows[4]);
		Assert.DoesNotContain("OpenURL", shows[4]);
		Assert.Contains("active RateUs: False", shows[5]);
		Assert.Contains("pref AppAlreadyRated: 1", shows[5]);
		Assert.Contains("active RateUs: False", shows[6]);
	}

	[Fact]
	public void GameOverCountersCountToTheNewValues() {
		// Three points give 6 new coins; after both counters have run for 40 frames, the score
		// label reads 3 and the 6 coins have moved from NewCoins to Coins.
		string[] shows = Run(Begin + Clown + Clown + Clown + Crash + "frames 1\nshow\nsend LevelReloader startHSCounter\nsend LevelReloader startNewCoinsAnim\nframes 40\nshow").Split("state: ");
		Assert.Contains("text CurrentScore: 0\n", shows[1]);
		Assert.Contains("text Coins: 0\n", shows[1]);
		Assert.Contains("text NewCoins: 6\n", shows[1]);
		Assert.Contains("text CurrentScore: 3\n", shows[2]);
		Assert.Contains("text Coins: 6\n", shows[2]);
		Assert.Contains("text NewCoins: 0\n", shows[2]);
	}

	[Fact]
	public void ReplayAndReloadKeepCoinsAndMusic() {
		// Replay returns to the start panel without reloading; after the reload, points are 0 but
		// the 2 coins remain, and the music is played only once and still has a single object.
		string[] shows = Run(Begin + Clown + Crash + "send GameController Replay\nshow\nsend LevelReloader LevelReload\nframes 2\nshow").Split("state: ");
		Assert.Contains("PAUSE: True", shows[1]);
		Assert.Contains("active StartPanel: True", shows[1]);
		Assert.Contains("anim Menu: GameOver=False Playing=False Replay=True", shows[1]);
		Assert.StartsWith("StartMenu", shows[2]);
		Assert.Contains("points: 0\n", shows[2]);
		Assert.Contains("text Coins: 2\n", shows[2]);
		Assert.Single(Regex.Matches(string.Concat(shows), "plays music"));
		Assert.Single(Regex.Matches(shows[2], "volume bgBackgroundmusic"));
	}

	/// <summary>
	/// 150 clowns pay 300 coins before the shop opens.
	/// </summary>
	private static string Rich = Start + string.Concat(Enumerable.Repeat(Clown, 150)) + Crash + "send GameController ShowShop\n";

	[Fact]
	public void ShopBuysAndActivatesACar() {
		// Buy 1 opens Verify with item 1's car; accepting pays 200, leaving 100; buying the owned
		// item again activates it, shows Car2 Blue and gives item 0 the Activate label.
		string[] shows = Run(Rich + "send Shop Buy 1\nshow\nsend Shop AcceptBuy true\nshow\nsend Shop Buy 1\nsend GameController showGameOverScreenFromShop\nshow").Split("state: ");
		Assert.Contains("active Verify: True", shows[1]);
		Assert.Contains("image VerifyCar: Sprites/ShopCar2_1", shows[1]);
		Assert.Contains("coins: 100\n", shows[2]);
		Assert.Contains("item 1: owned True, active False, label Activate", shows[2]);
		Assert.Contains("pref Item1: 1", shows[2]);
		Assert.Contains("item 1: owned True, active True, label Activ", shows[3]);
		Assert.Contains("item 0: owned True, active False, label Activate", shows[3]);
		Assert.Contains("active car: Car2 Blue", shows[3]);
		Assert.Contains("pref CarModel: 2", shows[3]);
		Assert.Contains("anim Menu: GameOver=True Playing=False Replay=False ShowShop=False", shows[3]);
	}

	[Fact]
	public void ShopBuysNothingDeclinedOrTooDear() {
		// Item 2 costs 400 against 300 coins, so Verify stays hidden and its button is off;
		// declining item 1 keeps all 300 coins.
		string[] shows = Run(Rich + "send Shop Buy 2\nshow\nsend Shop Buy 1\nsend Shop AcceptBuy false\nshow").Split("state: ");
		Assert.Contains("active Verify: False", shows[1]);
		Assert.Contains("button Item2: interactable False", shows[1]);
		Assert.Contains("coins: 300\n", shows[2]);
		Assert.Contains("active Verify: False", shows[2]);
		Assert.Contains("item 1: owned False", shows[2]);
		Assert.Contains("pref Item1: 0", shows[2]);
	}

	[Fact]
	public void ActiveCarIsRestoredAfterAReload() {
		// PlayerPrefs lives as long as the process, so the reload still shows the chosen car.
		string output = Run(Rich + "send Shop Buy 1\nsend Shop AcceptBuy true\nsend Shop Buy 1\nsend LevelReloader LevelReload\nframes 2\nshow");
		Assert.Contains("active car: Car2 Blue", output);
		Assert.Contains("item 1: owned True, active True, label Activ", output);
		Assert.Contains("item 0: owned True, active False, label Activate", output);
	}

	[Fact]
	public void SoundToggles() {
		string[] shows = Run(Start + "send GameController ToggleSound\nshow\n" + Clown + "send GameController ToggleSound\nshow").Split("state: ");
		Assert.Contains("image SoundButton: SoundOff", shows[1]);
		Assert.Contains("volume bgBackgroundmusic: 0\n", shows[1]);
		Assert.Contains("volume SoundManager: 0\n", shows[1]);
		Assert.Contains("volume SoundLoop: 0\n", shows[1]);
		Assert.DoesNotContain("plays clown", shows[1]);
		Assert.Contains("image SoundButton: SoundOn", shows[2]);
		Assert.Contains("volume bgBackgroundmusic: 0.043\n", shows[2]);
		Assert.Contains("volume SoundManager: 0.1\n", shows[2]);
	}

	[Fact]
	public void PauseStopsTimeAndTheRun() {
		// On the start screen, pausing sets CONFIG and timeScale 0, and resuming leaves PAUSE set
		// because no run has begun; during a run, resuming clears PAUSE and restores timeScale 1.
		string[] shows = Run(Start + "send GameController Pause true\nshow\nsend GameController Pause false\nshow\ntouch 360 300\nframes 1\nsend GameController Pause true\nshow\nsend GameController Pause false\nshow").Split("state: ");
		Assert.Contains("CONFIG: True", shows[1]);
		Assert.Contains("timeScale: 0\n", shows[1]);
		Assert.Contains("PAUSE: True", shows[2]);
		Assert.Contains("CONFIG: False", shows[2]);
		Assert.Contains("PAUSE: True", shows[3]);
		Assert.Contains("timeScale: 0\n", shows[3]);
		Assert.Contains("PAUSE: False", shows[4]);
		Assert.Contains("timeScale: 1\n", shows[4]);
	}

	[Fact]
	public void RewardedAdGivesCoins() {
		// The clown pays 2 coins and the rewarded ad 300 more, 302 in all, which makes item 1 at
		// 200 affordable.
		string output = Run(Begin + Clown + Crash + "send GameController ShowRewardedAd\nframes 40\nshow");
		Assert.Contains("Advertisement.Show rewardedVideo", output);
		Assert.Contains("coins: 302\n", output);
		Assert.Contains("pref Bananas: 302\n", output);
		Assert.Contains("text Coins: 302\n", output);
		Assert.Contains("text ShopCoins: 302\n", output);
		Assert.Contains("button Item1: interactable True", output);
	}

	[Fact]
	public void RateUsOpensTheRatingPage() {
		string[] shows = Run(Start + string.Concat(Enumerable.Repeat(Death, 9)) + "send GameController OpenRateURL true\nshow").Split("state: ");
		Assert.Contains("Application.OpenURL http://update.example/2RedirectAndroid.php", shows[0]);
		Assert.Contains("active RateUs: False", shows[1]);
		Assert.Contains("pref AppAlreadyRated: 1", shows[1]);
	}

	[Fact]
	public void LeaderboardAndAchievementsSignInOnce() {
		string output = Run(Start + "send GameController showAchievement\nsend GameController showLeaderboard");
		// Signing in is printed once, by the first call only, and the output from there on holds
		// exactly these three lines.
		Assert.Equal("Social: signed in\nSocial.ShowAchievementsUI\nPlayGamesPlatform.ShowLeaderboardUI YOUR_LEADERBOARD_HIGHSCORE_ID\n", output.Substring(output.IndexOf("Social")));
	}

	[Fact]
	public void PromotionFollowsTheUpdateServer() {
		// Against stubs/update-server, NEW shows, GoToURL opens page 3, OpenNewVersion hides NEW
		// and stores lastAdNr 3, and the 4 x 2 promo image returns after a reload. The temporary
		// folder holds only the script and a 2AdText.php reading 1: there NEW stays hidden, a 404
		// is printed, page 1 opens with or without that file, and no promo image is set.
		string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(folder);
		File.Copy(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/update-server/server.py"), Path.Combine(folder, "server.py"));
		File.WriteAllText(Path.Combine(folder, "2AdText.php"), "1");
		string events = Start + "show\nsend ServerImage downloadStart\nframes 1\nsend ServerImage GoToURL\nsend ServerImage OpenNewVersion\nshow\nsend LevelReloader LevelReload\nframes 2\nsend ServerImage downloadStart\nframes 1\nshow";
		string[] news = Served(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/update-server"), events).Split("state: ");
		Assert.Contains("active NEW: True", news[1]);
		Assert.Contains("Application.OpenURL http://update.gamestudio.example/3RedirectAndroid.php", news[1]);
		Assert.Contains("image PromoImage: sprite of 4 x 2", news[2]);
		Assert.Contains("active NEW: False", news[2]);
		Assert.Contains("pref lastAdNr: 3", news[2]);
		Assert.Contains("image PromoImage: sprite of 4 x 2", news[3]);
		string[] same = Served(folder, events).Split("state: ");
		Assert.Contains("active NEW: False", same[1]);
		Assert.Contains("404 Not Found", same[1]);
		Assert.Contains("Application.OpenURL http://update.gamestudio.example/1RedirectAndroid.php", same[1]);
		Assert.Contains("image PromoImage: \n", same[2]);
		File.Delete(Path.Combine(folder, "2AdText.php"));
		Assert.Contains("Application.OpenURL http://update.gamestudio.example/1RedirectAndroid.php", Served(folder, events).Split("state: ")[1]);
	}

	[Fact]
	public void RowsTakeAllSixLaneOrdersAndTheFirstClownStandsUp() {
		string output = Run(Start + string.Concat(Enumerable.Repeat("send easy0-row1 SortObjects true\nshow\n", 120)));
		string[] rows = output.Split('\n').Where(l => l.StartsWith("row easy0-row1")).ToArray();
		// 120 sorts of the three-object row must give all 3! = 6 orders of x values, and in every
		// one the entries keep the order obstacle, standing clown, clown.
		Assert.Equal(6, rows.Select(l => string.Join(" ", Regex.Matches(l.Split(": ")[1], "-?[0-9]+\\.[0-9]+"))).Distinct().Count());
		Assert.All(rows, l => Assert.Matches(": Obstacle [-.0-9]+, Clown [-.0-9]+ StandUp, Clown [-.0-9]+$", l));
	}

	[Fact]
	public void TwoObjectRowsLeaveOneLaneFree() {
		string output = Run(Start + Clown + string.Concat(Enumerable.Repeat("send easy0-row0 SortObjects true\nshow\n", 30)));
		string[] rows = output.Split('\n').Where(l => l.StartsWith("row easy0-row0")).ToArray();
		// The backreference forbids the obstacle's x from equalling the clown's, so the two never
		// share a lane.
		Assert.All(rows, l => Assert.Matches(": Clown ([-.0-9]+) StandUp, Obstacle (?!\\1$)[-.0-9]+$", l));
	}

	private static double Road(string show) {
		return double.Parse(Regex.Match(show, "road z: (.*)").Groups[1].Value);
	}

	// Runs the start with the update-server stand-in of the given folder on a free loopback port.
	private static string Served(string folder, string events) {
		// Port 0 lets the system pick a free port; the listener is stopped so that the server can
		// bind it.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		using Process server = Process.Start(new ProcessStartInfo("python3", Path.Combine(folder, "server.py") + " " + port) { RedirectStandardError = true });
		try {
			// Polls for at most 100 × 50 ms, five seconds, and then runs the events whether or not
			// the server answered.
			for (int i = 0; i < 100 && !Listening(port); i++) {
				System.Threading.Thread.Sleep(50);
			}
			// The default size is used, and the proxy sends the program's requests to the local
			// server.
			return Run(events, "", "http://127.0.0.1:" + port);
		} finally {
			server.Kill();
		}
	}

	private static bool Listening(int port) {
		try {
			using TcpClient client = new TcpClient("127.0.0.1", port);
			return true;
		} catch (SocketException) {
			return false;
		}
	}

	// Runs the start as a fresh process with the events on standard input and returns what it prints.
	private static string Run(string events, string size = "", string proxy = null) {
		// size is passed as the program's arguments; an empty one gives the default 720 x 1280.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll") + " " + size) {
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		start.Environment["http_proxy"] = proxy;
		using Process process = Process.Start(start);
		process.StandardInput.Write(events);
		// Closing standard input makes the program's ReadLine return null, so it exits; reading
		// all output before waiting keeps the pipe drained.
		process.StandardInput.Close();
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return output;
	}
}
