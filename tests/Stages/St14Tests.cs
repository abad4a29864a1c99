/*
 * Checks stage 14: sixteen picture pieces are turned by tapping until the picture is right, which
 * opens a basement shelf door. The memo behind that door clears the stage. Load builds the puzzle
 * close-up and turns off the colliders of the shelf door and the memo. The second test turns one
 * piece a full round and expects the door and memo to stay closed.
 */
using UnityEngine;
using Xunit;

public class St14Tests
{
	// taps each picture piece needs from the start to show the solved picture
	static readonly int[] Turns = { 2, 3, 1, 3, 3, 2, 3, 2, 3, 2, 0, 3, 2, 0, 3, 1 };

	static StageScene Load()
	{
		return StageScene.Load<ManagerSt14>("st14", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.PuzzleBaseSSObj = s.Zoom("PuzzleSS");
			m.PuzzleSprite = new tk2dSprite[16];
			for (int i = 0; i < 16; i++) m.PuzzleSprite[i] = s.Sprite("Puzzle" + (i + 1), "", m.PuzzleBaseSSObj.transform);
			m.TikaShelfDoorObj = GameObject.Find("TikaShelfDoor");
			m.TikaShelfDoorObj.collider.enabled = false;
			m.MemoSSObj = s.Obj("Memo");
			m.MemoSSObj.collider.enabled = false;
		});
	}

	[Fact]
	public void TheSolvedPictureOpensTheShelfAndTheMemoClearsTheStage()
	{
		var s = Load();
		s.Tap("PuzzleSS");
		Assert.Equal("どうすれば良いのかしら？", s.Serifu.text);
		Assert.Equal("白雪姫", s.CM.CharaNameLabel.text);
		for (int i = 0; i < 16; i++)
			for (int t = 0; t < Turns[i]; t++) s.Tap("Puzzle" + (i + 1));
		// Piece 1 takes two taps and ends at 180 degrees, which fits a turn of 90 degrees per tap.
		Assert.Equal(180, GameObject.Find("Puzzle1").transform.eulerAngles.z);
		Assert.Equal("正解みたいね！", s.Serifu.text);
		// Once solved, the pieces can no longer be tapped, though the close button still works.
		Assert.False(s.Tap("Puzzle1"));
		Assert.True(s.Tap("UpscreenCloseBtn"));
		var door = GameObject.Find("TikaShelfDoor").transform.localPosition.x;
		s.Tap("TikaShelfDoor");
		// Opening the door slides it 100 units to the right of where it stood.
		Assert.Equal(door + 100, GameObject.Find("TikaShelfDoor").transform.localPosition.x);
		s.Tap("Memo");
		Assert.True(StageScene.Cleared(14));
	}

	[Fact]
	public void AnUnsolvedPictureKeepsTheShelfShut()
	{
		var s = Load();
		s.Tap("PuzzleSS");
		// Piece 3 needs one tap, so four taps bring it back to where it started and the picture
		// stays unsolved.
		for (int t = 0; t < 4; t++) s.Tap("Puzzle3");
		Assert.Equal("どうすれば良いのかしら？", s.Serifu.text);
		Assert.False(s.Tap("TikaShelfDoor"));
		Assert.False(s.Tap("Memo"));
	}
}
