/*
 * Checks stage 17. A kitchen knife cuts a radish on the board, the three-digit code 523 opens the
 * right-hand desk, and a kobito is found in the barrel. The memo in the desk clears the stage.
 * Load builds the cutting board with whole and cut radish pieces and two knife sprites, a keypad
 * with three digits, and the desk with its collider off. It also builds the barrel close-up with
 * its lid and a hidden kobito. The second test enters the digits reversed and expects the desk to
 * stay shut.
 */
using UnityEngine;
using Xunit;

public class St17Tests
{
	static StageScene Load()
	{
		return StageScene.Load<ManagerSt17>("st17", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.BookBtnSprite = new[] { s.Sprite("book_btn_left"), s.Sprite("book_btn_right") };
			m.Item1Obj = s.Item(1, "st17_houtyou").gameObject;
			var board = s.Zoom("ManaitaSS").transform;
			s.Obj("DaikonUp", board);
			m.DaikonObj = new[] { s.Obj("Daikon1", board), s.Obj("Daikon2", board) };
			m.DaikonCutObj = new[] { s.Obj("DaikonCut1", board), s.Obj("DaikonCut2", board) };
			m.HoutyouObj = new[] { s.Obj("Houtyou1", board), s.Obj("Houtyou2", board) };
			// The cut pieces and both knife sprites start disabled; cutting the radish shows the
			// first cut piece and the second knife.
			foreach (var o in m.DaikonCutObj) MyException.Disable(o);
			foreach (var o in m.HoutyouObj) MyException.Disable(o);
			m.TenkeySSObj = s.Zoom("TenkeySS");
			m.BtnObj = new GameObject[3];
			m.NumSprite = new tk2dSprite[3];
			for (int i = 0; i < 3; i++)
			{
				m.BtnObj[i] = s.Obj("Btn" + (i + 1), m.TenkeySSObj.transform);
				m.NumSprite[i] = s.Sprite("Num" + (i + 1), "n_0", m.TenkeySSObj.transform);
			}
			s.Obj("OkBtn", m.TenkeySSObj.transform);
			m.DeskRightObj = s.Zoom("DeskRight");
			m.DeskRightObj.collider.enabled = false;
			s.Obj("Memo", m.DeskRightObj.transform);
			var barrel = s.Zoom("Barrel").transform;
			// The scene's barrel lid is moved under the barrel close-up, so it belongs to that
			// view when the barrel is zoomed.
			GameObject.Find("BarrelFutaUp").transform.parent = barrel;
			m.KobitoSSObj = s.Obj("KobitoSS", barrel);
			// The kobito starts inactive and is only expected to show once the lid has been
			// removed.
			m.KobitoSSObj.SetActive(false);
		});
	}

	/// <summary>
	/// Taps each button as many times as its entry, then OK. With 5,2,3 the three digit sprites end
	/// on n_5, n_2 and n_3.
	/// </summary>
	static void Enter(StageScene s, params int[] taps)
	{
		for (int i = 0; i < taps.Length; i++)
			for (int t = 0; t < taps[i]; t++) s.Tap("Btn" + (i + 1));
		s.Tap("OkBtn");
	}

	[Fact]
	public void TheCutRadishCode523AndTheKobitoLeadToTheMemo()
	{
		var s = Load();
		s.Tap("Item1");
		Assert.True(StageScene.Shown("UseItem1"));
		s.Tap("ManaitaSS");
		Assert.Equal("大根が置いてあるわ", s.Serifu.text);
		s.Select("st17_houtyou");
		s.Tap("DaikonUp");
		Assert.False(StageScene.Shown("UseItem1"));
		Assert.False(StageScene.Shown("Daikon1"));
		Assert.True(StageScene.Shown("DaikonCut1") && StageScene.Shown("Houtyou2"));
		s.Tap("UpscreenCloseBtn");
		s.Tap("TenkeySS");
		Assert.Equal("どうすれば良いのかしら？", s.Serifu.text);
		Enter(s, 5, 2, 3);
		Assert.Equal("正解みたいね！", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
		s.Tap("Barrel");
		Assert.Equal("樽だわ！", s.Serifu.text);
		s.Tap("BarrelFutaUp");
		Assert.Null(GameObject.Find("BarrelFutaUp"));
		s.Tap("KobitoSS");
		Assert.True(s.CM.CollectionPopUp.activeInHierarchy);
		// Catching the kobito shows the collection pop-up and stores OK under Kobito2, and the
		// kobito leaves the scene.
		Assert.Equal("OK", PlayerPrefs.GetString("Kobito2"));
		Assert.Null(GameObject.Find("KobitoSS"));
		s.Tap("DeskRight");
		Assert.Equal("何かないかしら？", s.Serifu.text);
		s.Tap("Memo");
		Assert.True(StageScene.Cleared(17));
	}

	[Fact]
	public void AWrongCodeKeepsTheDeskShut()
	{
		var s = Load();
		s.Tap("TenkeySS");
		// The same digits in reverse order, 325, are rejected.
		Enter(s, 3, 2, 5);
		Assert.Equal("違うみたいだわ・・・", s.Serifu.text);
		Assert.False(s.Tap("DeskRight"));
	}
}
