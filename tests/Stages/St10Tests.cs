/*
 * Checks stage 10 in its own scene. Load points the stage manager at the shared button, item and
 * character managers and builds a shed close-up whose two planks cover the key. The full run moves
 * the planks, picks up the key, opens the lamp with it, and taps the lamp once more to clear. The
 * second test taps the lamp twice without the key and expects it to stay shut.
 */
using UnityEngine;
using Xunit;

public class St10Tests
{
	static StageScene Load()
	{
		return StageScene.Load<ManagerSt10>("st10", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.UpScreenCloseBtn = GameObject.Find("UpscreenCloseBtn");
			m.BtnTap = GameObject.Find("BtnTap");
			m.BookBtnLeft_sprt = s.Sprite("BookBtn_Left");
			s.Obj("HallDoor");
			var shed = s.Zoom("GardenMonooki").transform;
			m.Wood1_sprt = s.Sprite("GardenMonookiWood1", "", shed);
			m.Wood2_sprt = s.Sprite("GardenMonookiWood2", "", shed);
			// Only the first plank starts tappable; the second plank and the key have their
			// colliders off, so the test moves the planks in order before it can take the key.
			m.Wood2_sprt.collider.enabled = false;
			m.Key_sprt = s.Item(1, "st2_key", shed);
			m.Key_sprt.collider.enabled = false;
			m.KeyHold_sprt = s.Sprite("st10_lamp_close", "st10_lamp_close");
		});
	}

	static string Lamp() { return GameObject.Find("st10_lamp_close").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name; }

	[Fact]
	public void TheKeyUnderTheShedWoodOpensTheLampAndClearsTheStage()
	{
		var s = Load();
		s.Tap("BtnLeft");
		s.Tap("HallDoor");
		s.Tap("GardenMonooki");
		Assert.Equal("物置ね！\n何かないかしら？", s.Serifu.text);
		s.Tap("GardenMonookiWood1");
		Assert.Equal(new Vector3(-100, -72, 0), GameObject.Find("GardenMonookiWood1").transform.localPosition);
		s.Tap("GardenMonookiWood2");
		Assert.Equal(new Vector3(150, -20, 0), GameObject.Find("GardenMonookiWood2").transform.localPosition);
		s.Tap("Item1");
		Assert.True(StageScene.Shown("UseItem1"));
		s.Tap("UpscreenCloseBtn");
		s.Select("st2_key");
		// With the key selected, the first tap swaps the lamp to its open sprite and uses up the
		// key. A second tap is what clears the stage.
		s.Tap("st10_lamp_close");
		Assert.Equal("st10_lamp_open", Lamp());
		Assert.False(StageScene.Shown("UseItem1"));
		s.Tap("st10_lamp_close");
		Assert.True(StageScene.Cleared(10));
	}

	[Fact]
	public void TheLampWithoutTheKeyStaysShut()
	{
		var s = Load();
		s.Tap("st10_lamp_close");
		s.Tap("st10_lamp_close");
		Assert.Equal("st10_lamp_close", Lamp());
		Assert.False(StageScene.Cleared(10));
	}
}
