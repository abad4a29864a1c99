/*
 * Loads st2 with a BarManager wired to two web-view banners and a web-view icon. For each adEnable
 * value it checks where the bar, the tool area and the banners are placed, and which views each ad
 * message shows or hides.
 */
using UnityEngine;
using Xunit;

public class BarManagerTests
{
	/// <summary>
	/// Load sets these and Views reads them; each Load replaces them.
	/// </summary>
	static AdWebViewBanner top, bottom;
	static AdWebViewIcon icon;

	static BarManager Load(int mode)
	{
		Engine.Reset();
		BarManager bar = null;
		Engine.LoadScene("st2", () =>
		{
			// adEnable is an int here, and the theory rows treat it as bits: 1 means a top banner,
			// 2 a bottom one, 3 both.
			PlayerPrefs.SetInt("adEnable", mode);
			PlayerPrefs.SetInt("toolpos", 10);
			new GameObject("NendAdBanner").AddComponent<tk2dSprite>();
			bar = new GameObject("BarManager").AddComponent<BarManager>();
			bar.BottomBar = new GameObject("BottomBar");
			icon = new GameObject("AdWebViewIcon").AddComponent<AdWebViewIcon>();
			top = new GameObject("AdViewTop").AddComponent<AdWebViewBanner>();
			bottom = new GameObject("AdViewBottom").AddComponent<AdWebViewBanner>();
			bar.AdWebViewIcon = icon.gameObject;
			bar.AdViewTop = top.gameObject;
			bar.AdViewBottom = bottom.gameObject;
			bar.Toolarea = new GameObject("Toolarea").AddComponent<Toolarea>().gameObject;
		});
		Engine.Frame();
		return bar;
	}

	static bool[] Views() { return new[] { top.visible, bottom.visible, icon.visible }; }

	[Theory]
	[InlineData(0, false, false)]
	[InlineData(1, true, false)]
	[InlineData(2, false, true)]
	[InlineData(3, true, true)]
	public void TheBarMakesRoomForTheAdViewsOfTheMode(int mode, bool atTop, bool atBottom)
	{
		var bar = Load(mode);
		// The icon shows in every mode except 0.
		Assert.Equal(new[] { atTop, atBottom, mode > 0 }, Views());
		// the tool area on the bottom banner's top (50); the bar above it (then toolpos) or at the screen's bottom edge
		Assert.Equal(50, bar.Toolarea.transform.position.y);
		// With a bottom banner the bar sits 60 above the screen's bottom edge, so -568 + 60 =
		// -508. Without one it sits on the edge at -568.
		Assert.Equal(atBottom ? -508 : -568, bar.BottomBar.transform.position.y);
		Assert.Equal(atTop ? 568 : 0, top.transform.position.y);
		Assert.Equal(atBottom ? -568 : 0, bottom.transform.position.y);
		// AdOff hides only the banners. AdDisplayOn shows all three views whatever the mode,
		// AdDisplayOff hides all three, and AdOn brings back the mode's own set.
		bar.SendMessage("AdOff");
		Assert.Equal(new[] { false, false, mode > 0 }, Views());
		bar.SendMessage("AdDisplayOn");
		Assert.Equal(new[] { true, true, true }, Views());
		bar.SendMessage("AdDisplayOff");
		Assert.Equal(new[] { false, false, false }, Views());
		bar.SendMessage("AdOn");
		Assert.Equal(new[] { atTop, atBottom, mode > 0 }, Views());
	}
}
