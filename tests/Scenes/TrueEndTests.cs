/*
 * Plays the TrueEnd scene through its tap button. The first tap fades the picture out and the
 * black cover and talk sprite in. The next two taps bring trueend_2 and trueend_3, then come a
 * talk sprite and the last line, and the final tap brings the collection hint with the button.
 */
using UnityEngine;
using Xunit;

public class TrueEndTests
{
	// the scene's NGUI tap button sends SerifuChange to TrueEnd when it is hit
	static bool Tap(TrueEnd end) { return StageScene.Press(end.TapBtnSprite.gameObject, end, "SerifuChange"); }

	[Fact]
	public void SixTapsEndWithTheCollectionHints()
	{
		Engine.Reset();
		TrueEnd end = null;
		Engine.LoadScene("TrueEnd", () =>
		{
			end = new GameObject("TrueEnd").AddComponent<TrueEnd>();
			end.PictureSprite = new GameObject("Picture").AddComponent<tk2dSprite>();
			end.TapBtnSprite = new GameObject("TapBtn").AddComponent<UISprite>();
			end.SerifuLabel = new GameObject("Serifu").AddComponent<UILabel>();
			end.BgBlackSprite = new GameObject("BgBlack").AddComponent<tk2dSprite>();
			// The black cover and the talk sprite start clear, so reaching alpha 1 shows that the
			// first tap's fade ran.
			end.BgBlackSprite.color = new Color(0, 0, 0, 0);
			end.BgBlack2Sprite = new GameObject("BgBlack2").AddComponent<tk2dSprite>();
			end.TalkSprite = new GameObject("Talk").AddComponent<tk2dSprite>();
			end.TalkSprite.color = new Color(1, 1, 1, 0);
			end.PictureFrameObj = new GameObject("PictureFrame");
			end.BtnObj = new GameObject("Btn");
			end.BtnObj.SetActive(false);
		});
		Engine.Frame();
		Assert.Equal("トゥルーエンドBGM", AudioController.music);

		Assert.True(Tap(end));
		// A second tap straight away is not taken while the first step runs.
		Assert.False(Tap(end));
		Engine.Seconds(6);
		Assert.True(end.PictureSprite.color.a <= 0);
		Assert.True(end.BgBlackSprite.color.a >= 1);
		Assert.True(end.TalkSprite.color.a >= 1);
		Assert.True(end.TapBtnSprite.enabled);

		// i is the picture number, 2 and then 3, and both taps show a line that starts the same
		// way.
		for (int i = 2; i <= 3; i++)
		{
			Assert.True(Tap(end));
			Assert.False(end.TapBtnSprite.enabled);
			Engine.Seconds(3);
			Assert.False(end.TalkSprite.renderer.enabled);
			Assert.StartsWith("華やかな式場に燃えながら", end.SerifuLabel.text);
			Assert.Equal("trueend_" + i, end.PictureSprite.GetCurrentSpriteDef().name);
			Assert.True(end.TapBtnSprite.enabled);
		}

		// The fourth tap hides the dialogue and shows the talk sprite trueend_serihu_4.
		Assert.True(Tap(end));
		Engine.Seconds(3);
		Assert.False(end.SerifuLabel.gameObject.activeInHierarchy);
		Assert.True(end.TalkSprite.renderer.enabled);
		Assert.Equal("trueend_serihu_4", end.TalkSprite.GetCurrentSpriteDef().name);

		Assert.True(Tap(end));
		Engine.Seconds(3);
		Assert.False(end.TalkSprite.renderer.enabled);
		Assert.EndsWith("母が力尽きるまで笑っていたとさ", end.SerifuLabel.text);

		Assert.True(Tap(end));
		// The sixth tap removes the tap button at once; the hint text and BtnObj follow within 3
		// s.
		Assert.False(end.TapBtnSprite.gameObject.activeInHierarchy);
		Engine.Seconds(3);
		Assert.StartsWith("※コレクションヒント※\n【st13】本がたくさんある場所にいるよ", end.SerifuLabel.text);
		Assert.True(end.BtnObj.activeInHierarchy);
	}
}
