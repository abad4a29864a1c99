/*
 * Checks stage 15: the code 5173 opens the right-hand desk, which holds a shelf handle. The handle
 * opens the library shelf to reach the memo that clears the stage. Load builds a keypad whose four
 * digit sprites start at n_0, and the desk close-up with its collider off. The wrong-code test
 * enters only three digits and expects the desk to stay shut.
 */
using UnityEngine;
using Xunit;

public class St15Tests
{
	static StageScene Load()
	{
		return StageScene.Load<ManagerSt15>("st15", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.BookBtnSprite = new[] { s.Sprite("book_btn_left"), s.Sprite("book_btn_right") };
			m.TenkeySSObj = s.Zoom("TenkeySS");
			m.BtnObj = new GameObject[4];
			m.NumSprite = new tk2dSprite[4];
			for (int i = 0; i < 4; i++)
			{
				m.BtnObj[i] = s.Obj("Btn" + (i + 1), m.TenkeySSObj.transform);
				m.NumSprite[i] = s.Sprite("Num" + (i + 1), "n_0", m.TenkeySSObj.transform);
			}
			s.Obj("OkBtn", m.TenkeySSObj.transform);
			m.DeskRightObj = s.Zoom("DeskRight");
			m.DeskRightObj.collider.enabled = false;
			s.Item(1, "st3_syokotana_handle", m.DeskRightObj.transform);
			m.ShokoTanaObj = s.Obj("NotSyokoTana");
			s.Obj("Memo");
		});
	}

	/// <summary>
	/// Taps each button as many times as its entry, then OK. Digits past the given list stay at
	/// zero, so 5,1,7 enters 5170.
	/// </summary>
	static void Enter(StageScene s, params int[] taps)
	{
		for (int i = 0; i < taps.Length; i++)
			for (int t = 0; t < taps[i]; t++) s.Tap("Btn" + (i + 1));
		s.Tap("OkBtn");
	}

	[Fact]
	public void Code5173OpensTheDeskAndTheHandleOpensTheShelf()
	{
		var s = Load();
		s.Tap("TenkeySS");
		Assert.Equal("どうすれば良いのかしら？", s.Serifu.text);
		Enter(s, 5, 1, 7, 3);
		// Seven taps on the third button leave it on n_7.
		Assert.Equal("n_7", GameObject.Find("Num3").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		Assert.Contains("テンキー音", AudioController.Played);
		Assert.Equal("正解みたいね！", s.Serifu.text);
		// After a correct code the OK button can't be tapped again.
		Assert.False(s.Tap("OkBtn"));
		s.Tap("UpscreenCloseBtn");
		s.Tap("DeskRight");
		Assert.Equal("何かないかしら？", s.Serifu.text);
		s.Tap("Item1");
		Assert.True(StageScene.Shown("UseItem1"));
		s.Tap("UpscreenCloseBtn");
		s.Select("st3_syokotana_handle");
		s.Tap("NotSyokoTana");
		Assert.False(StageScene.Shown("UseItem1"));
		Assert.False(GameObject.Find("SyokoTana").renderer.enabled);
		s.Tap("Memo");
		Assert.True(StageScene.Cleared(15));
	}

	[Fact]
	public void AWrongCodeKeepsTheDeskShut()
	{
		var s = Load();
		s.Tap("TenkeySS");
		Enter(s, 5, 1, 7);
		Assert.Equal("違うみたいだわ・・・", s.Serifu.text);
		Assert.False(s.Tap("DeskRight"));
	}
}
