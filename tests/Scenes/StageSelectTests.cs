/*
 * Checks StageSelect. Cleared stages (the StageNo keys) get their clear mark, the stage after the
 * last cleared one opens, the arrows switch between two pages of twelve, and btn_home returns to
 * Title. Load sets the keys, builds the scene with Build and runs one frame before the checks.
 */
using UnityEngine;
using Xunit;

public class StageSelectTests
{
	static StageSelect Load(int cleared)
	{
		Engine.Reset();
		// StageNo1 up to StageNo of cleared are set to 1; with 0, none are set.
		for (int n = 1; n <= cleared; n++) PlayerPrefs.SetInt("StageNo" + n, 1);
		StageSelect sel = null;
		Engine.LoadScene("StageSelect", () => sel = Build());
		Engine.Frame();
		return sel;
	}

	// page 1 (Stage1-12) shown, page 2 (Stage13-24) hidden; only Stage1 open; arrows hidden
	internal static StageSelect Build()
	{
		var sel = new GameObject("StageSelect").AddComponent<StageSelect>();
		// Stage[0] is page 2 and Stage[1] is page 1, the order the arrows and the asserts rely on.
		sel.Stage = new[] { new GameObject("Page2"), new GameObject("Page1") };
		sel.StageObj = new GameObject[24];
		sel.StageClear = new GameObject[24];
		for (int i = 0; i < 24; i++)
		{
			sel.StageObj[i] = new GameObject("Stage" + (i + 1));
			// Stages 1 to 12 go under Page1 and 13 to 24 under Page2; for example i = 12 (Stage13)
			// goes under Stage[0].
			sel.StageObj[i].transform.parent = sel.Stage[i < 12 ? 1 : 0].transform;
			// Only Stage1's collider starts enabled, so any other stage that opens was enabled by
			// the scene.
			sel.StageObj[i].collider.enabled = i == 0;
			sel.StageClear[i] = new GameObject("Clear" + (i + 1));
			sel.StageClear[i].transform.parent = sel.StageObj[i].transform;
			sel.StageClear[i].SetActive(false);
		}
		sel.Stage[0].SetActive(false);
		sel.DirBtn = new[] { new GameObject("btn_right"), new GameObject("btn_left") };
		sel.DirBtn[0].SetActive(false);
		sel.DirBtn[1].SetActive(false);
		new GameObject("btn_home");
		return sel;
	}

	[Fact]
	public void ClearedStagesAreMarkedAndTheNextOneOpensFromPageTwo()
	{
		var sel = Load(12);
		for (int i = 0; i < 24; i++) Assert.Equal(i < 12, sel.StageClear[i].activeInHierarchy);
		Assert.True(sel.DirBtn[0].activeInHierarchy);
		// Stage13 is open after 12 clears, but it cannot be hit while its page is hidden.
		Assert.False(Engine.Tap("Stage13"));

		Assert.True(Engine.Tap("btn_right"));
		Assert.True(sel.Stage[0].activeInHierarchy);
		Assert.False(sel.Stage[1].activeInHierarchy);
		Assert.True(sel.DirBtn[1].activeInHierarchy);
		Assert.False(sel.DirBtn[0].activeInHierarchy);
		// Stage14 stays closed, since only twelve stages are cleared.
		Assert.False(Engine.Tap("Stage14"));

		Assert.True(Engine.Tap("btn_left"));
		Assert.True(sel.Stage[1].activeInHierarchy);
		Assert.True(sel.DirBtn[0].activeInHierarchy);
		// Back to page 2, so Stage13 is visible for the tap that loads st13.
		Assert.True(Engine.Tap("btn_right"));

		Assert.True(Engine.Tap("Stage13"));
		Assert.Equal("st13", Application.loadedLevelName);

		// With no clears Stage2 stays closed, and btn_home loads Title with the button sound.
		Load(0);
		Assert.False(Engine.Tap("Stage2"));
		Assert.True(Engine.Tap("btn_home"));
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Contains("ボタン系", AudioController.Played);
	}
}
