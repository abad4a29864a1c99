/*
 * Drives stage 19 through its four-digit keypad and the barrel it unlocks, checking the dialogue,
 * digit sprites and clear state after each tap. Load builds the scene objects by name and hands
 * them to ManagerSt19. Enter then types a code, where each digit is a count of taps, and presses
 * OK.
 */
using UnityEngine;
using Xunit;

public class St19Tests
{
	static StageScene Load()
	{
		return StageScene.Load<ManagerSt19>("st19", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.BookBtnSprite = new[] { s.Sprite("book_btn_left"), s.Sprite("book_btn_right") };
			s.Zoom("MemoSS");
			m.TenkeySSObj = s.Zoom("TenkeySS");
			m.BtnObj = new GameObject[4];
			m.NumSprite = new tk2dSprite[4];
			for (int i = 0; i < 4; i++)
			{
				m.BtnObj[i] = s.Obj("Btn" + (i + 1), m.TenkeySSObj.transform);
				m.NumSprite[i] = s.Sprite("Num" + (i + 1), "st19_tenkey_0", m.TenkeySSObj.transform);
			}
			s.Obj("OkBtn", m.TenkeySSObj.transform);
			m.BarrelObj = s.Zoom("Barrel");
			// The barrel starts untappable, and only a correct code makes it respond.
			m.BarrelObj.collider.enabled = false;
			m.BarrelUpFutaObj = GameObject.Find("BarrelFutaUp");
			// The lid is re-parented under the barrel, so it belongs to the barrel's zoom view.
			m.BarrelUpFutaObj.transform.parent = m.BarrelObj.transform;
			m.MemoObj = s.Obj("Memo", m.BarrelObj.transform);
			// The memo starts disabled, so it stays hidden until the lid is tapped away.
			MyException.Disable(m.MemoObj);
		});
	}

	static void Enter(StageScene s, params int[] taps)
	{
		for (int i = 0; i < taps.Length; i++)
			for (int t = 0; t < taps[i]; t++) s.Tap("Btn" + (i + 1));
		s.Tap("OkBtn");
	}

	[Fact]
	public void Code4122OpensTheBarrelAndItsMemoClearsTheStage()
	{
		var s = Load();
		s.Tap("MemoSS");
		Assert.Equal("どういうことかしら？\nリンゴが逆さまになっているわ・・・", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
		s.Tap("TenkeySS");
		Assert.Equal("どうすれば良いのかしら？", s.Serifu.text);
		Enter(s, 4, 1, 2, 2);
		Assert.Equal("st19_tenkey_4", GameObject.Find("Num1").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		Assert.Equal("正解みたいね！", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
		s.Tap("Barrel");
		Assert.Equal("樽だわ！", s.Serifu.text);
		Assert.False(StageScene.Shown("Memo"));
		s.Tap("BarrelFutaUp");
		// Tapping the lid destroys it outright rather than hiding it.
		Assert.Null(GameObject.Find("BarrelFutaUp"));
		Assert.True(StageScene.Shown("Memo"));
		s.Tap("Memo");
		Assert.True(StageScene.Cleared(19));
	}

	[Fact]
	public void DigitsWrapAtFiveSoFiveTapsIsAWrongCode()
	{
		var s = Load();
		s.Tap("TenkeySS");
		Enter(s, 5, 1, 2, 2);
		// Five taps bring digit one back to its 0 sprite, so 5,1,2,2 is read as 0,1,2,2.
		Assert.Equal("st19_tenkey_0", GameObject.Find("Num1").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		Assert.Equal("違うみたいだわ・・・", s.Serifu.text);
		Assert.False(s.Tap("Barrel"));
	}
}
