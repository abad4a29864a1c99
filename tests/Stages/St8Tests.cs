/*
 * Checks stage 8's shed box, a two-digit keypad where each button advances one digit sprite. OK
 * compares the pair and, when it is right, switches the zoomed view from st8_box to box_up, where
 * the memo sits. Load builds the garden door, the shed, the keypad under the box zoom and the memo
 * under box_up.
 */
using UnityEngine;
using Xunit;

public class St8Tests
{
	static StageScene Load()
	{
		return StageScene.Load<ManagerSt8>("st8", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.UpScreenCloseBtn = GameObject.Find("UpscreenCloseBtn");
			m.BtnTap = GameObject.Find("BtnTap");
			m.BookBtnLeft_sprt = s.Sprite("BookBtn_Left");
			s.Obj("HallDoor");
			s.Zoom("GardenMonooki");
			var tenkey = s.Zoom("st8_box").transform;
			m.Btn_obj = new[] { s.Obj("tenkey_btn1", tenkey), s.Obj("tenkey_btn2", tenkey) };
			m.Num_sprt = new[] { s.Sprite("tenkey_num1", "t_0", tenkey), s.Sprite("tenkey_num2", "t_0", tenkey) };
			m.OkBtn_sprt = s.Sprite("tenkey_ok_btn", "", tenkey);
			s.Obj("memo_up", s.Zoom("box_up").transform);
		});
	}

	static string SpriteOf(string name) { return GameObject.Find(name).GetComponent<tk2dSprite>().GetCurrentSpriteDef().name; }

	[Fact]
	public void TheShedBoxOpensWithFortyTwoAndTheMemoClearsTheStage()
	{
		var s = Load();
		s.Tap("BtnLeft");
		s.Tap("HallDoor");
		Assert.Equal("room_garden", SpriteOf("StageName"));
		s.Tap("GardenMonooki");
		Assert.Equal("物置ね！\n何かないかしら？", s.Serifu.text);
		s.Tap("st8_box");
		Assert.Equal("鍵が掛かってるわ・・・\nどうすれば開くのかしら・・・", s.Serifu.text);
		// UpScreenNameString names the zoom view currently on screen, and the tests use it to see
		// whether the box opened.
		Assert.Equal("st8_box", s.BM.UpScreenNameString);
		for (int i = 0; i < 4; i++) s.Tap("tenkey_btn1");
		// Four taps on the first button and two on the second give 42, the correct code.
		for (int i = 0; i < 2; i++) s.Tap("tenkey_btn2");
		Assert.Equal("t_4", SpriteOf("tenkey_num1"));
		Assert.Equal("t_2", SpriteOf("tenkey_num2"));
		s.Tap("tenkey_ok_btn");
		Assert.Equal("正解みたいね！", s.Serifu.text);
		Assert.Equal("box_up", s.BM.UpScreenNameString);
		// Once the box is open, the keypad buttons no longer respond.
		Assert.False(s.Tap("tenkey_btn1"));
		s.Tap("memo_up");
		Assert.True(StageScene.Cleared(8));
	}

	[Fact]
	public void AWrongCodeKeepsTheBoxShut()
	{
		var s = Load();
		s.Tap("GardenMonooki");
		s.Tap("st8_box");
		// A single tap on the second button gives 0,1, which is rejected, and the view stays on
		// the box.
		s.Tap("tenkey_btn2");
		s.Tap("tenkey_ok_btn");
		Assert.Equal("違うみたいだわ・・・", s.Serifu.text);
		Assert.Equal("st8_box", s.BM.UpScreenNameString);
	}
}
