/*
 * Checks stage 3, where a handle from item slot 1 opens a drawer that holds the clearing memo.
 * Load wires the manager to named objects, and the memo starts untappable. One test walks the
 * solution, and one confirms that tapping the drawer without the handle leaves it shown and the
 * memo inert.
 */
using UnityEngine;
using Xunit;

public class St3Tests
{
	static StageScene Load()
	{
		return StageScene.Load<ManagerSt3>("st3", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.UpScreenCloseBtn = GameObject.Find("UpscreenCloseBtn");
			m.BtnTap = GameObject.Find("BtnTap");
			m.BookBtnLeft_sprt = s.Sprite("BookBtn_Left");
			m.BookBtnRight_sprt = s.Sprite("BookBtn_Right");
			s.Item(1, "st3_syokotana_handle");
			m.St3Tana_sprt = s.Zoom("st3_syokotana").AddComponent<tk2dSprite>();
			m.SyokoTana_obj = s.Obj("memo_up");
			m.SyokoTana_obj.collider.enabled = false;
		});
	}

	[Fact]
	public void TheHandleOpensTheDrawerAndTheMemoClearsTheStage()
	{
		var s = Load();
		Assert.StartsWith("無くなった日記のページが", s.Serifu.text);
		s.Tap("BtnTap");
		Assert.StartsWith("・・・・・・うーん、", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
		s.Tap("Item1");
		Assert.True(StageScene.Shown("UseItem1"));
		s.Select("st3_syokotana_handle");
		// The handle is consumed here, the drawer sprite is hidden and the memo becomes reachable.
		s.Tap("st3_syokotana");
		Assert.False(StageScene.Shown("UseItem1"));
		Assert.False(StageScene.Shown("st3_syokotana"));
		Assert.Equal("メモがあるわ！", s.Serifu.text);
		s.Tap("memo_up");
		Assert.True(StageScene.Cleared(3));
	}

	[Fact]
	public void TheDrawerWithoutTheHandleStaysShut()
	{
		var s = Load();
		s.Tap("BtnTap");
		s.Tap("UpscreenCloseBtn");
		s.Tap("st3_syokotana");
		Assert.True(StageScene.Shown("st3_syokotana"));
		Assert.False(s.Tap("memo_up"));
	}
}
