/*
 * Plays the BadEnd scene through its tap button. Seven taps each bring a line and a picture, an
 * eighth hides the dialogue and the prince, and a ninth shows the blood, the note that a second
 * round was added, and the button. Every field BadEnd uses is made in the LoadScene callback,
 * before the scene's first frame.
 */
using UnityEngine;
using Xunit;

public class BadEndTests
{
	// the scene's NGUI tap button sends SerifuChange to BadEnd when it is hit
	static bool Tap(BadEnd end) { return StageScene.Press(end.TapBtnSprite.gameObject, end, "SerifuChange"); }

	[Fact]
	public void NineTapsEndWithTheSecondRoundAdded()
	{
		Engine.Reset();
		BadEnd end = null;
		Engine.LoadScene("BadEnd", () =>
		{
			end = new GameObject("BadEnd").AddComponent<BadEnd>();
			end.PictureSprite = new GameObject("Picture").AddComponent<tk2dSprite>();
			end.TapBtnSprite = new GameObject("TapBtn").AddComponent<UISprite>();
			end.SerifuLabel = new GameObject("Serifu").AddComponent<UILabel>();
			end.BgBlackSprite = new GameObject("BgBlack").AddComponent<tk2dSprite>();
			end.PrinceTalkSprite = new GameObject("PrinceTalk").AddComponent<tk2dSprite>();
			end.BloodSprite = new GameObject("Blood").AddComponent<tk2dSprite>();
			// The blood starts hidden and BtnObj starts inactive, so the final asserts prove that
			// the ninth tap turned them on.
			end.BloodSprite.renderer.enabled = false;
			end.BtnObj = new GameObject("Btn");
			end.BtnObj.SetActive(false);
		});
		Engine.Frame();
		Assert.Equal("バッドエンドBGM", AudioController.music);

		// the line and picture after each tap; taps 5 and 6 only add lines, the button stays on
		var lines = new[] { "「あっ・・・！」", "私、王子様に・・・」", "あの日の夜のこと・・・」", "斧が握られていました",
			"苦しむこともなかったのに」", "僕は愛せない」", "「やっ・・・来ないで・・・！」" };
		var pictures = new[] { "badend_2", "badend_5", "badend_6", "badend_6", "badend_6", "badend_6", "badend_7" };
		for (int i = 0; i < 7; i++)
		{
			Assert.True(Tap(end));
			// After taps 5 and 6 (i is 4 and 5) the button is still enabled right away. After
			// every other tap it is disabled until the text has run, and the 13 s wait covers
			// that.
			Assert.Equal(i == 4 || i == 5, end.TapBtnSprite.enabled);
			Engine.Seconds(13);
			Assert.EndsWith(lines[i], end.SerifuLabel.text);
			Assert.True(end.SerifuLabel.gameObject.activeInHierarchy);
			Assert.Equal(pictures[i], end.PictureSprite.GetCurrentSpriteDef().name);
			Assert.True(end.TapBtnSprite.enabled);
		}
		Assert.True(Tap(end));
		// One second is enough for the eighth tap's change to show.
		Engine.Seconds(1);
		Assert.False(end.SerifuLabel.gameObject.activeInHierarchy);
		Assert.False(end.PrinceTalkSprite.renderer.enabled);
		Assert.True(end.TapBtnSprite.enabled);

		Assert.True(Tap(end));
		// The ninth tap removes the tap button at once, while the ending's effects take up to 4 s.
		Assert.False(end.TapBtnSprite.gameObject.activeInHierarchy);
		Engine.Seconds(4);
		Assert.True(end.BloodSprite.renderer.enabled);
		Assert.Equal("2週目が追加されました", end.SerifuLabel.text);
		Assert.True(end.SerifuLabel.gameObject.activeInHierarchy);
		Assert.True(end.BtnObj.activeInHierarchy);
	}
}
