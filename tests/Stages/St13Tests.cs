/*
 * Checks stage 13. After an opening talk, the heroine assembles screwdrivers from desk parts and
 * removes minus and plus screws from a fixed book in the shed. She shelves the book in the
 * library, which opens the basement stairs. Load wires many scene objects into the manager; the
 * desks, the book close-up and both finished drivers start untappable. Talks plays the shared
 * opening, and Boxes lets the test compare the whole inventory in one assertion.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class St13Tests
{
	static StageScene Load()
	{
		return StageScene.Load<ManagerSt13>("st13", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.UpScreenCloseBtn = GameObject.Find("UpscreenCloseBtn");
			// Here the manager takes BtnTap as a UISprite, so a sprite component is added to the
			// scene's tap button.
			m.BtnTap = GameObject.Find("BtnTap").AddComponent<UISprite>();
			m.CharaNameLabel = s.CM.CharaNameLabel;
			m.OpeningBg = s.Sprite("OpeningBg");
			m.FlashBgSprite = s.Sprite("FlashBg");
			m.FlashBgSprite.color = new Color(1, 1, 1, 0);
			m.UIBtnSprite = new[] { "BtnLeft", "BtnRight" }.Select(n => GameObject.Find(n).GetComponent<UISprite>()).ToArray();
			s.Zoom("MirrorSS");
			m.BedRoomBookObj = s.Zoom("BedRoomBook");
			m.DeskObj = new[] { "DeskLeft", "DeskRight" }.Select(s.Zoom).ToArray();
			// The desks and the book start with colliders off; the test expects them to open only
			// after the talk.
			foreach (var o in m.DeskObj.Concat(new[] { m.BedRoomBookObj })) o.collider.enabled = false;
			s.Item(1, "st13_driver_base", m.DeskObj[0].transform);
			s.Item(2, "st13_driver", m.DeskObj[1].transform);
			// The minus and plus drivers can't be picked up directly; the test makes them by
			// combining parts in the driver close-up.
			s.Item(3, "st13_driver_mainasu").collider.enabled = false;
			s.Item(4, "st13_driver_purasu").collider.enabled = false;
			// The driver close-up starts on the minus-driver sprite, so the first combine gives
			// the minus driver.
			m.DriverUpSprite = s.Sprite("DriverUp", "st13_driver_mainasu_ss", s.Zoom("st13_driver").transform);
			s.Obj("DriverBaseUp", s.Zoom("st13_driver_base").transform);
			s.Obj("MainasuDriverUp", s.Zoom("st13_driver_mainasu").transform);
			s.Obj("PurasuDriverUp", s.Zoom("st13_driver_purasu").transform);
			s.Obj("HallDoor");
			var shed = s.Zoom("GardenMonooki").transform;
			m.BookSSObj = s.Zoom("KoteiBookSS");
			var up = m.BookSSObj.transform;
			m.MinasuUpObj = new[] { s.Obj("Mainasu1Up", up), s.Obj("Mainasu2Up", up) };
			m.PurasuUpObj = new[] { s.Obj("Purasu1Up", up), s.Obj("Purasu2Up", up) };
			m.Kotei1Obj = new[] { s.Obj("Kotei1Up", up), s.Obj("Kotei1SS", shed) };
			m.Kotei2Obj = new[] { s.Obj("Kotei2Up", up), s.Obj("Kotei2SS", shed) };
			m.MinasuSSOBj = new[] { s.Obj("Mainasu1SS", shed), s.Obj("Mainasu2SS", shed) };
			m.PurasuSSObj = new[] { s.Obj("Purasu1SS", shed), s.Obj("Purasu2SS", shed) };
			m.Item5Obj = s.Item(5, "st1_book", up).gameObject;
			m.Item5Obj.collider.enabled = false;
			m.BookShelf4Obj = s.Obj("BookShelf4");
			m.BookShelfObj = s.Obj("BookShelf");
			m.SyokoBookSSObj = s.Obj("SyokoBookSS");
			m.SyokoBookSSObj.renderer.enabled = false;
			m.SyokoTikaDoorSprite = s.Sprite("SyokoTikaDoor");
			m.SyokoTikaObj = s.Obj("SyokoTika");
			m.SyokoTikaDoorSprite.collider.enabled = m.SyokoTikaObj.collider.enabled = false;
			m.KobitoSSObj = s.Obj("KobitoSS");
			m.KobitoSSObj.SetActive(false);
		});
	}

	static void Taps(StageScene s, string name, int n) { for (int i = 0; i < n; i++) s.Tap(name); }

	// the prince wakes her, then the mirror sets the game; the arrows and desks open after it
	static void Talks(StageScene s)
	{
		Assert.Equal("・・・・・・ん・・・", s.Serifu.text);
		Assert.False(s.Tap("BtnLeft"));
		s.Tap("BtnTap");
		// Partway through the talk, the test waits 1.5 seconds before the next line shows.
		Engine.Seconds(1.5f);
		Assert.StartsWith("あっ、姫・・・", s.Serifu.text);
		Taps(s, "BtnTap", 17);
		Assert.Equal("どこを見ているの？\nここよ、鏡よ", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
		s.Tap("MirrorSS");
		Assert.Equal("うふふ、こんにちは\nお姫様", s.Serifu.text);
		Taps(s, "BtnTap", 11);
		// A 3.5 second wait falls between the two batches of dialogue taps with the mirror.
		Engine.Seconds(3.5f);
		Taps(s, "BtnTap", 3);
		Assert.Equal("それじゃ頑張ってね！", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
	}

	static string SpriteOf(string name) { return GameObject.Find(name).GetComponent<tk2dSprite>().GetCurrentSpriteDef().name; }

	/// <summary>
	/// Gives the sprite names of item boxes 1 to 3, with an empty string for a hidden box. For
	/// example, after the first combine the boxes read "", "", st13_driver_minus.
	/// </summary>
	static string[] Boxes() { return new[] { 1, 2, 3 }.Select(i => StageScene.Shown("UseItem" + i) ? SpriteOf("UseItem" + i) : "").ToArray(); }

	[Fact]
	public void TheScrewdriverFreesTheBookThatOpensTheStairs()
	{
		var s = Load();
		Talks(s);
		s.Tap("DeskLeft"); s.Tap("Item1"); s.Tap("UpscreenCloseBtn");
		s.Tap("DeskRight"); s.Tap("Item2"); s.Tap("UpscreenCloseBtn");
		// Selecting the driver twice opens its close-up. Choosing the base and tapping the
		// close-up merges the two parts into the minus driver in box 3 and empties boxes 1 and 2.
		s.Select("st13_driver"); s.Select("st13_driver");
		s.Select("st13_driver_base");
		s.Tap("DriverUp");
		Assert.Equal(new[] { "", "", "st13_driver_mainasu" }, Boxes());
		s.Tap("BtnLeft"); s.Tap("HallDoor");
		s.Tap("GardenMonooki"); s.Tap("KoteiBookSS");
		Assert.Equal("どうしたら良いのかしら？", s.Serifu.text);
		s.Select("st13_driver_mainasu");
		s.Tap("Mainasu1Up"); s.Tap("Mainasu2Up");
		// Both minus screws are taken out: the close-up screw and the matching shed screw
		// disappear.
		Assert.False(StageScene.Shown("Mainasu1Up") || StageScene.Shown("Mainasu2SS"));
		Taps(s, "UpscreenCloseBtn", 2);
		s.Select("st13_driver_mainasu");
		// Tapping the minus driver's close-up splits it back into base and driver in boxes 1 and
		// 2.
		s.Tap("MainasuDriverUp");
		Assert.Equal(new[] { "st13_driver_base", "st13_driver", "" }, Boxes());
		s.Select("st13_driver"); s.Select("st13_driver");
		s.Tap("DriverUp");
		// Reopening the driver now shows the plus head, so the same combine step yields the plus
		// driver.
		Assert.Equal("st13_driver_pirasu_up", SpriteOf("DriverUp"));
		s.Select("st13_driver_base");
		s.Tap("DriverUp");
		Assert.Equal(new[] { "", "", "st13_driver_purasu" }, Boxes());
		s.Tap("GardenMonooki"); s.Tap("KoteiBookSS");
		s.Select("st13_driver_purasu");
		s.Tap("Purasu1Up"); s.Tap("Purasu2Up");
		Assert.False(StageScene.Shown("Purasu1Up") || StageScene.Shown("Purasu1SS") || StageScene.Shown("Purasu2SS"));
		// With every screw out, the fixing pieces are gone too, and the book underneath can be
		// taken.
		Assert.False(StageScene.Shown("Kotei1SS") || StageScene.Shown("Kotei2Up"));
		s.Tap("Item5");
		Assert.Equal("st1_book", Boxes()[0]);
		// Once the book is taken, the book close-up no longer exists in the scene.
		Assert.Null(GameObject.Find("KoteiBookSS"));
		s.Tap("BtnIn"); Taps(s, "BtnRight", 2);
		s.Select("st1_book");
		s.Tap("BookShelf4");
		Assert.False(StageScene.Shown("UseItem1"));
		Assert.True(StageScene.Shown("SyokoBookSS"));
		// Placing the book in the fourth shelf slot slides the shelf to x 150 and reveals the door
		// behind it.
		Assert.Equal(150, GameObject.Find("BookShelf").transform.localPosition.x);
		s.Tap("SyokoTikaDoor");
		Assert.Equal("syoko_tika_door_open", SpriteOf("SyokoTikaDoor"));
		s.Tap("SyokoTika");
		Assert.True(StageScene.Cleared(13));
	}

	[Fact]
	public void AScrewWithoutADriverStaysIn()
	{
		var s = Load();
		Talks(s);
		s.Tap("BtnLeft"); s.Tap("HallDoor");
		s.Tap("GardenMonooki"); s.Tap("KoteiBookSS");
		s.Tap("Mainasu1Up"); s.Tap("Purasu1Up");
		Assert.True(StageScene.Shown("Mainasu1Up") && StageScene.Shown("Purasu1Up"));
		// Without a driver the screws stay and the book remains untappable.
		Assert.False(s.Tap("Item5"));
	}
}
