/*
 * Checks stage 12. The heroine must read the diary to its last page, sit through a timed memory
 * scene, and open a keypad box for an axe. The axe then breaks the basement door. Load builds the
 * book close-up with four page sprites, the keypad with digit sprites starting at t_0, and the box
 * holding the axe. It also builds five hidden scratch sprites and a hidden break sprite on the
 * door. The wrong-code test shows the box stays untappable.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class St12Tests
{
	static StageScene Load()
	{
		return StageScene.Load<ManagerSt12>("st12", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.UpScreenCloseBtn = GameObject.Find("UpscreenCloseBtn");
			m.BtnTap = GameObject.Find("BtnTap");
			m.UIBtnLeft = GameObject.Find("BtnLeft").GetComponent<UISprite>();
			m.UIBtnRight = GameObject.Find("BtnRight").GetComponent<UISprite>();
			var book = s.Zoom("BedRoomBook").transform;
			m.Page_sprt = new[] { "BookPage1", "BookPage2", "BookPage3", "BookPage4" }.Select(n => s.Sprite(n, "", book)).ToArray();
			// Pages 2 and 3 start hidden and page 4 is disabled, so only the first spread shows
			// when the book opens.
			m.Page_sprt[1].renderer.enabled = m.Page_sprt[2].renderer.enabled = false;
			MyException.Disable(m.Page_sprt[3]);
			m.BookBtnLeft_sprt = s.Sprite("BookBtn_Left", "", book);
			m.BookBtnRight_sprt = s.Sprite("BookBtn_Right", "", book);
			m.BgWhite_Sprt = s.Sprite("BgWhite");
			m.BgWhite_Sprt.color = new Color(1, 1, 1, 0);
			var tenkey = s.Zoom("St12_Tenkey");
			m.TenkeySS_obj = tenkey;
			m.Btn_obj = new[] { "tenkey_btn1", "tenkey_btn2", "tenkey_btn3", "tenkey_btn4" }.Select(n => s.Obj(n, tenkey.transform)).ToArray();
			s.Obj("tenkey_ok", tenkey.transform);
			m.Num_Sprt = new[] { 1, 2, 3, 4 }.Select(i => s.Sprite("Num" + i, "t_0", tenkey.transform)).ToArray();
			m.TargetSS_obj = s.Zoom("St12_Box");
			m.TargetSS_obj.collider.enabled = false;
			s.Item(1, "st12_ono", m.TargetSS_obj.transform);
			m.Memo_sprt = s.Sprite("St12_Memo");
			m.Memo_sprt.collider.enabled = false;
			s.Obj("TikaDoorBase");
			m.kizu_sprt = Enumerable.Range(1, 5).Select(i => s.Sprite("Kizu" + i)).ToArray();
			// The scratches start hidden; each axe hit is expected to reveal the next one.
			foreach (var k in m.kizu_sprt) k.renderer.enabled = false;
			m.Break_sprt = s.Sprite("Break");
			m.Break_sprt.renderer.enabled = false;
			m.Base_sprt = s.Obj("Base"); m.Kase1_sprt = s.Obj("Kase1"); m.Kase2_sprt = s.Obj("Kase2");
		});
	}

	/// <summary>
	/// Taps the named object n times; with n of zero it taps nothing.
	/// </summary>
	static void Taps(StageScene s, string name, int n) { for (int i = 0; i < n; i++) s.Tap(name); }

	[Fact]
	public void TheDiaryBringsBackTheMemoryAndTheAxeBreaksTheBasementDoor()
	{
		var s = Load();
		Assert.Equal("日記が全部揃ったわ！\n一応念のために日記を確認しないとね", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
		// Right after the intro the arrows can't be tapped, which keeps the heroine in the bedroom
		// until the diary has been read.
		Assert.False(s.Tap("BtnLeft"));
		s.Tap("BedRoomBook");
		// Ten presses of the right page button are enough to reach the fourth page on page_16; the
		// right button is then hidden.
		Taps(s, "BookBtn_Right", 10);
		Assert.False(StageScene.Shown("BookBtn_Right"));
		Assert.Equal("page_16", GameObject.Find("BookPage4").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		s.Tap("BookPage4");
		Assert.StartsWith("楽しい舞踏会も終わって", s.Serifu.text);
		Taps(s, "BtnTap", 3);
		Assert.Equal("私も書庫に行ってみようっと・・・。", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
		// The test waits six seconds for the timed part of the scene before checking the next
		// dialogue line.
		Engine.Seconds(6);
		Assert.Equal("・・・・・・思い出したわ", s.Serifu.text);
		Taps(s, "BtnTap", 4);
		Assert.Equal("・・・あの扉の奥にいけば\n思い出せるかしら・・・。", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
		Assert.Equal("room_tika", GameObject.Find("StageName").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		Assert.Equal("動かないわ\n菅抜きを壊す道具を探さないと・・・", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
		s.Tap("St12_Tenkey");
		Assert.StartsWith("鍵が掛かってるわ", s.Serifu.text);
		// The fourth digit is left at zero, so the right code here is 5, 6, 7, 0.
		Taps(s, "tenkey_btn1", 5); Taps(s, "tenkey_btn2", 6); Taps(s, "tenkey_btn3", 7);
		s.Tap("tenkey_ok");
		Assert.Equal("正解みたいね！", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
		s.Tap("St12_Box");
		s.Tap("Item1");
		Assert.True(StageScene.Shown("UseItem1"));
		s.Tap("UpscreenCloseBtn");
		s.Select("st12_ono");
		// Four hits show the fourth scratch. The fifth hides the scratches and the door base and
		// shows the break. One more tap clears the stage.
		Taps(s, "TikaDoorBase", 4);
		Assert.True(StageScene.Shown("Kizu4"));
		s.Tap("TikaDoorBase");
		Assert.False(StageScene.Shown("Kizu1") || StageScene.Shown("Base"));
		Assert.True(StageScene.Shown("Break"));
		s.Tap("TikaDoorBase");
		Assert.True(StageScene.Cleared(12));
	}

	[Fact]
	public void AWrongCodeKeepsTheBoxShut()
	{
		var s = Load();
		s.Tap("UpscreenCloseBtn");
		s.Tap("St12_Tenkey");
		Taps(s, "tenkey_btn1", 5);
		// One tap on the fourth button moves its digit from t_0 to t_1, so the entered code is 5,
		// 0, 0, 1.
		s.Tap("tenkey_btn4");
		Assert.Equal("t_1", GameObject.Find("Num4").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		s.Tap("tenkey_ok");
		Assert.Equal("違うみたいだわ・・・", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
		Assert.False(s.Tap("St12_Box"));
	}
}
