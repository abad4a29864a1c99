/*
 * Plays the Ending scene by tapping BtnTap. Taps are not taken until the intro has run, each later
 * tap moves to the next part, and the sixth tap ends on the congratulation sprite and the button.
 * A false result from Engine.Tap means BtnTap could not be hit, as at the start, where it is made
 * inactive. Each wait is long enough for that step's fades.
 */
using UnityEngine;
using Xunit;

public class EndingTests
{
	static tk2dSprite Sprite(string name) { return new GameObject(name).AddComponent<tk2dSprite>(); }

	[Fact]
	public void FiveTapsOnBtnTapEndWithCongratulations()
	{
		Engine.Reset();
		Ending end = null;
		Engine.LoadScene("Ending", () =>
		{
			end = new GameObject("Ending").AddComponent<Ending>();
			end.BgObj = new[] { new GameObject("BgNight"), new GameObject("BgDay") };
			end.BgObj[1].SetActive(false);
			end.FontSprite = new[] { Sprite("Font1"), Sprite("Font2"), Sprite("Font3") };
			end.SerifuObj = new GameObject("SerifuWindow");
			end.Name = new GameObject("Name").AddComponent<UILabel>();
			end.Serifu = new GameObject("Serifu").AddComponent<UILabel>();
			// Name and Serifu are children of the window, so hiding SerifuWindow hides both.
			end.Name.transform.parent = end.Serifu.transform.parent = end.SerifuObj.transform;
			end.SerifuObj.SetActive(false);
			end.BtnTapObj = new GameObject("BtnTap");
			end.BtnTapObj.SetActive(false);
			end.BtnObj = new GameObject("Btn");
			end.BtnObj.SetActive(false);
			end.BgSprite = Sprite("Bg");
			end.EndFontSprite = Sprite("EndFont");
			end.CongratulationSprite = Sprite("Congratulation");
			end.BgTownSprite = new[] { Sprite("Town1"), Sprite("Town2") };
			end.BgBlackSprite = Sprite("BgBlack");
		});
		Engine.Frame();
		Assert.Equal("エンディング", AudioController.music);
		// BtnTap starts inactive, and 9 s of intro pass before it can be hit.
		Assert.False(Engine.Tap("BtnTap"));
		Engine.Seconds(9);

		Assert.True(Engine.Tap("BtnTap"));
		// The first tap plays the decide sound, hides the first font sprite and opens the
		// dialogue.
		Assert.Contains("決定ボタン", AudioController.Played);
		Assert.False(end.FontSprite[0].renderer.enabled);
		Assert.True(end.SerifuObj.activeInHierarchy);

		Assert.True(Engine.Tap("BtnTap"));
		Assert.False(end.SerifuObj.activeInHierarchy);
		// After the second tap the button takes no tap until the 5 s wait has passed.
		Assert.False(Engine.Tap("BtnTap"));
		Engine.Seconds(5);

		Assert.True(Engine.Tap("BtnTap"));
		Engine.Seconds(3);
		// The fourth step fades the background out within 3 s.
		Assert.True(end.BgSprite.color.a <= 0);

		Assert.True(Engine.Tap("BtnTap"));
		Assert.Equal("神代美幸", end.Name.text);
		Assert.StartsWith("あれ？\nあそこで遊んでるのは実樹？", end.Serifu.text);
		Assert.True(end.SerifuObj.activeInHierarchy);
		Engine.Seconds(7);
		// Within 7 s of the fifth tap, the night background gives way to the day one.
		Assert.False(end.BgObj[0].activeInHierarchy);
		Assert.True(end.BgObj[1].activeInHierarchy);

		Assert.True(Engine.Tap("BtnTap"));
		Assert.False(end.SerifuObj.activeInHierarchy);
		Assert.False(end.BtnTapObj.activeInHierarchy);
		Engine.Seconds(3);
		// Three seconds after the last tap the congratulation is fully opaque and BtnObj is
		// active.
		Assert.True(end.CongratulationSprite.color.a >= 1);
		Assert.True(end.BtnObj.activeInHierarchy);
	}
}
