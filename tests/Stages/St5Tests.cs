/*
 * Runs stage 5's desk keypad: four digit buttons each advance their own number sprite, and the OK
 * button checks the code. Load creates the buttons, the sprites starting at n_0 and the desk zoom,
 * whose collider stays off until the code is right.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class St5Tests
{
	static StageScene Load()
	{
		return StageScene.Load<ManagerSt5>("st5", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.UpScreenCloseBtn = GameObject.Find("UpscreenCloseBtn");
			m.BtnTap = GameObject.Find("BtnTap");
			m.BookBtnLeft_sprt = s.Sprite("BookBtn_Left");
			m.BookBtnRight_sprt = s.Sprite("BookBtn_Right");
			m.TenkeySS_obj = s.Zoom("TenKey");
			var t = m.TenkeySS_obj.transform;
			m.Btn_Obj = new[] { "tenkey_btn1", "tenkey_btn2", "tenkey_btn3", "tenkey_btn4", "tenkey_ok_btn" }
				.Select(n => s.Obj(n, t)).ToArray();
			m.Num_sprt = Enumerable.Range(1, 4).Select(i => s.Sprite("tenkey_num" + i, "n_0", t)).ToArray();
			m.TargetSS_obj = s.Zoom("DeskRight");
			m.TargetSS_obj.collider.enabled = false;
			s.Obj("memo_up", m.TargetSS_obj.transform);
		});
	}

	static void Enter(StageScene s, params int[] code)
	{
		// It reads exactly four entries, so a shorter array throws IndexOutOfRange.
		for (int i = 0; i < 4; i++)
			for (int k = 0; k < code[i]; k++) s.Tap("tenkey_btn" + (i + 1));
		s.Tap("tenkey_ok_btn");
	}

	[Fact]
	public void TheCodeOpensTheDeskAndTheMemoClearsTheStage()
	{
		var s = Load();
		s.Tap("TenKey");
		Assert.StartsWith("鍵が掛かってるわ", s.Serifu.text);
		Enter(s, 5, 4, 2, 9);
		// Nine taps reach n_9, so this keypad does not wrap before nine.
		Assert.Equal("n_9", GameObject.Find("tenkey_num4").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		Assert.Equal("正解みたいね！", s.Serifu.text);
		// After a correct code the keypad stops accepting taps.
		Assert.False(s.Tap("tenkey_btn1"));
		s.Tap("UpscreenCloseBtn");
		s.Tap("DeskRight");
		Assert.Equal("メモがあるわ！", s.Serifu.text);
		s.Tap("memo_up");
		Assert.True(StageScene.Cleared(5));
	}

	[Fact]
	public void AWrongCodeKeepsTheDeskShut()
	{
		var s = Load();
		s.Tap("TenKey");
		Enter(s, 5, 4, 2, 8);
		Assert.Equal("違うみたいだわ・・・", s.Serifu.text);
		// A code that is one digit off, 5,4,2,8, leaves the desk's collider off.
		Assert.False(s.Tap("DeskRight"));
	}
}
