/*
 * Checks AdManager in scenes loaded through Engine. It covers which ad SDK view each banner,
 * big-banner and icon mode shows, how the menu swaps the banners for the big banner, and which
 * wall or device ad the MoreApp button and a return from pause open. It also covers the DPI values
 * AdManager stores in PlayerPrefs. AdViews and Scene build their objects inside the LoadScene
 * callback, so they exist before the scene's first frame. Visible reads a view's public visible
 * field, and Opened collects the ads opened, both from the AndroidJavaObject call log and from the
 * walls' own flags. Every test starts from Engine.Reset, either directly or through
 * StageScene.Load or Scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdManagerTests
{
	// the ad SDKs' views in the scene, every mode set to one value; AdManager ("Ad") is made already
	static void AdViews(string mode)
	{
		// Ads are switched on, and every mode key gets the same value, so a single mode string
		// drives the first and second banner, the big banner and the icon at once.
		PlayerPrefs.SetString("adEnable", "adon");
		foreach (var k in new[] { "BannerMode1", "BannerMode2", "BigBannerMode", "IconadMode" }) PlayerPrefs.SetString(k, mode);
		// Each view object carries the name that the tests later look it up by with
		// GameObject.Find.
		foreach (var n in new[] { "NendAdBanner", "NendAdBanner2", "AdNendBigBanner" }) new GameObject(n).AddComponent<NendAdBanner>();
		foreach (var n in new[] { "AdNendIcon", "AdNendIcon2" }) new GameObject(n).AddComponent<NendAdIcon>();
		foreach (var n in new[] { "imobileAdBanner", "imobileAdBigBanner" }) new GameObject(n).AddComponent<ImobileSdkAdPlugin>();
		new GameObject("AdImobileIcon").AddComponent<AdImobileIcon>();
		foreach (var n in new[] { "AdWebViewBanner", "AdWebViewBanner2", "AdWebViewBigBanner" }) new GameObject(n).AddComponent<AdWebViewBanner>();
		new GameObject("AdWebViewIcon").AddComponent<AdWebViewIcon>();
		// AdManager tags IconBase according to the icon mode, and the tests assert that tag.
		new GameObject("IconBase");
		// The caller must have made the Ad object with AdManager first, or Find returns null and
		// the GetComponent call throws.
		var am = GameObject.Find("Ad").GetComponent<AdManager>();
		am.IconControll = am.BannerControll = am.BigBannerControll = true;
		am.TargetIconBaseName = "IconBase";
		am.TargetBannerBaseName = am.TargetBannerBaseName2 = "BannerBase";
		am.TargetBigBannerBaseName = "BigBannerBase";
	}

	// the SDK view on the object is shown
	static bool Visible(string name)
	{
		// Each view object here holds a single component, the SDK view, so asking for any
		// MonoBehaviour returns it.
		var view = GameObject.Find(name).GetComponent<MonoBehaviour>();
		// The view types share no base with a visible member, so the field is read by reflection.
		// A type without a public visible field makes GetField return null, and GetValue then
		// throws.
		return (bool)view.GetType().GetField("visible").GetValue(view);
	}

	/// <summary>
	/// Each row gives the mode, the big banner's view, the first and second banner views, the icon
	/// view and the tag IconBase gets. For imobile both banner columns name imobileAdBanner, so one
	/// view serves both slots.
	/// </summary>
	[Theory]
	[InlineData("nend", "AdNendBigBanner", "NendAdBanner", "NendAdBanner2", "AdNendIcon", "Untagged")]
	[InlineData("imobile", "imobileAdBigBanner", "imobileAdBanner", "imobileAdBanner", "AdImobileIcon", "imobicon")]
	[InlineData("webview", "AdWebViewBigBanner", "AdWebViewBanner", "AdWebViewBanner2", "AdWebViewIcon", "webicon")]
	public void TheMenuSwapsBannersAndIconForTheBigBanner(string mode, string big, string banner, string banner2, string icon, string tag)
	{
		// StageScene.Load makes the Ad object before it runs this callback, so AdViews can find
		// it. The st2 manager gets the shared managers and the two buttons it uses.
		var s = StageScene.Load<ManagerSt2>("st2", (sc, m) =>
		{
			m.BM = sc.BM; m.CM = sc.CM; m.Serifu = sc.Serifu;
			m.BtnTap = GameObject.Find("BtnTap"); m.UpScreenCloseBtn = GameObject.Find("UpscreenCloseBtn");
			AdViews(mode);
		});
		// Only the nend mode keeps the NendAdBanner object, and every other mode removes it.
		Assert.Equal(mode == "nend", GameObject.Find("NendAdBanner") != null);
		Assert.Equal(tag, GameObject.Find("IconBase").tag);
		s.Tap("BtnMenu");
		Assert.True(Visible(big));
		// AdNendIcon is checked in every mode, not only nend, so the menu must hide it whatever
		// the icon mode is.
		Assert.False(Visible(banner) || Visible(banner2) || Visible(icon) || Visible("AdNendIcon"));
		s.Tap("btn_close");
		Assert.False(Visible(big));
		Assert.True(Visible(banner) && Visible(banner2) && Visible(icon) && Visible("AdNendIcon"));
		var am = GameObject.Find("Ad").GetComponent<AdManager>();
		// The second icon has its own hide and show pair, checked through AdNendIcon2 in every
		// mode.
		am.AdHideIcon2();
		Assert.False(Visible("AdNendIcon2"));
		am.AdShowIcon2();
		Assert.True(Visible("AdNendIcon2"));
	}

	[Fact]
	public void AnIMobileSecondBannerLeavesTheNendFirstBanner()
	{
		Engine.Reset();
		// Built without StageScene, so the Ad object is made here before AdViews. BannerMode2 is
		// overridden after AdViews has set every mode to nend.
		Engine.LoadScene("st2", () => { new GameObject("Ad").AddComponent<AdManager>(); AdViews("nend"); PlayerPrefs.SetString("BannerMode2", "imobile"); });
		Engine.Frame();
		// An imobile second banner removes only NendAdBanner2 and shows the imobile banner,
		// leaving the first nend banner in place.
		Assert.NotNull(GameObject.Find("NendAdBanner"));
		Assert.Null(GameObject.Find("NendAdBanner2"));
		Assert.True(Visible("imobileAdBanner"));
	}

	[Fact]
	public void TheRandomIconModeShowsEachOfTheThreeIcons()
	{
		var tags = new HashSet<string>();
		// The random mode picks one icon per load, so the scene is reloaded up to 60 times, and
		// the loop stops as soon as all three tags have been seen.
		for (int i = 0; i < 60 && tags.Count < 3; i++)
		{
			Engine.Reset();
			Engine.LoadScene("Title", () => { new GameObject("Ad").AddComponent<AdManager>(); AdViews("rand"); });
			var tag = GameObject.Find("IconBase").tag;
			// The chosen icon's view is the only one given IconBase as its base: AdImobileIcon
			// through iconBase, AdWebViewIcon through baseName.
			Assert.Equal(tag == "imobicon", GameObject.Find("AdImobileIcon").GetComponent<AdImobileIcon>().iconBase == "IconBase");
			Assert.Equal(tag == "webicon", GameObject.Find("AdWebViewIcon").GetComponent<AdWebViewIcon>().baseName == "IconBase");
			tags.Add(tag);
			// AdHideIcon must hide whichever icon was chosen, so all three views are checked as
			// hidden afterwards.
			GameObject.Find("Ad").GetComponent<AdManager>().AdHideIcon();
			Assert.False(Visible("AdNendIcon") || Visible("AdImobileIcon") || Visible("AdWebViewIcon"));
		}
		// The sorted set of tags must be exactly these three, so no other tag may have appeared.
		Assert.Equal(new[] { "Adicon2", "imobicon", "webicon" }, tags.OrderBy(t => t));
	}

	/// <summary>
	/// Scene sets these and Opened reads them. Because they are static, each Scene call replaces
	/// them.
	/// </summary>
	static GameObject escapeWall, questionWall;

	// a scene with the ad buttons and the walls; the walls are found in Start, then closed until an ad opens them
	static GameObject Scene(string level, string key, string value)
	{
		Engine.Reset();
		Engine.LoadScene(level, () =>
		{
			PlayerPrefs.SetString("adEnable", "adon");
			// A null value leaves the key unset, so a test can check the default mode.
			if (value != null) PlayerPrefs.SetString(key, value);
			new GameObject("Ad").AddComponent<AdManager>();
			// Plain objects for the buttons; the adoff test expects AdEscapeIcon and AdIconFrame
			// to be removed at start-up.
			foreach (var n in new[] { "MoreApp", "AdEscapeIcon", "AdIconFrame" }) new GameObject(n);
			new GameObject("ImobileWall").AddComponent<AdsImobile>();
			new GameObject("ImobileInterstitial").AddComponent<ImobileInterstitial>();
			escapeWall = new GameObject("Escape_wall");
			escapeWall.AddComponent<AdEscapeWall>();
			questionWall = new GameObject("QuestionWall");
		});
		Engine.Frame();
		// The walls are closed only after the first frame, which lets the scene's start-up find
		// them while they are still active.
		escapeWall.SetActive(false);
		questionWall.SetActive(false);
		// Clears the device calls made during start-up, so Opened reports only what the test
		// itself triggers.
		AndroidJavaObject.Calls.Clear();
		return GameObject.Find("Ad");
	}

	// the walls and device ads (the SDK method called) opened since the scene started
	static List<string> Opened()
	{
		// Constructor calls are logged with a "new " prefix and are skipped. For every other call
		// only the text after the last dot, the method name, is kept; a call ending in ".showWall"
		// gives showWall.
		var seen = AndroidJavaObject.Calls.Where(c => !c.StartsWith("new ")).Select(c => c.Substring(c.LastIndexOf('.') + 1)).ToList();
		if (GameObject.Find("ImobileWall").GetComponent<AdsImobile>().shown) seen.Add("ImobileWall");
		if (GameObject.Find("ImobileInterstitial").GetComponent<ImobileInterstitial>().shown) seen.Add("ImobileInterstitial");
		// Escape_wall counts only when it is active and its component says shown. QuestionWall has
		// no component, so being active is enough.
		if (escapeWall.activeInHierarchy && escapeWall.GetComponent<AdEscapeWall>().shown) seen.Add("Escape_wall");
		if (questionWall.activeInHierarchy) seen.Add("QuestionWall");
		return seen;
	}

	/// <summary>
	/// A null mode leaves WallMode unset, and MoreApp then opens the device wall through a showWall
	/// call.
	/// </summary>
	[Theory]
	[InlineData("imobile", "ImobileWall")]
	[InlineData("EscapeWall", "Escape_wall")]
	[InlineData("QuestionWall", "QuestionWall")]
	[InlineData("adcrops", "adcrops")]
	[InlineData(null, "showWall")]
	public void MoreAppOpensTheWallOfTheWallMode(string mode, string wall)
	{
		Scene("Title", "WallMode", mode);
		Assert.True(Engine.Tap("MoreApp"));
		// The list must hold exactly the one wall, so MoreApp may open nothing besides it.
		Assert.Equal(new[] { wall }, Opened());
	}

	[Theory]
	[InlineData("Title", "gamefeat", "show")]
	[InlineData("Title", "imobile", "ImobileInterstitial")]
	[InlineData("Title", "EscapeWall", "Escape_wall")]
	[InlineData("st2", null, "goodadon")]
	[InlineData("Title", null, null)]
	public void BackFromAPauseTheAdOfOnPauseAdOpens(string level, string mode, string ad)
	{
		var adObj = Scene(level, "OnPauseAd", mode);
		adObj.SendMessage("OnApplicationPause", true);
		// Pausing opens nothing. On resume the OnPauseAd mode picks the ad, and with no mode st2
		// gives a goodadon call while Title gives none.
		Assert.Empty(Opened());
		adObj.SendMessage("OnApplicationPause", false);
		Assert.Equal(ad == null ? new string[0] : new[] { ad }, Opened());
	}

	[Fact]
	public void WithAdsOffTheAdButtonsAreHiddenAndNoAdFollowsAPause()
	{
		// With adEnable set to adoff, the two icon objects are gone after start-up, MoreApp no
		// longer takes a tap, and resuming opens nothing.
		var adObj = Scene("st2", "adEnable", "adoff");
		Assert.Null(GameObject.Find("AdEscapeIcon"));
		Assert.Null(GameObject.Find("AdIconFrame"));
		Assert.False(Engine.Tap("MoreApp"));
		adObj.SendMessage("OnApplicationPause", false);
		Assert.Empty(Opened());
	}

	[Theory]
	[InlineData(320, 720, 1280, 0.5f, 2f, "Mobile")]
	[InlineData(160, 1280, 800, 1f, 1f, "Tablet")]
	public void TheDisplayMetricsGiveTheDpiRatiosAndTheDeviceShownInTheDebugOverlay(int dpi, int w, int h, float ratio, float webRatio, string device)
	{
		Engine.Reset();
		// AdManager reads the display metrics from the AndroidJavaObject fields, so they are set
		// after Reset and before the scene loads.
		AndroidJavaObject.Fields["densityDpi"] = dpi;
		AndroidJavaObject.Fields["widthPixels"] = w;
		AndroidJavaObject.Fields["heightPixels"] = h;
		AndroidJavaObject.Fields["xdpi"] = AndroidJavaObject.Fields["ydpi"] = (float)dpi;
		PlayerPrefs.SetString("BannerMode1", "nend");
		Engine.LoadScene("Title", () => new GameObject("Ad").AddComponent<AdManager>().DebugMode = true);
		// The values are already in PlayerPrefs right after LoadScene, before any Engine.Frame.
		Assert.Equal(ratio, PlayerPrefs.GetFloat("DpiRatio"));
		Assert.Equal(webRatio, PlayerPrefs.GetFloat("WebDpiRatio"));
		Assert.Equal(device, PlayerPrefs.GetString("Device"));
		// The debug overlay's labels are only present once a frame has run.
		Engine.Frame();
		Assert.Contains("Dpi == " + dpi, GUI.Labels);
		Assert.Contains("Device == " + device, GUI.Labels);
		Assert.Contains("bannermode == nend", GUI.Labels);
	}
}
