// What BtnManager, ItemManager and CharacterManager do in every stage, played in st2's scene.
using UnityEngine;
using Xunit;

public class StageTests
{
	/// <summary>
	/// Loads st2's scene with the matti as item 2, closes the opening dialogue, and adds the hall
	/// door and the two basement links. The room-moving and item tests start from this state.
	/// </summary>
	static StageScene Room()
	{
		var s = St2Tests.Load(sc => sc.Item(2, "st4_matti"));
		s.Tap("UpscreenCloseBtn");
		foreach (var n in new[] { "HallDoor", "SyokoTika", "TikaKaidan" }) s.Obj(n);
		return s;
	}

	/// <summary>
	/// The sprite the StageName object currently shows is how these tests tell which room is on
	/// screen.
	/// </summary>
	static string RoomName() { return GameObject.Find("StageName").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name; }

	/// <summary>
	/// Gives the sprite of item box i; in these tests it is item_box_on for the selected item and
	/// item_box_off otherwise.
	/// </summary>
	static string Box(int i) { return GameObject.Find("UseItemBox" + i).GetComponent<tk2dSprite>().GetCurrentSpriteDef().name; }

	/// <summary>
	/// Returns the local position of background bg; a background at x 1000 is what the tests expect
	/// after moving to that room.
	/// </summary>
	static Vector3 Center(int bg) { return GameObject.Find("Bg" + bg).transform.localPosition; }

	[Fact]
	public void RoomMoves()
	{
		var s = Room();
		s.Tap("BtnLeft");
		Assert.Equal("room_hall", RoomName());
		// Moving left from the start shows the hall, with background 2 at x 1000.
		Assert.Equal(new Vector3(1000, 0, 0), Center(2));
		s.Tap("HallDoor");
		Assert.Equal("room_garden", RoomName());
		// The garden is reached through the hall door and has no left arrow at all.
		Assert.Null(GameObject.Find("BtnLeft"));
		s.Tap("BtnIn");
		s.Tap("BtnRight");
		s.Tap("BtnRight");
		Assert.Equal("room_syoko", RoomName());
		s.Tap("SyokoTika");
		Assert.Equal("room_tika", RoomName());
		// In the basement the right arrow still exists, but its sprite is disabled.
		Assert.False(GameObject.Find("BtnRight").GetComponent<UISprite>().enabled);
		s.Tap("BtnLeft");
		Assert.Equal(new Vector3(1000, 0, 0), Center(8));
		s.Tap("BtnRight");
		s.Tap("TikaKaidan");
		Assert.Equal("room_syoko", RoomName());
		// Climbing the basement stairs returns to the library with stage state 5.
		Assert.Equal(5, StageStat.Stage.GetStageState());
	}

	[Fact]
	public void ZoomAndMenu()
	{
		// Places the book's close-up at (300, 200, 5) so the test can check it goes back there
		// after zooming.
		var s = St2Tests.Load(sc => sc.Zoom("BedRoomBook").transform.position = new Vector3(300, 200, 5));
		s.Tap("UpscreenCloseBtn");
		var book = GameObject.Find("BedRoomBook");
		s.Tap("BedRoomBook");
		// While zoomed, the book moves to x 1000 and y 0 but keeps its z of 5.
		Assert.Equal(new Vector3(1000, 0, 5), book.transform.position);
		Assert.Equal("本がやぶれているわね・・・", s.Serifu.text);
		Assert.True(s.CM.SerifuWindow.activeInHierarchy);
		// The arrows are removed while a close-up is open and come back once it closes.
		Assert.Null(GameObject.Find("BtnLeft"));
		s.Tap("UpscreenCloseBtn");
		Assert.Equal(new Vector3(300, 200, 5), book.transform.position);
		Assert.False(s.CM.SerifuWindow.activeInHierarchy);
		Assert.NotNull(GameObject.Find("BtnLeft"));
		s.Tap("BtnMenu");
		Assert.NotNull(GameObject.Find("Menu"));
		s.Tap("btn_close");
		Assert.Null(GameObject.Find("Menu"));
		// Opening and closing the menu is expected to have played the menu button sound.
		Assert.Contains("メニューボタン音", AudioController.Played);
	}

