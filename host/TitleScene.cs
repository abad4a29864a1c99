// The Title scene as the game's scene file joins it: its objects, the fields each script is given, and its buttons.
using System.Collections.Generic;
using UnityEngine;

public static class TitleScene
{
	// NGUI buttons: a tap on the button sends the message to the target, as the scene wires them
	public static readonly Dictionary<string, string[]> Buttons = new Dictionary<string, string[]>
	{
		{ "StartBtn", new[] { "StartBtn", "StartGame" } },
		{ "CollectionBtn", new[] { "TitleManager", "CollectionOn" } },
		{ "CollectionClose", new[] { "TitleManager", "CollectionOff" } },
	};

	static T Sprite<T>(string name, Transform parent = null) where T : Component, new()
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	public static void Build()
	{
		var collection = new GameObject("Collection");
		var title = Sprite<TitleManager>("TitleManager");
		title.LoadXml = Sprite<LoadXml>("LoadXml").gameObject;
		title.AdWindowBg = new GameObject("AdWindowBg");
		var adView = Sprite<AdView>("AdView");
		adView.AdWindowBg = title.AdWindowBg;
		adView.collider.enabled = false;
		title.AdView = adView.gameObject;
		title.Collection = collection;
		title.QuestionSprite = new tk2dSprite[6];
		title.StNum = new GameObject[6];
		title.KobitoSprite = new tk2dSprite[7];
		for (int i = 0; i < 7; i++)
		{
			title.KobitoSprite[i] = Sprite<tk2dSprite>("Kobito" + (i + 1), collection.transform);
			title.KobitoSprite[i].color = new Color(0, 0, 0, 1);
			if (i == 6) break;
			title.QuestionSprite[i] = Sprite<tk2dSprite>("Question" + (i + 1), collection.transform);
			title.StNum[i] = Sprite<tk2dSprite>("StNum" + (i + 1), collection.transform).gameObject;
			title.StNum[i].SetActive(false);
		}
		Sprite<tk2dSprite>("CollectionClose", collection.transform);
		title.CollectionBtnSprite = Sprite<tk2dSprite>("CollectionBtn");
		collection.SetActive(false);

		var effect = Sprite<TitleEfect>("TitleEfect");
		effect.ManSprite = new[] { Sprite<tk2dSprite>("Man1"), Sprite<tk2dSprite>("Man2"), Sprite<tk2dSprite>("Man3") };
		effect.EffectFlg = new bool[3];
		Sprite<DestroyMyself>("TitleLogo").TE = effect;
		Sprite<StartBtn>("StartBtn");
		Sprite<AdManager>("Ad");
	}

	// a tap as the player's finger gives it: the touch, then the button's message if it was hit
	public static void Tap(string name)
	{
		var obj = GameObject.Find(name);
		if (obj == null) { Debug.Log("no active object " + name); return; }
		string[] button;
		if (Engine.Tap(obj) && Buttons.TryGetValue(name, out button)) GameObject.Find(button[0]).SendMessage(button[1]);
	}
}
