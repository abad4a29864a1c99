/*
 * Checks stage 11: a four-digit keypad unlocks the kitchen stove, and the memo inside the stove
 * clears the stage. Load builds the keypad close-up with four digit sprites that start at a_0. It
 * also builds the stove close-up with its collider off and the memo inside it. One test enters the
 * right code and walks to the kitchen; the other enters a wrong last digit and expects the stove
 * to stay untappable.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class St11Tests
{
	static StageScene Load()
	{
		return StageScene.Load<ManagerSt11>("st11", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.UpScreenCloseBtn = GameObject.Find("UpscreenCloseBtn");
			m.BtnTap = GameObject.Find("BtnTap");
			m.BookBtnLeft_sprt = s.Sprite("BookBtn_Left");
			m.TenkeySS_obj = s.Zoom("St11_Tenkey");
			m.Num_Sprt = Enumerable.Range(1, 4).Select(i => s.Sprite("tenkey_btn" + i, "a_0", m.TenkeySS_obj.transform)).ToArray();
			m.Btn_obj = m.Num_Sprt.Select(n => n.gameObject).ToArray();
			m.Ok_sprt = s.Sprite("tenkey_ok", "", m.TenkeySS_obj.transform);
			m.TargetSS_obj = s.Zoom("KitchenKamado");
			m.TargetSS_obj.collider.enabled = false;
			s.Obj("memo_up", m.TargetSS_obj.transform);
		});
	}

	/// <summary>
	/// Taps each of the four buttons as many times as its digit, then OK. The code is read by index
	/// 0 to 3, so fewer than four values throws. Entering 4,5,1,3 leaves button 4 on a_3, so each
	/// tap steps that digit up by one.
	/// </summary>
	static void Enter(StageScene s, params int[] code)
	{
		for (int b = 0; b < 4; b++)
			for (int i = 0; i < code[b]; i++) s.Tap("tenkey_btn" + (b + 1));
		s.Tap("tenkey_ok");
	}

	[Fact]
	public void TheCodeUnlocksTheKamadoAndItsMemoClearsTheStage()
	{
		var s = Load();
		s.Tap("St11_Tenkey");
		Assert.StartsWith("鍵が掛かってるわ", s.Serifu.text);
		Enter(s, 4, 5, 1, 3);
		Assert.Equal("a_3", GameObject.Find("tenkey_btn4").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		Assert.Equal("正解みたいね！", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
		// After the right code, the keypad close-up can no longer be tapped.
		Assert.False(s.Tap("St11_Tenkey"));
		// Three moves to the left from the starting room bring the kitchen on screen.
		for (int i = 0; i < 3; i++) s.Tap("BtnLeft");
		Assert.Equal("room_kitchen", GameObject.Find("StageName").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		s.Tap("KitchenKamado");
		Assert.Equal("メモがあるわ！", s.Serifu.text);
		s.Tap("memo_up");
		Assert.True(StageScene.Cleared(11));
	}

	[Fact]
	public void AWrongCodeKeepsTheKamadoShut()
	{
		var s = Load();
		s.Tap("St11_Tenkey");
		// Only the last digit differs from the right code, which is enough to keep the stove shut.
		Enter(s, 4, 5, 1, 2);
		Assert.Equal("違うみたいだわ・・・", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
		Assert.False(s.Tap("KitchenKamado"));
	}
}
