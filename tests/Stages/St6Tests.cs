/*
 * Tests stage 6's floor puzzle in the hall. Eight tiles toggle when tapped, and the floor opens
 * only when exactly the black ones have been turned. Load builds the tiles in the order of Tiles,
 * hides the open-floor halves and disables the memo.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class St6Tests
{
	/// <summary>
	/// An index into this array is also the index into YukaOn_sprt, so 2, 3, 5 and 7 name L3, L4,
	/// R2 and R4.
	/// </summary>
	static readonly string[] Tiles = { "L1", "L2", "L3", "L4", "R1", "R2", "R3", "R4" };

	static StageScene Load()
	{
		return StageScene.Load<ManagerSt6>("st6", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.UpScreenCloseBtn = GameObject.Find("UpscreenCloseBtn");
			m.BtnTap = GameObject.Find("BtnTap");
			m.BookBtnLeft_sprt = s.Sprite("BookBtn_Left");
			var floor = s.Zoom("HallYuka").transform;
			// the black tiles ([2],[3],[5],[7]) start down, the white ones up
			m.YukaOn_sprt = Tiles.Select(t => s.Sprite("yuka_on_" + t, "yuka_on", floor)).ToArray();
			// Hiding a tile's sprite marks it as down.
			foreach (var i in new[] { 2, 3, 5, 7 }) m.YukaOn_sprt[i].renderer.enabled = false;
			m.YukaOpenL = s.Sprite("yuka_open_L", "", floor);
			m.YukaOpenR = s.Sprite("yuka_open_R", "", floor);
			m.YukaOpenL.renderer.enabled = m.YukaOpenR.renderer.enabled = false;
			m.Memo_obj = s.Obj("memo_up", floor);
			MyException.Disable(m.Memo_obj);
		});
	}

	[Fact]
	public void TheBlackTilesOpenTheFloorAndTheMemoClearsTheStage()
	{
		var s = Load();
		s.Tap("BtnLeft");
		Assert.Equal("room_hall", GameObject.Find("StageName").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		s.Tap("HallYuka");
		Assert.Equal("ここの床だけ他とは違うみたい・・・", s.Serifu.text);
		foreach (var t in new[] { "L3", "L4", "R2" }) s.Tap("yuka_on_" + t);
		// A tapped black tile now renders, which shows that a tap toggles the tile's sprite.
		Assert.True(StageScene.Shown("yuka_on_L3"));
		Assert.False(StageScene.Shown("memo_up"));
		// R4 is the last of the four black tiles, and turning it opens the floor and reveals the
		// memo.
		s.Tap("yuka_on_R4");
		Assert.Equal("開いたわ！", s.Serifu.text);
		Assert.True(StageScene.Shown("yuka_open_L") && StageScene.Shown("yuka_open_R") && StageScene.Shown("memo_up"));
		s.Tap("memo_up");
		Assert.True(StageScene.Cleared(6));
	}

	[Fact]
	public void AWhiteTileTurnedKeepsTheFloorShut()
	{
		var s = Load();
		s.Tap("BtnLeft");
		s.Tap("HallYuka");
		// Turning the white tile L1 with all four black ones keeps the floor shut, so the solution
		// must match exactly.
		foreach (var t in new[] { "L1", "L3", "L4", "R2", "R4" }) s.Tap("yuka_on_" + t);
		Assert.NotEqual("開いたわ！", s.Serifu.text);
		Assert.False(s.Tap("memo_up"));
		Assert.False(StageScene.Cleared(6));
	}
}
