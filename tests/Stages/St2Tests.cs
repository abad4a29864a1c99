/*
 * Plays stage 2, where the key from item slot 1 unlocks a shelf whose memo clears the stage. Load
 * wires the manager to named scene objects. Its optional callback runs last, so a caller can add
 * to the scene before the manager starts.
 */
using UnityEngine;
using Xunit;

public class St2Tests
{
	internal static StageScene Load(System.Action<StageScene> more = null)
	{
		return StageScene.Load<ManagerSt2>("st2", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.UpScreenCloseBtn = GameObject.Find("UpscreenCloseBtn");
			m.BtnTap = GameObject.Find("BtnTap");
			s.Item(1, "st2_key");
			var hole = s.Zoom("st2_key_hole");
			m.KeyHole_sprt = hole.AddComponent<tk2dSprite>();
			m.TikaShelfDoor_sprt = GameObject.Find("TikaShelfDoor").AddComponent<tk2dSprite>();
			// The shelf door and the memo start untappable, and the key unlocks them in turn.
			m.TikaShelfDoor_sprt.collider.enabled = false;
			m.memo_obj = s.Obj("memo_up");
			m.memo_obj.collider.enabled = false;
			if (more != null) more(s);
		});
	}

	[Fact]
	public void KeyOpensTheShelfAndTheMemoClearsTheStage()
	{
		var s = Load();
		Assert.StartsWith("書庫に隠し階段があるなんて", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
		s.Tap("Item1");
		Assert.True(StageScene.Shown("UseItem1"));
		s.Select("st2_key");
		s.Tap("st2_key_hole");
		// Using the key consumes it, so its use-item marker disappears.
		Assert.False(StageScene.Shown("UseItem1"));
		var door = GameObject.Find("TikaShelfDoor").transform.localPosition.x;
		s.Tap("TikaShelfDoor");
		// Opening the door slides it exactly 100 units right in local space.
		Assert.Equal(door + 100, GameObject.Find("TikaShelfDoor").transform.localPosition.x);
		s.Tap("memo_up");
		Assert.True(StageScene.Cleared(2));
	}

	[Fact]
	public void TheKeyHoleWithoutTheKeyDoesNothing()
	{
		var s = Load();
		s.Tap("UpscreenCloseBtn");
		s.Tap("st2_key_hole");
		// Without the key the hole does nothing, and the memo still refuses taps.
		Assert.False(s.Tap("memo_up"));
	}
}
