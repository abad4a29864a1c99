// Builds a stage scene as the game's stage scenes join BtnManager, ItemManager, CharacterManager and the stage's
// manager; a test adds the stage's own objects and fields, then plays it with taps.
using System;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests in this assembly run one at a time, because every scene shares the static Engine and
/// PlayerPrefs.
/// </summary>
public class StageScene
{
	public BtnManager BM;
	public ItemManager IM;
	public CharacterManager CM;
	public UILabel Serifu;
	public GameObject Gimmic, Manager, ClearObj;

	// Load<ManagerSt2>("st2", (s, m) => { ... }): the stage's objects are made and its manager's fields set in build
	public static StageScene Load<T>(string level, Action<StageScene, T> build) where T : MonoBehaviour, new()
	{
		Engine.Reset();
		var s = new StageScene();
		Engine.LoadScene(level, () =>
		{
			s.Obj("Ad").AddComponent<AdManager>();
			s.Manager = s.Obj("Manager");
			s.BM = s.Obj("BtnManager").AddComponent<BtnManager>();
			s.IM = s.Obj("ItemManager").AddComponent<ItemManager>();
			s.IM.BM = s.BM;
			s.CM = s.Obj("CharacterManager").AddComponent<CharacterManager>();
			s.CM.CharaSprite = new[] { s.Sprite("Shirayuki"), s.Sprite("Prince"), s.Sprite("ShirayukiMirror") };
			// Characters start hidden, so a character shows only once CharacterManager turns its
			// renderer on.
			foreach (var c in s.CM.CharaSprite) c.renderer.enabled = false;
			s.CM.SerifuWindow = s.Obj("SerifuWindow");
			s.CM.SerifuWindow.SetActive(false);
			s.CM.CharaNameLabel = s.Obj("CharaName").AddComponent<UILabel>();
			s.Serifu = s.CM.SerifuLabel = s.Obj("Serifu").AddComponent<UILabel>();
			s.CM.CollectionPopUp = s.Obj("CollectionPopUp");
			s.CM.CollectionPopUp.SetActive(false);
			// Bg1..Bg8 sit 1000 apart on x: Bg1 at 1000, Bg2 at 2000, Bg8 at 8000. Tests check
			// where a move left them.
			for (int i = 1; i <= 8; i++) s.Obj("Bg" + i).transform.localPosition = new Vector3(1000 * i, 0, 0);
			s.Obj("Camera").AddComponent<UICamera>();
			// Zoom parents under Gimmic, so Gimmic must exist before SerifuUp and before any Zoom
			// call in build.
			s.Gimmic = s.Obj("Gimmic");
			s.Zoom("SerifuUp");
			foreach (var n in new[] { "BtnLeft", "BtnRight", "BtnIn" }) s.Obj(n).AddComponent<UISprite>();
			for (int i = 1; i <= 3; i++)
			{
				s.Sprite("UseItemBox" + i, "item_box_off");
				MyException.Disable(s.Sprite("UseItem" + i));
			}
			foreach (var n in new[] { "UpscreenCloseBtn", "btn_close", "Menu", "BtnTap", "SerifuCloseBtn", "DoorLeftClose",
				"DoorLeftOpen", "TikaShelfDoor", "Pillow", "BarrelFutaUp", "SyokoBookUp", "SyokoBookPage" }) s.Obj(n);
			foreach (var n in new[] { "BtnMenu", "StageName", "MenuStNum" }) s.Sprite(n);
			s.ClearObj = s.Obj("ClearObj");
			s.ClearObj.AddComponent<StageClear>();
			// The stage's manager is added last, after every object it may look up by name already
			// exists.
			build(s, s.Manager.AddComponent<T>());
		});
		// One second lets the scene's start-up run before the test's first tap.
		Engine.Seconds(1);
		return s;
	}

	/// <summary>
	/// A null parent leaves the object at the scene root.
	/// </summary>
	public GameObject Obj(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	public tk2dSprite Sprite(string name, string sprite = "", Transform parent = null)
	{
		var s = Obj(name, parent).AddComponent<tk2dSprite>();
		s.SetSprite(sprite);
		return s;
	}

	// a zoomed gimmick: a child of "Gimmic", tapped to zoom in; its own parts are its children
	public GameObject Zoom(string name) { return Obj(name, Gimmic.transform); }

	public tk2dSprite Item(int n, string sprite, Transform parent = null) { return Sprite("Item" + n, sprite, parent); }

	// an NGUI button: a tap that hits it sends the message to its target, as the scene wires it
	public static bool Press(GameObject button, Component target, string message)
	{
		bool hit = Engine.Tap(button);
		if (hit) target.SendMessage(message);
		return hit;
	}

	// a tap on the named object; the stage's NGUI buttons send their message as the scene wires them
	public bool Tap(string name)
	{
		// Only these two NGUI buttons are wired here. Every other name goes to Engine.Tap, so a
		// new NGUI button needs its own branch.
		bool hit = name == "UpscreenCloseBtn" ? Press(GameObject.Find(name), Manager.transform, "BackBtnAction")
			: name == "BtnTap" ? Press(GameObject.Find(name), Manager.transform, "SerifuChange") : Engine.Tap(name);
		// The wait after each tap lets timed effects started by the tap finish before the caller
		// checks.
		Engine.Seconds(1);
		return hit;
	}

	// selects the item box holding the sprite (a second call zooms on the item)
	public void Select(string sprite)
	{
		// First throws when no shown box holds the sprite, so the test fails at the select.
		Tap(Enumerable.Range(1, 3).Select(i => "UseItem" + i)
			.First(n => GameObject.Find(n).renderer.enabled && GameObject.Find(n).GetComponent<tk2dSprite>().GetCurrentSpriteDef().name == sprite));
	}

	/// <summary>
	/// Find does not return inactive or destroyed objects, so those count as not shown.
	/// </summary>
	public static bool Shown(string name) { var go = GameObject.Find(name); return go != null && go.renderer.enabled; }

	/// <summary>
	/// Both must hold: the stage's save key is set and the game has moved on to StageSelect.
	/// </summary>
	public static bool Cleared(int stage) { return PlayerPrefs.HasKey("StageNo" + stage) && Application.loadedLevelName == "StageSelect"; }
}
