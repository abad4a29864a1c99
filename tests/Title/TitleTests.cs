/*
 * Boots the Title scene against a fresh game server and checks what it stores and sends, and what
 * it shows over time. Load resets the engine and the install list, then rewrites the actadrate
 * value in the server's settings. It runs the caller's PlayerPrefs setup before loading the scene,
 * so the boot reads those prefs, and then advances one frame. Later tests step time with
 * Engine.Seconds and read results from PlayerPrefs, the server's request log and named objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The Title scene as host/TitleScene.cs joins it, its settings and logs served by the server stand-in
public class TitleTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own server and request
	/// log.
	/// </summary>
	readonly GameServer server = Server.Fresh();

	TitleManager Load(string actadrate = "0", Action prefs = null)
	{
		Engine.Reset();
		InstallCheckPlugin.Installed.Clear();
		// Only the literal "<actadrate>0<" is replaced, so a settings file without that exact text
		// would be served unchanged.
		server.Settings = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameServer", "settings.xml"))
			.Replace("<actadrate>0<", "<actadrate>" + actadrate + "<");
		if (prefs != null) prefs();
		Engine.LoadScene("Title", TitleScene.Build);
		Engine.Frame();
		return GameObject.Find("TitleManager").GetComponent<TitleManager>();
	}

	[Fact]
	public void BootReadsTheSettingsLogsThePlayerAndShowsTheCollection()
	{
		var t = Load("0", () =>
		{
			PlayerPrefs.SetInt("actadRate", 3);
			for (int i = 1; i <= 6; i++) PlayerPrefs.SetString("Kobito" + i, "OK");
			PlayerPrefs.SetInt("ReviewFin", 1);
		});
		// The boot overwrote the pre-set 3 with the server's 0.
		Assert.Equal(0, PlayerPrefs.GetInt("actadRate"));
		Assert.Equal("com.example.actad", PlayerPrefs.GetString("actadPackage"));
		Assert.Equal("adoff", PlayerPrefs.GetString("adEnable"));
		Assert.Equal("appp", PlayerPrefs.GetString("WallMode"));
		Assert.Equal(0, PlayerPrefs.GetInt("MyScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("os"));
		// The boot stores a nine-digit player hash and posts it, with score and os, as the only
		// form fields.
		Assert.InRange(PlayerPrefs.GetInt("myHash"), 111111111, 999999999);
		var log = server.Requests.Single(r => r.Url == "http://game-server.example/app/clear_update.php");
		Assert.Equal("POST", log.Method);
		Assert.Equal(new Dictionary<string, string> { { "myHash", PlayerPrefs.GetInt("myHash").ToString() }, { "MyScore", "0" }, { "os", "1" } }, log.Form);
		Assert.Equal("タイトルBGM", AudioController.music);
		for (int i = 0; i < 6; i++)
		{
			Assert.False(t.QuestionSprite[i].renderer.enabled);
			Assert.Equal(new Color(1, 1, 1, 1), t.KobitoSprite[i].color);
		}
		// A seventh figure is also shown at full colour, beyond the six collected ones.
		Assert.Equal(new Color(1, 1, 1, 1), t.KobitoSprite[6].color);
		Assert.False(t.CollectionBtnSprite.renderer.enabled);
		Assert.False(Engine.Tap("CollectionBtn"));
	}

	[Fact]
	public void ASettingThatIsNotANumberKeepsTheOldValue()
	{
		Load("x", () => PlayerPrefs.SetInt("actadRate", 3));
		// A non-numeric setting ("x") leaves the stored 3 in place instead of resetting it.
		Assert.Equal(3, PlayerPrefs.GetInt("actadRate"));
	}

	[Fact]
	public void TheAdWindowOpensAfterTheBootAndATapClosesIt()
	{
		var t = Load("10");
		Engine.Seconds(2.2f);
		// The ad window appears between 2.2 and 2.4 seconds after boot.
		Assert.Null(GameObject.Find("webViewObjectAdView"));
		Engine.Seconds(0.2f);
		Assert.Equal(new Vector3(12, 0, -300), t.AdWindowBg.transform.position);
		var web = GameObject.Find("webViewObjectAdView").GetComponent<WebViewObject>();
		Assert.True(web.visible);
		Assert.Equal("http://adview.example/app/adview.php?os=android&aid=10127&version=", web.url);
		Assert.Equal(new[] { 270, 518, 270, 518 }, web.margins);
		// At first the ad ignores taps, and two seconds later a tap closes it and moves the
		// background back to the origin.
		Assert.False(Engine.Tap("AdView"));
		Engine.Seconds(2);
		Assert.True(Engine.Tap("AdView"));
		Assert.False(web.visible);
		Assert.Equal(new Vector3(0, 0, 0), t.AdWindowBg.transform.position);
	}

	[Fact]
	public void NoAdWindowWhenTheAdvertisedAppIsInstalled()
	{
		var t = Load("10", () => InstallCheckPlugin.Installed.Add("com.example.actad"));
		Engine.Seconds(3);
		Assert.Null(GameObject.Find("webViewObjectAdView"));
		Assert.Equal(new Vector3(0, 0, 0), t.AdWindowBg.transform.position);
	}

	// the values where a tween turned back
	static float[] Turns(List<float> v)
	{
		// A turn is an index whose incoming and outgoing differences have opposite signs. For
		// example, 0, 0.5, 1, 0.5 gives (0.5)(-0.5) < 0 at index 2, so it returns 1. Flat steps
		// multiply to 0 and never count.
		return Enumerable.Range(1, v.Count - 2).Where(i => (v[i] - v[i - 1]) * (v[i + 1] - v[i]) < 0)
			.Select(i => (float)Math.Round(v[i], 3)).ToArray();
	}

	[Fact]
	public void TheTitleMenRockBackAndForth()
	{
		Load();
		Func<string, Transform> man = n => GameObject.Find(n).transform;
		List<float> rot = new List<float>(), y = new List<float>(), scale = new List<float>();
		// 80 frames cover several swings, so each figure's turning points can be checked in order.
		for (int i = 0; i < 80; i++)
		{
			Engine.Frame();
			rot.Add(man("Man1").eulerAngles.z);
			y.Add(man("Man2").position.y);
			scale.Add(man("Man3").localScale.x);
		}
		Assert.Equal(new[] { 1f, -1f, 1f, -1f, 1f }, Turns(rot));
		// The second figure bobs between heights 10 and 0, while the others rock by rotation and
		// pulse by scale.
		Assert.Equal(new[] { 10f, 0f, 10f }, Turns(y));
		Assert.Equal(new[] { 0.8f, 1f, 0.8f, 1f, 0.8f }, Turns(scale));
	}

	[Fact]
	public void StartLoadsTheFirstSceneAfterASecond()
	{
		Load();
		TitleScene.Tap("StartBtn");
		Engine.Seconds(0.9f);
		// No level has loaded at 0.9 seconds, and "1st" has loaded by 1.1 seconds.
		Assert.Empty(Engine.LevelsLoaded);
		Engine.Seconds(0.2f);
		Assert.Equal(new[] { "1st" }, Engine.LevelsLoaded);
	}

	[Fact]
	public void TheCollectionOpensOnceStage12IsClearedAndCloses()
	{
		var t = Load("0", () => { PlayerPrefs.SetInt("StageNo12", 1); PlayerPrefs.SetString("Kobito1", "OK"); });
		Assert.False(t.Collection.activeInHierarchy);
		TitleScene.Tap("CollectionBtn");
		Assert.True(t.Collection.activeInHierarchy);
		Assert.NotNull(GameObject.Find("StNum1"));
		// Only collected figures get a stage number, and uncollected ones show their question
		// mark.
		Assert.Null(GameObject.Find("StNum2"));
		Assert.True(GameObject.Find("Question2").renderer.enabled);
		TitleScene.Tap("CollectionClose");
		Assert.False(t.Collection.activeInHierarchy);
	}

	[Fact]
	public void TheLogoIsDestroyedAfterAFifthOfASecond()
	{
		Load();
		Engine.Seconds(0.1f);
		Assert.NotNull(GameObject.Find("TitleLogo"));
		Engine.Seconds(0.15f);
		// The logo still exists at 0.1 seconds and has been destroyed by 0.25 seconds.
		Assert.Null(GameObject.Find("TitleLogo"));
	}
}
