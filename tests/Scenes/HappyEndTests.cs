/*
 * Plays the HappyEnd scene through its tap button. Five taps each bring a line and, for the first
 * four, a picture; a sixth tap shows the last line and the button.
 */
using UnityEngine;
using Xunit;

public class HappyEndTests
{
	// the scene's NGUI tap button sends SerifuChange to HappyEnd when it is hit
	static bool Tap(HappyEnd end) { return StageScene.Press(end.TapBtnSprite.gameObject, end, "SerifuChange"); }

	[Fact]
	public void SixTapsEndWithTheWeddingAndTheButton()
	{
		Engine.Reset();
		HappyEnd end = null;
		Engine.LoadScene("HappyEnd", () =>
		{
			end = new GameObject("HappyEnd").AddComponent<HappyEnd>();
			end.PictureSprite = new GameObject("Picture").AddComponent<tk2dSprite>();
			end.TapBtnSprite = new GameObject("TapBtn").AddComponent<UISprite>();
			end.SerifuLabel = new GameObject("Serifu").AddComponent<UILabel>();
			end.BgBlackSprite = new GameObject("BgBlack").AddComponent<tk2dSprite>();
			end.BgBlack2Sprite = new GameObject("BgBlack2").AddComponent<tk2dSprite>();
			end.PictureFrameObj = new GameObject("PictureFrame");
			end.BtnObj = new GameObject("Btn");
			end.BtnObj.SetActive(false);
		});
		Engine.Frame();
		Assert.Equal("ハッピーエンドBGM", AudioController.music);

		var lines = new[] { "「白雪姫、それは----」", "「お母様・・・」", "聞いて固まりました", "白雪姫には用はない・・・！」", "去って行きました" };
		for (int i = 0; i < 5; i++)
		{
			Assert.True(Tap(end));
			// Each tap disables the tap button, so a second tap straight away is not taken. The
			// button comes back within 5 s, together with the new text.
			Assert.False(end.TapBtnSprite.enabled);
			Assert.False(Tap(end));
			Engine.Seconds(5);
			Assert.EndsWith(lines[i], end.SerifuLabel.text);
			// Taps one to four bring happyend_1 to happyend_4; the fifth tap's picture is not
			// checked.
			if (i < 4) Assert.Equal("happyend_" + (i + 1), end.PictureSprite.GetCurrentSpriteDef().name);
			Assert.True(end.TapBtnSprite.enabled);
		}
		// After the fifth tap the picture frame is hidden and the second black sprite has turned
		// to bg_white.
		Assert.False(end.PictureFrameObj.activeInHierarchy);
		Assert.Equal("bg_white", end.BgBlack2Sprite.GetCurrentSpriteDef().name);

		Assert.True(Tap(end));
		Engine.Seconds(5);
		Assert.EndsWith("王子様と幸せに暮らしましたとさ", end.SerifuLabel.text);
		// The last tap removes the tap button and shows BtnObj, which was made inactive in setup.
		Assert.False(end.TapBtnSprite.gameObject.activeInHierarchy);
		Assert.True(end.BtnObj.activeInHierarchy);
	}
}
