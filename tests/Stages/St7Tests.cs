/*
 * Walks stage 7 in the kitchen. Opening a cupboard door reveals a scrubbing brush, the brush
 * cleans a pot, and eight barrel buttons must be pressed in order to lift the lid. Load re-parents
 * the doors under the cupboard zoom and registers the brush in slot 1, untappable until the door
 * opens. It then builds the lid and eight buttons under the barrel zoom and leaves the memo
 * untappable.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class St7Tests
{
	static StageScene Load()
	{
		return StageScene.Load<ManagerSt7>("st7", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.UpScreenCloseBtn = GameObject.Find("UpscreenCloseBtn");
			m.BtnTap = GameObject.Find("BtnTap");
			m.BookBtnLeft_sprt = s.Sprite("BookBtn_Left");
			var tana = s.Zoom("KitchenTana").transform;
			GameObject.Find("DoorLeftClose").transform.parent = tana;
			GameObject.Find("DoorLeftOpen").transform.parent = tana;
			m.Tawasi_sprt = s.Item(1, "st7_tawasi", tana);
			m.Tawasi_sprt.collider.enabled = false;
			m.Yogore_sprt = s.Sprite("st7_yogore", "st7_yogore", s.Zoom("KamadoNabe").transform);
			var barrel = s.Zoom("Barrel").transform;
			m.Futa_sprt = s.Sprite("st7_futa", "st7_futa", barrel);
			// All eight buttons start on the not-cleared sprite, and a correct press swaps it to
			// st7_btn_clear.
			m.BarrelSw_sprt = Enumerable.Range(1, 8).Select(i => s.Sprite("st7_btn_" + i, "st7_btn_not_clear", barrel)).ToArray();
			m.Memo_obj = s.Obj("memo_up", barrel);
			m.Memo_obj.collider.enabled = false;
		});
	}

	static string SpriteOf(string name) { return GameObject.Find(name).GetComponent<tk2dSprite>().GetCurrentSpriteDef().name; }

	/// <summary>
	/// Adding 360 before the modulo folds a negative angle into 0–360, so -45 reads as 315.
	/// </summary>
	static float Lid() { return (GameObject.Find("st7_futa").transform.eulerAngles.z + 360) % 360; }

	[Fact]
	public void TheTawasiCleansThePotAndTheBarrelButtonsOpenTheLid()
	{
		var s = Load();
		s.Tap("BtnRight");
		s.Tap("BtnRight");
		Assert.Equal("room_kitchen", SpriteOf("StageName"));
		s.Tap("KitchenTana");
		Assert.Equal("何かないかしら？", s.Serifu.text);
		Assert.False(s.Tap("Item1"));
		s.Tap("DoorLeftClose");
		Assert.NotNull(GameObject.Find("DoorLeftOpen"));
		s.Tap("Item1");
		Assert.True(StageScene.Shown("UseItem1"));
		s.Tap("UpscreenCloseBtn");
		s.Tap("KamadoNabe");
		Assert.Equal("何かあるかしら・・・", s.Serifu.text);
		s.Select("st7_tawasi");
		s.Tap("st7_yogore");
		Assert.Contains("st7鍋ごしごし", AudioController.Played);
		Assert.False(StageScene.Shown("UseItem1"));
		s.Tap("UpscreenCloseBtn");
		s.Tap("Barrel");
		Assert.Equal("この樽･･･何か変だわ", s.Serifu.text);
		s.Tap("st7_btn_2");
		Assert.Equal("st7_btn_clear", SpriteOf("st7_btn_2"));
		// The last argument is decimal precision, so the lid must sit at 315 to one place after
		// the first correct button.
		Assert.Equal(315, Lid(), 1);
		s.Tap("st7_btn_8");
		// The full order is 2, 8, 1, 3, and the fourth press opens the lid.
		s.Tap("st7_btn_1");
		s.Tap("st7_btn_3");
		Assert.Equal("開いたわ！", s.Serifu.text);
		Assert.False(StageScene.Shown("st7_futa") || StageScene.Shown("st7_btn_5"));
		s.Tap("memo_up");
		Assert.True(StageScene.Cleared(7));
	}

	[Fact]
	public void AWrongBarrelButtonResetsTheLid()
	{
		var s = Load();
		s.Tap("Barrel");
		s.Tap("st7_btn_2");
		s.Tap("st7_btn_3");
		Assert.Equal("st7_btn_not_clear", SpriteOf("st7_btn_2"));
		// A wrong button resets both the pressed sprites and the lid angle to 0.
		Assert.Equal(0, Lid(), 1);
		Assert.False(s.Tap("memo_up"));
	}
}
