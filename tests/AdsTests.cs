using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
	/// <summary>
	/// Splitting on the text gives one more piece than there are non-overlapping matches, and empty
	/// pieces are kept, so a match at the very end still counts. For example, "a X b X" split on
	/// "X" gives 3 pieces, so the count is 2.
	/// </summary>
	int Count (string text)
	{
		return log.ToString().Split(text).Length - 1;
	}

	[Fact]
	public void BannerHidesForPrologueAndStoryAndInterstitialWaitsForTheTutorial ()
	{
		Start();
		Run("step 3", "wait 5");
		UnityEngine.Object.FindObjectOfType<PrologueScreen>().Close();
		// Capped at 100 taps, half a second each, so the test ends even if the Home state never
		// comes.
		for (var i = 0; i < 100 && Get<ScreenRoot>().stateManager.currentStateName != "Home"; i++) {
			Run("tap 0 0", "wait 0.5");
		}
		// Keeps the banner Show and Hide log lines in log order and turns each into one letter, S
		// or H.
		var calls = string.Concat(log.ToString().Split('\n').Where(l => l.Contains("BannerView.Show") || l.Contains("BannerView.Hide"))
			.Select(l => l.Contains("Show") ? "S" : "H"));
		// Boot shows it, the prologue hides it and shows it again, so does the story player.
		Assert.Equal("SHSHS", Regex.Replace(calls, "(.)\\1+", "$1"));
		// Until the tutorial is over, nothing checks whether an interstitial is loaded.
		Assert.Equal(0, Count("InterstitialAd.IsLoaded"));

		StartAfterTutorial();
		Assert.Equal(1, Count("InterstitialAd.IsLoaded admob-common-interstitial"));
		Assert.Contains("BannerView.Show admob-common-bottom", log.ToString());
	}

	[Fact]
	public void EveryFifthCollectionDetailViewAsksForTheInterstitial ()
	{
		StartAfterTutorial();
		Models.Get<CountModel>().Select("ads/interstitial_count").Set(0);
		Run("click UIRoot/Menu(Clone)/Collection", "step 3");
		// Ordering by order makes the starting entry the same in every run.
		var first = Metadatas.GetMetadatas<EnemyMetadata>().OrderBy(m => m.order).First();
		// The baseline is taken after the collection screen has opened, so only checks made by the
		// detail views are counted.
		var before = Count("InterstitialAd.IsLoaded");
		// Five views in a row, whatever the (static) count was: the interstitial comes once.
		Get<ScreenRoot>().ChangeScreen("Collection Detail", new System.Collections.Hashtable {{"metadata", first}});
		// ChangeScreen gives the first view, and these four Next calls give views two to five.
		for (var i = 0; i < 4; i++) {
			UnityEngine.Object.FindObjectOfType<CollectionDetailScreen>().Next();
		}
		Assert.Equal(before + 1, Count("InterstitialAd.IsLoaded"));
	}

	[Fact]
	public void AdSettingAnswersOnALaterFrameThenFromCacheAndStartsTapjoyOnce ()
	{
		Start();
		var answers = new List<string>();
		Get<WebSetting>().onRequested += (sender, args) => answers.Add(args.type + " " + args.active);
		// Pausing and resuming before any frame has run proves the ad setting has not been
		// answered yet: Tapjoys is still inactive and no AppPause is logged.
		Run("pause", "resume");
		Assert.False(Get<Tapjoys>().isActive);
		Assert.Equal(0, Count("TapjoyPlugin.AppPause"));

		Run("step");
		Assert.True(Get<Tapjoys>().isActive);
		Assert.True(Get<WebSetting>().IsAdActive);
		// Tapjoys and the scene's ZucksAds ask for the ad setting.
		Assert.Equal(new[] {"ad True", "ad True", "review True"}, answers.OrderBy(a => a));
		Run("pause", "resume");
		Assert.Equal(1, Count("TapjoyPlugin.AppPause"));
		Assert.Equal(1, Count("TapjoyPlugin.AppResume"));

		var zucks = new GameObject("Zucks Ads").AddComponent<ZucksAds>();
		Assert.False(zucks.isActive);
		Run("step");
		Assert.True(zucks.isActive);
		// After one step the new ZucksAds has its answer, the fourth in total. The connect line is
		// still logged just once.
		Assert.Equal(4, answers.Count);
		Assert.Equal(1, Count("TapjoyPlugin.RequestTapjoyConnect local-app-id"));
	}

	[Fact]
	public void VideoAdFindsNoAdAndTheDialogReportsFailed ()
	{
		Start();
		Run("step 3");
		Assert.Contains("Advertisement.Initialize local-unity-ads-game-id", log.ToString());
		// Muting first lets the later assertion show that the failed video leaves mute on.
		Audios.isMute = true;
		var dialog = Get<AppDialogs>().root.Show<VideoAdDialog>("VideoAd Dialog");
		VideoAdDialog.Result result = null;
		dialog.onClose += r => result = r;
		dialog.Yes();
		// Ignored while the video request runs.
		dialog.No();
		// There is no result after one second but there is one five seconds later, so the request
		// gives up within those six seconds. The dialog's No during the request changed nothing.
		Run("wait 1");
		Assert.Null(result);
		Assert.Contains("TapjoyEvent.Send video_unit", log.ToString());
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<UnityAdsRequest>());

		Run("wait 5");
		Assert.True(result.isFailed);
		Assert.False(result.isCompleted);
		Assert.True(Audios.isMute);
		Assert.Equal(0, Get<AppDialogs>().root.dialogCount);
		Assert.Null(UnityEngine.Object.FindObjectOfType<UnityAdsRequest>());
	}

	[Fact]
	public void ZucksBannersShowWithTheirObjectsInterstitialReportsAndMeasureIsSent ()
	{
		Start();
		Run("step 3");
		var banners = Get<ZucksBanners>();
		// A Bottom state object with a ZucksBanner carrying mediaId "zucks-bottom" is built under
		// the banners, so Show("Bottom") must return that object and log that id.
		var state = Build.Off("Bottom", banners.transform, typeof(ZucksBanner));
		Build.Set(state.GetComponent<ZucksBanner>(), "mediaId", "zucks-bottom");
		Assert.Same(state, banners.Show("Bottom"));
		Assert.Contains("ZucksAdNetworkBanner.ShowRelative zucks-bottom", log.ToString());
		Assert.Same(state, banners.Hide());
		Assert.Contains("ZucksAdNetworkBanner.Hide zucks-bottom", log.ToString());

		var interstitial = new GameObject("Interstitial").AddComponent<ZucksInterstitial>();
		var events = new List<string>();
		interstitial.ShowEvent += (s, e) => events.Add("show");
		interstitial.CloseEvent += (s, e) => events.Add("close");
		Assert.True(interstitial.isShowing);
		var sdk = interstitial.GetComponent<ZucksAdNetworkInterstitial>();
		// The stub's testCallback feeds the poll: 0 means shown and 2 means closed. Two steps
		// after each value let the interstitial read it before the next change.
		sdk.testCallback = 0;
		Run("step 2");
		sdk.testCallback = 2;
		Run("step 2");
		Assert.Equal(new[] {"show", "close"}, events);
		Assert.False(interstitial.isShowing);
		Assert.Equal(1, Count("HideInterstitial"));

		// The scene's ZucksMeasure sends the conversion at start and on every resume.
		const string conversion = "getInstance.Call setConversion(UnityEngine.AndroidJavaObject, local-code, local-secret-key)";
		Assert.Equal(1, Count(conversion));
		Run("pause", "resume");
		Assert.Equal(2, Count(conversion));
	}

	[Fact]
	public void SampleButtonsReachTheirStandIns ()
	{
		Start();
		Run("step 3");
		var go = new GameObject("Samples");
		go.AddComponent<AdColonyNetwork>();
		go.AddComponent<AdColonyExample>();
		go.AddComponent<ApplipromotionSample>();
		var zucks = go.AddComponent<ZucksTest>();
		Build.Set(zucks, "interstitial", new GameObject("Interstitial").AddComponent<ZucksInterstitial>());
		Build.Set(zucks, "banners", new[] {new GameObject("Banner").AddComponent<ZucksBanner>()});
		Run("step", "gui Show!", "gui Show Wall", "gui Show", "gui Hide", "gui IShow", "gui IHide", "wait 1.5", "gui INext", "wait 6");
		var text = log.ToString();
		Assert.Contains("AdColony.Configure", text);
		Assert.Contains("OnCloseAdColony: completed=False, error=Timeout", text);
		Assert.Contains("APUnityPlugin.AndroidInitialize", text);
		Assert.Contains("APUnityPlugin.ShowAppliPromotionWall", text);
		// The counts cover the whole log since Start, so anything logged during start-up is
		// included too.
		Assert.Equal(2, Count("ZucksAdNetworkBanner.ShowRelative"));
		Assert.Equal(1, Count("ZucksAdNetworkBanner.Hide"));
		Assert.Equal(4, Count("ZucksAdNetworkInterstitial.ShowInterstitial"));
		Assert.Equal(1, Count("ZucksAdNetworkInterstitial.HideInterstitial"));
		Assert.Contains("Application.LoadLevel ZucksSampleNext", text);
	}

	[Fact]
	public void WebSettingRequestMapsTheAnswerOverHttp ()
	{
		// Binding to port 0 lets the OS pick a free port. The probe is then stopped so the
		// HttpListener can take that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		var port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		var asked = new List<string>();
		// Answers each request with status 500 for type "broken" and otherwise 200, with body "1"
		// for type "ad" and "0" for anything else. server.Stop makes GetContext throw, which ends
		// the loop, so the thread finishes and Join returns.
		var serving = new Thread(() => {
			try {
				while (true) {
					var context = server.GetContext();
					var type = context.Request.QueryString["type"];
					lock (asked) { asked.Add(context.Request.Url.PathAndQuery); }
					context.Response.StatusCode = type == "broken" ? 500 : 200;
					var body = System.Text.Encoding.UTF8.GetBytes(type == "ad" ? "1" : "0");
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
			}
			catch (Exception) {
			}
		});
		serving.Start();
		// This points the requests at the local server; the finally block clears it so no other
		// test inherits it.
		Environment.SetEnvironmentVariable("GAME_WEB_HOST", "127.0.0.1:" + port);
		try {
			Start();
			var results = new Dictionary<string, WebSettingRequest.Result>();
			foreach (var type in new[] {"ad", "review", "broken"}) {
				// The foreach variable is a fresh one on each pass, so each callback stores its
				// result under its own type.
				WebSettingRequest.Create("game", type, "1.0", r => results[type] = r);
			}
			// Up to 500 steps with a 10 ms sleep each, about five seconds in all, ending early
			// once all three results are in.
			for (var i = 0; i < 500 && results.Count < 3; i++) {
				Run("step");
				Thread.Sleep(10);
			}
			Assert.Equal(WebSettingRequest.Result.True, results["ad"]);
			Assert.Equal(WebSettingRequest.Result.False, results["review"]);
			// Status 500 maps to Error, body "1" to True and body "0" to False.
			Assert.Equal(WebSettingRequest.Result.Error, results["broken"]);
			Assert.Contains("/wadctrl.php?name=game&type=ad&version=1.0", asked);
			// One more frame, after which the request object must have removed itself.
			Run("step");
			Assert.Null(GameObject.Find("Ad Controller Request"));
		}
		finally {
			// Cleanup runs even when an assertion fails, in this order: clear the variable, stop
			// the server so the thread's GetContext throws, then wait for that thread.
			Environment.SetEnvironmentVariable("GAME_WEB_HOST", null);
			server.Stop();
			serving.Join();
		}
	}
}
