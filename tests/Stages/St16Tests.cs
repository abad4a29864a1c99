/*
 * Checks stage 16: the key's middle and back parts must be reshaped before it fits the lock. The
 * unlocked shed then gives a duster that knocks down a high memo. Load starts the key close-up
 * with both part sprites on their _2 shape and gives the memo an Animation component. The second
 * test uses the key unshaped and expects the shed to stay locked.
 */
using UnityEngine;
using Xunit;

public class St16Tests
{
	static StageScene Load()
	{
		return StageScene.Load<ManagerSt16>("st16", (s, m) =>
		{
			m.BM = s.BM; m.IM = s.IM; m.CM = s.CM; m.ClearObj = s.ClearObj; m.Serifu = s.Serifu;
			m.BookBtnSprite = new[] { s.Sprite("book_btn_left"), s.Sprite("book_btn_right") };
			s.Item(1, "st16_key");
			m.KeySSObj = s.Zoom("KeySS");
			// Both key parts start on their _2 sprite. The run taps only the middle part,
			// switching it to _1, and that alone lets the key fit.
			m.KeyChangeSprite = new[] { s.Sprite("KeyNaka", "st16_key_naka_2", m.KeySSObj.transform),
				s.Sprite("KeyOku", "st16_key_oku_2", m.KeySSObj.transform) };
			s.Obj("KeyUp", m.KeySSObj.transform);
			m.MonookiObj = s.Zoom("GardenMonooki");
			m.MonookiObj.collider.enabled = false;
			s.Item(2, "st16_hataki", m.MonookiObj.transform);
			m.MemoAnime = s.Obj("Memo").AddComponent<Animation>();
		});
	}

	[Fact]
	public void TheShapedKeyOpensTheShedAndTheDusterBringsDownTheMemo()
	{
		var s = Load();
		s.Tap("Item1");
		s.Tap("KeySS");
		Assert.Equal("鍵がかかっているみたい・・・", s.Serifu.text);
		s.Tap("KeyNaka");
		Assert.Equal("st16_key_naka_1", GameObject.Find("KeyNaka").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		s.Select("st16_key");
		s.Tap("KeyUp");
		Assert.Equal("ドアが開いたみたい！", s.Serifu.text);
		Assert.False(StageScene.Shown("UseItem1"));
		s.Tap("UpscreenCloseBtn");
		s.Tap("GardenMonooki");
		Assert.Equal("物置ね！\n何かないかしら？", s.Serifu.text);
		s.Tap("Item2");
		// The duster goes into box 1, which was freed when the key was used.
		Assert.True(StageScene.Shown("UseItem1"));
		s.Tap("UpscreenCloseBtn");
		s.Tap("Memo");
		// Without the duster the memo is out of reach; with it, the memo animation plays on MemoOk
		// and tapping MemoOk clears.
		Assert.Equal("高くて手が届かない・・・", s.Serifu.text);
		s.Tap("UpscreenCloseBtn");
		s.Select("st16_hataki");
		s.Tap("Memo");
		Assert.False(StageScene.Shown("UseItem1"));
		Assert.Equal("default", GameObject.Find("MemoOk").GetComponent<Animation>().playing);
		s.Tap("MemoOk");
		Assert.True(StageScene.Cleared(16));
	}

	[Fact]
	public void TheUnshapedKeyDoesNotFit()
	{
		var s = Load();
		s.Tap("Item1");
		s.Tap("KeySS");
		s.Select("st16_key");
		s.Tap("KeyUp");
		// The key is refused and kept in the inventory, and the shed stays untappable.
		Assert.Equal("鍵穴が合わないみたい・・・", s.Serifu.text);
		Assert.True(StageScene.Shown("UseItem1"));
		Assert.False(s.Tap("GardenMonooki"));
	}
}
