/*
 * Tests stage 9's safe. Here the four number sprites are the buttons themselves, so Btn_Obj is
 * built from their game objects. Three taps on the first digit and seven on the second, leaving
 * the rest at 0, is accepted. OK then moves the view to St9_BoxUp, where the memo is.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class St9Tests
{
	static StageScene Load()
	{
		return StageScene.Load<ManagerSt9>("st9", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.UpScreenCloseBtn = GameObject.Find("UpscreenCloseBtn");
			m.BtnTap = GameObject.Find("BtnTap");
			m.BookBtnLeft_sprt = s.Sprite("BookBtn_Left");
			var tenkey = s.Zoom("St9_Tenkey").transform;
			m.Num_Sprt = Enumerable.Range(1, 4).Select(i => s.Sprite("tenkey_btn" + i, "n_0", tenkey)).ToArray();
			// Each button is the same object as its digit sprite, so a tap and the sprite it
			// changes cannot drift apart.
			m.Btn_Obj = m.Num_Sprt.Select(n => n.gameObject).ToArray();
			m.TenkeyOk_sprt = s.Sprite("tenkey_ok", "", tenkey);
			s.Obj("memo_up", s.Zoom("St9_BoxUp").transform);
		});
	}

	static void Press(StageScene s, int btn, int times)
	{
		// Taps one button the given number of times, and zero times taps nothing.
		for (int i = 0; i < times; i++) s.Tap("tenkey_btn" + btn);
	}

	[Fact]
	public void TheSafeCodeOpensTheBoxAndItsMemoClearsTheStage()
	{
		var s = Load();
		s.Tap("St9_Tenkey");
		Assert.StartsWith("鍵が掛かってるわ", s.Serifu.text);
		Press(s, 1, 3);
		Press(s, 2, 7);
		Assert.Equal("n_7", GameObject.Find("tenkey_btn2").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		s.Tap("tenkey_ok");
		Assert.Equal("正解みたいね！", s.Serifu.text);
		Assert.Equal("St9_BoxUp", s.BM.UpScreenNameString);
		Assert.False(s.Tap("tenkey_btn1"));
		s.Tap("memo_up");
		Assert.True(StageScene.Cleared(9));
	}

	[Fact]
	public void AWrongCodeKeepsTheSafeShut()
	{
		var s = Load();
		s.Tap("St9_Tenkey");
		// Only the first digit is set here, so the code reads 3,0,0,0 and the view stays on the
		// keypad.
		Press(s, 1, 3);
		s.Tap("tenkey_ok");
		Assert.Equal("違うみたいだわ・・・", s.Serifu.text);
		Assert.Equal("St9_Tenkey", s.BM.UpScreenNameString);
	}
}
