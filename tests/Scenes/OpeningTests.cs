/*
 * Plays the Opening scene. Four taps on its tap button each bring a line and a picture, the screen
 * fades to black, and a fifth tap loads the first stage.
 */
using UnityEngine;
using Xunit;

public class OpeningTests
{
	// the scene's NGUI tap button sends SerifuChange to Opening when it is hit
	static bool Tap(Opening op) { return StageScene.Press(op.TapBtnSprite.gameObject, op, "SerifuChange"); }

	[Fact]
	public void FiveTapsTellTheStoryAndLoadTheFirstStage()
	{
		Engine.Reset();
		Opening op = null;
		Engine.LoadScene("Opening", () =>
		{
			op = new GameObject("Opening").AddComponent<Opening>();
			op.PictureSprite = new GameObject("Picture").AddComponent<tk2dSprite>();
			op.PictureSprite.SetSprite("op_picture_1");
			op.TapBtnSprite = new GameObject("TapBtn").AddComponent<UISprite>();
			op.SerifuLabel = new GameObject("Serifu").AddComponent<UILabel>();
			op.BgBlackSprite = new GameObject("BgBlack").AddComponent<tk2dSprite>();
			// The black cover starts clear; after the fourth tap its alpha must reach 1.
			op.BgBlackSprite.color = new Color(0, 0, 0, 0);
		});
		Engine.Frame();
		Assert.Equal("タイトルBGM", AudioController.music);

		var lines = new[] { "「目が覚めたのか！", "診察の結果を聞かされる男性", "「姫、七人の小人は覚えているかい？」", "白雪姫は包帯を触りながら" };
		var pictures = new[] { "op_picture_2", "op_picture_3", "op_picture_4", "op_picture_4" };
		for (int i = 0; i < 4; i++)
		{
			Assert.True(Tap(op));
			Assert.False(op.TapBtnSprite.enabled);
			// A tap while the text is still running is not taken, because the button is disabled.
			Assert.False(Tap(op));
			Engine.Seconds(5);
			Assert.StartsWith(lines[i], op.SerifuLabel.text);
			Assert.Equal(pictures[i], op.PictureSprite.GetCurrentSpriteDef().name);
			Assert.True(op.TapBtnSprite.enabled);
		}
		Assert.True(op.BgBlackSprite.color.a >= 1);
		Assert.True(Tap(op));
		// One frame lets the level load. LevelsLoaded proves that st1 was the only level loaded.
		Engine.Frame();
		Assert.Equal("st1", Application.loadedLevelName);
		Assert.Equal(new[] { "st1" }, Engine.LevelsLoaded);
	}
}
