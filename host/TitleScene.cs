// The Title scene as the game's scene file joins it: its objects, the fields each script is given, and its buttons.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the Title scene's objects in code, then replays taps on them by name.
/// </summary>
public static class TitleScene
{
	// NGUI buttons: a tap on the button sends the message to the target, as the scene wires them
	public static readonly Dictionary<string, string[]> Buttons = new Dictionary<string, string[]>
	{
		{ "StartBtn", new[] { "StartBtn", "StartGame" } },
		{ "CollectionBtn", new[] { "TitleManager", "CollectionOn" } },
		{ "CollectionClose", new[] { "TitleManager", "CollectionOff" } },
	};

	/// <summary>
	/// A null parent leaves the new object at the scene root.
	/// </summary>
	static T NewObject<T>(string name, Transform parent = null) where T : Component, new()
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	public static void Build()
	{
		var collection = new GameObject("Collection");
		var title = NewObject<TitleManager>("TitleManager");
		title.LoadXml = NewObject<LoadXml>("LoadXml").gameObject;
		title.AdWindowBg = new GameObject("AdWindowBg");
		var adView = NewObject<AdView>("AdView");
		adView.AdWindowBg = title.AdWindowBg;
		adView.collider.enabled = false;
		title.AdView = adView.gameObject;
		title.Collection = collection;
		title.QuestionSprite = new tk2dSprite[6];
		title.StNum = new GameObject[6];
		title.KobitoSprite = new tk2dSprite[7];
		for (int i = 0; i < title.KobitoSprite.Length; i++)
		{
			title.KobitoSprite[i] = NewObject<tk2dSprite>("Kobito" + (i + 1), collection.transform);
			title.KobitoSprite[i].color = new Color(0, 0, 0, 1);
			// KobitoSprite has 7 slots, but QuestionSprite and StNum have 6. At i = 6 the loop
			// therefore stops after the seventh Kobito and creates no seventh Question or StNum.
			if (i == title.QuestionSprite.Length) break;
			title.QuestionSprite[i] = NewObject<tk2dSprite>("Question" + (i + 1), collection.transform);
			title.StNum[i] = NewObject<tk2dSprite>("StNum" + (i + 1), collection.transform).gameObject;
			title.StNum[i].SetActive(false);
		}
		NewObject<tk2dSprite>("CollectionClose", collection.transform);
		title.CollectionBtnSprite = NewObject<tk2dSprite>("CollectionBtn");
		// Collection is deactivated only after all its children exist. From then on
		// GameObject.Find cannot reach them until Collection is active again.
		collection.SetActive(false);

		var effect = NewObject<TitleEfect>("TitleEfect");
		effect.ManSprite = new[] { NewObject<tk2dSprite>("Man1"), NewObject<tk2dSprite>("Man2"), NewObject<tk2dSprite>("Man3") };
		effect.EffectFlg = new bool[3];
		NewObject<DestroyMyself>("TitleLogo").TE = effect;
		NewObject<StartBtn>("StartBtn");
		NewObject<AdManager>("Ad");
	}

	// a tap as the player's finger gives it: the touch, then the button's message if it was hit
	public static void Tap(string name)
	{
		var obj = GameObject.Find(name);
		// GameObject.Find skips inactive objects, so taps on hidden objects end here.
		if (obj == null) { Debug.Log("no active object " + name); return; }
		string[] button;
		// The message is sent only when Engine.Tap returns true and the name has an entry in
		// Buttons.
		if (Engine.Tap(obj) && Buttons.TryGetValue(name, out button)) GameObject.Find(button[0]).SendMessage(button[1]);
	}
}
