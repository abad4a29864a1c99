/*
 * Checks stage 18. A bowl filled from the barrel puts out the stove fire. Tilting the device in
 * the hall then moves the dog statue to uncover a floor lid, a kobito and the memo. Load reparents
 * the barrel lid under the barrel close-up and hides the barrel's water. It gives the fire a
 * sprite animator and builds the dog close-up with the lid and kobito hidden, then deactivates it.
 * The memo starts disabled. The second test skips the water, so the fire keeps burning and tilting
 * shows nothing.
 */
using UnityEngine;
using Xunit;

public class St18Tests
{
	static StageScene Load()
	{
		return StageScene.Load<ManagerSt18>("st18", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.BookBtnSprite = new[] { s.Sprite("book_btn_left"), s.Sprite("book_btn_right") };
			s.Item(1, "kitchen_1_bwol");
			// The filled-bowl item exists from the start but can't be picked up; the test gets it
			// by using the empty bowl on the barrel water.
			s.Item(2, "st18_board_water").collider.enabled = false;
			var barrel = s.Zoom("Barrel").transform;
			m.BarrelFutaUpObj = GameObject.Find("BarrelFutaUp");
			m.BarrelFutaUpObj.transform.parent = barrel;
			m.BarrelUpObj = s.Obj("BarrelUp", barrel);
			MyException.Disable(m.BarrelUpObj);
			m.FireSprite = s.Sprite("Fire", "", s.Zoom("KitchenKamado").transform);
			m.FireAnime = m.FireSprite.gameObject.AddComponent<tk2dSpriteAnimator>();
			m.DogObj = s.Obj("Dog");
			m.DogUpObj = s.Zoom("DogUp");
			m.FutaObj = new[] { s.Obj("FloorFutaUp", m.DogUpObj.transform), s.Obj("FloorFuta", m.DogUpObj.transform) };
			m.KobitoObj = new[] { s.Obj("KobitoSS", m.DogUpObj.transform), s.Obj("Kobito", m.DogUpObj.transform) };
			foreach (var o in m.KobitoObj) MyException.Disable(o);
			// The dog close-up starts inactive and is expected to appear once the tilt has moved
			// the dog.
			m.DogUpObj.SetActive(false);
			m.MemoObj = s.Obj("Memo");
			MyException.Disable(m.MemoObj);
		});
	}

	[Fact]
	public void WaterPutsOutTheFireAndTiltingInTheHallShowsTheMemo()
	{
		var s = Load();
		for (int i = 0; i < 3; i++) s.Tap("BtnLeft");
		// Three moves left set the stage state to 3, the kitchen in this stage.
		Assert.Equal(3, s.BM.StagetState);
		s.Tap("Item1");
		s.Tap("Barrel");
		Assert.Equal("樽だわ！", s.Serifu.text);
		s.Tap("BarrelFutaUp");
		Assert.Equal("何か書かれているわね", s.Serifu.text);
		s.Select("kitchen_1_bwol");
		s.Tap("BarrelUp");
		Assert.Equal("ボールに水をくんだわ", s.Serifu.text);
		Assert.Equal("st18_board_water", GameObject.Find("UseItem1").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		s.Tap("UpscreenCloseBtn");
		s.Tap("KitchenKamado");
		Assert.Equal("かまどね！\n何かないかしら？", s.Serifu.text);
		s.Select("st18_board_water");
		s.Tap("Fire");
		Assert.Contains("st18火を消す", AudioController.Played);
		Assert.False(StageScene.Shown("UseItem1"));
		// The test waits 1.2 seconds after the water is used, then expects the stove line to show
		// and the fire animation to have stopped.
		Engine.Seconds(1.2f);
		Assert.Equal("奥に何か文字が書いてあるわ！", s.Serifu.text);
		Assert.False(GameObject.Find("Fire").GetComponent<tk2dSpriteAnimator>().Playing);
		s.Tap("UpscreenCloseBtn");
		s.Tap("BtnRight");
		s.Tap("BtnRight");
		// Two moves right from the kitchen reach state 1, where the tilt is checked.
		Assert.Equal(1, s.BM.StagetState);
		Assert.False(StageScene.Shown("Memo"));
		// A y acceleration of 0.5 and one frame are enough for the tilt to show the memo and hide
		// the dog.
		Input.acceleration = new Vector3(0, 0.5f, 0);
		Engine.Frame();
		Assert.True(StageScene.Shown("Memo"));
		Assert.False(StageScene.Shown("Dog"));
		s.Tap("DogUp");
		Assert.Equal("犬の置物の裏だわ！", s.Serifu.text);
		s.Tap("FloorFutaUp");
		Assert.True(StageScene.Shown("KobitoSS"));
		s.Tap("KobitoSS");
		Assert.True(s.CM.CollectionPopUp.activeInHierarchy);
		// Catching this kobito stores OK under Kobito3.
		Assert.Equal("OK", PlayerPrefs.GetString("Kobito3"));
		s.Tap("Memo");
		Assert.True(StageScene.Cleared(18));
	}

	[Fact]
	public void TheFireWithoutWaterBurnsOnAndTiltingShowsNothing()
	{
		var s = Load();
		for (int i = 0; i < 3; i++) s.Tap("BtnLeft");
		s.Tap("KitchenKamado");
		s.Tap("Fire");
		Assert.True(GameObject.Find("Fire").GetComponent<tk2dSpriteAnimator>().Playing);
		s.Tap("UpscreenCloseBtn");
		s.Tap("BtnRight");
		s.Tap("BtnRight");
		// The same tilt as in the full run, but the fire is still burning, so the memo stays
		// hidden and untappable.
		Input.acceleration = new Vector3(0, 0.5f, 0);
		Engine.Frame();
		Assert.False(StageScene.Shown("Memo"));
		Assert.False(s.Tap("Memo"));
	}
}
