/*
 * Plays stage 4, a dark basement lit by three lamps with a match. Lighting the lamps unlocks
 * movement and a stick that frees the memo. Load registers every lamp's fire and light sprites
 * hidden, the two black overlays untappable, and the stick untappable in item slot 2. The memo
 * gets an Animation component so the stick's effect can be observed.
 */
using UnityEngine;
using Xunit;

public class St4Tests
{
	static StageScene Load()
	{
		return StageScene.Load<ManagerSt4>("st4", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.UpScreenCloseBtn = GameObject.Find("UpscreenCloseBtn");
			m.BtnTap = GameObject.Find("BtnTap");
			m.BookBtnLeft_sprt = s.Sprite("BookBtn_Left");
			m.BookBtnRight_sprt = s.Sprite("BookBtn_Right");
			m.UIBtnLeft = GameObject.Find("BtnLeft").GetComponent<UISprite>();
			s.Obj("SyokoTika");
			s.Obj("TikaRightLamp");
			s.Obj("TikaLeftLamp1");
			s.Obj("TikaLeftLamp2");
			m.TikaLampFireR_sprt = s.Sprite("TikaLampFireR"); m.TikaLampLightR_sprt = s.Sprite("TikaLampLightR");
			m.TikaLampFireL1_sprt = s.Sprite("TikaLampFireL1"); m.TikaLampLightL1_sprt = s.Sprite("TikaLampLightL1");
			m.TikaLampFireL2_sprt = s.Sprite("TikaLampFireL2"); m.TikaLampLightL2_sprt = s.Sprite("TikaLampLightL2");
			foreach (var f in new[] { m.TikaLampFireR_sprt, m.TikaLampLightR_sprt, m.TikaLampFireL1_sprt,
				m.TikaLampLightL1_sprt, m.TikaLampFireL2_sprt, m.TikaLampLightL2_sprt }) f.renderer.enabled = false;
			m.Bg7Black_sprt = s.Sprite("Bg7Black"); m.Bg7Black_sprt.collider.enabled = false;
			m.Bg8Black_sprt = s.Sprite("Bg8Black"); m.Bg8Black_sprt.collider.enabled = false;
			s.Item(1, "st4_matti");
			m.Stick_sprt = s.Item(2, "st4_wood_stick");
			m.Stick_sprt.collider.enabled = false;
			// The test later reads this Animation's playing clip to confirm the stick's use.
			m.Memo_anim = s.Obj("memo_up").AddComponent<Animation>();
			s.Zoom("st4_matti");
		});
	}

	[Fact]
	public void LampsLightTheBasementAndTheStickFreesTheMemo()
	{
		var s = Load();
		s.Tap("Item1");
		s.Tap("BtnRight");
		s.Tap("SyokoTika");
		s.Select("st4_matti");
		s.Tap("TikaRightLamp");
		Assert.True(StageScene.Shown("TikaLampFireR"));
		// Lighting the right lamp fades the first black overlay to alpha 0, and that is what lets
		// BtnLeft respond.
		Assert.Equal(0f, GameObject.Find("Bg7Black").GetComponent<tk2dSprite>().color.a);
		Assert.True(s.Tap("BtnLeft"));
		s.Tap("TikaLeftLamp1");
		// One left lamp is not enough, since the stick in slot 2 stays untappable until both are
		// lit.
		Assert.False(s.Tap("Item2"));
		s.Tap("TikaLeftLamp2");
		Assert.True(StageScene.Shown("TikaLampLightL2"));
		Assert.Equal(0f, GameObject.Find("Bg8Black").GetComponent<tk2dSprite>().color.a);
		Assert.True(s.Tap("Item2"));
		s.Select("st4_wood_stick");
		s.Tap("memo_up");
		Assert.Equal("st4_MemoAnimation", GameObject.Find("memo_up").GetComponent<Animation>().playing);
		Assert.False(StageScene.Shown("UseItem2"));
		// The second memo tap clears the stage and also removes the match from slot 1.
		s.Tap("memo_up");
		Assert.False(StageScene.Shown("UseItem1"));
		Assert.True(StageScene.Cleared(4));
	}

	[Fact]
	public void TheDarkBasementCannotBeLeftWestward()
	{
		var s = Load();
		s.Tap("BtnRight");
		s.Tap("SyokoTika");
		// Before any lamp is lit the left arrow ignores taps. Tapping a lamp without the match
		// lights nothing.
		Assert.False(s.Tap("BtnLeft"));
		s.Tap("TikaRightLamp");
		Assert.False(StageScene.Shown("TikaLampFireR"));
	}
}