	[Fact]
	public void KitchenDoorsPillowBarrelLidAndBook()
	{
		var s = Room();
		s.Tap("DoorLeftClose");
		Assert.NotNull(GameObject.Find("DoorLeftOpen"));
		Assert.Null(GameObject.Find("DoorLeftClose"));
		s.Tap("Pillow");
		// Each pillow tap toggles its local y between 80 and 0.
		Assert.Equal(80, GameObject.Find("Pillow").transform.localPosition.y);
		s.Tap("Pillow");
		Assert.Equal(0, GameObject.Find("Pillow").transform.localPosition.y);
		s.Tap("BarrelFutaUp");
		Assert.Null(GameObject.Find("BarrelFutaUp"));
		// The page starts hidden, so the test can see one tap show it and 0.3 seconds later hide
		// it again.
		GameObject.Find("SyokoBookPage").renderer.enabled = false;
		Engine.Tap("SyokoBookUp");
		Assert.True(StageScene.Shown("SyokoBookPage"));
		Engine.Seconds(0.3f);
		Assert.False(StageScene.Shown("SyokoBookPage"));
	}

	[Fact]
	public void ItemsArePickedSelectedZoomedAndUsed()
	{
		var s = Room();
		s.Tap("Item1");
		Assert.Null(GameObject.Find("Item1"));
		Assert.True(StageScene.Shown("UseItem1"));
		Assert.Equal("st2_key", GameObject.Find("UseItem1").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		// One selection turns box 1 on. A second selection shows the key's description with the
		// heroine's name. A third turns the box off.
		s.Select("st2_key");
		Assert.Equal("item_box_on", Box(1));
		s.Select("st2_key");
		Assert.Equal("鍵だわ！\nどこの鍵かしら？", s.Serifu.text);
		Assert.Equal("白雪姫", s.CM.CharaNameLabel.text);
		s.Select("st2_key");
		Assert.Equal("item_box_off", Box(1));
		s.Tap("UpscreenCloseBtn");
		s.Tap("Item2");
		Assert.Equal("st4_matti", GameObject.Find("UseItem2").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		s.Select("st2_key");
		s.Select("st4_matti");
		// Selecting another item moves the highlight from box 1 to box 2, so only one box is on.
		Assert.Equal("item_box_off", Box(1));
		Assert.Equal("item_box_on", Box(2));
		s.Select("st2_key");
		// Using the selected key on its hole zooms the hole to x 1000 and removes the key, while
		// the matti stays in box 2.
		s.Tap("st2_key_hole");
		Assert.Equal(1000, GameObject.Find("st2_key_hole").transform.position.x);
		Assert.False(StageScene.Shown("UseItem1"));
		Assert.Equal("item_box_off", Box(1));
		Assert.True(StageScene.Shown("UseItem2"));
	}

	[Fact]
	public void CharactersInTheIntro()
	{
		var s = St2Tests.Load();
		// The intro opens with the heroine shown and talking and the prince hidden; closing the
		// dialogue hides her and the window.
		Assert.True(StageScene.Shown("Shirayuki"));
		Assert.False(StageScene.Shown("Prince"));
		Assert.Equal("sirayuki_normal", s.CM.CharaSprite[0].GetCurrentSpriteDef().name);
		Assert.Equal("白雪姫", s.CM.CharaNameLabel.text);
		Assert.True(s.CM.SerifuWindow.activeInHierarchy);
		s.Tap("UpscreenCloseBtn");
		Assert.False(StageScene.Shown("Shirayuki"));
		Assert.False(s.CM.SerifuWindow.activeInHierarchy);
	}

	[Fact]
	public void AClearedStageIsMarkedInStageSelectAndOpensTheNext()
	{
		var s = St2Tests.Load();
		// The next level load now builds the stage-select scene, and the clear object is clicked
		// without going through a tap.
		Engine.SceneBuilder = level => StageSelectTests.Build();
		s.ClearObj.SendMessage("OnMouseDown");
		// After two frames, stage 2 should be stored as cleared, its clear mark shown, and stage 3
		// selectable to load st3.
		Engine.Frames(2);
		Assert.Equal(1, PlayerPrefs.GetInt("StageNo2"));
		Assert.NotNull(GameObject.Find("Clear2"));
		Assert.True(Engine.Tap("Stage3"));
		Assert.Equal("st3", Application.loadedLevelName);
	}
}
