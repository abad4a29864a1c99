/*
 * Loads the Result scene and checks three things: the effect sprites twinkle, the clear is posted
 * to the game server with the player's hash, and two taps show the last line and then the review
 * pop-up with the button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests
{
	/// <summary>
	/// A field initialiser, so the recorded requests are cleared for each test, since xUnit makes a
	/// new instance of the class per test.
	/// </summary>
	readonly GameServer server = Server.Fresh();

	[Fact]
	public void EffectsFadeTheClearIsLoggedAndTwoTapsShowTheReviewPopUp()
	{
		Engine.Reset();
		PlayerPrefs.SetInt("myHash", 4321);
		ResultManager rm = null;
		GameObject tap = null;
		Engine.LoadScene("Result", () =>
		{
			rm = new GameObject("ResultManager").AddComponent<ResultManager>();
			for (int i = 0; i < rm.Efect.Length; i++)
			{
				rm.Efect[i] = new GameObject("Efect" + i).AddComponent<tk2dSprite>();
				// Even effects start opaque and odd ones clear, so swings from both ends are
				// covered.
				rm.Efect[i].color = new Color(1, 1, 1, i % 2 == 0 ? 1 : 0);
			}
			rm.UIRootObj = new GameObject("UI Root");
			rm.Serifu = new GameObject("Serifu").AddComponent<UILabel>();
			tap = new GameObject("BtnTap");
			rm.Serifu.transform.parent = tap.transform.parent = rm.UIRootObj.transform;
			rm.ReviewPopUpObj = new GameObject("ReviewPopUp");
			rm.ReviewPopUpObj.SetActive(false);
			rm.BtnObj = new GameObject("Btn");
			rm.BtnObj.SetActive(false);
		});
		// each effect twinkles: its alpha swings over 6 s
		var min = Enumerable.Repeat(1f, rm.Efect.Length).ToArray();
		// min starts at 1 and max at 0. Over 30 * 6 = 180 frames each effect's lowest and highest
		// alpha are kept, and a spread above 0.5 counts as a twinkle.
		var max = new float[rm.Efect.Length];
		for (int f = 0; f < 30 * 6; f++)
		{
			Engine.Frame();
			for (int i = 0; i < rm.Efect.Length; i++)
			{
				min[i] = System.Math.Min(min[i], rm.Efect[i].color.a);
				max[i] = System.Math.Max(max[i], rm.Efect[i].color.a);
			}
		}
		Assert.All(Enumerable.Range(0, rm.Efect.Length), i => Assert.True(max[i] - min[i] > 0.5f));
		Assert.Equal("シンデレラBGM（短）", AudioController.music);

		// The filter on the URL lets the scene send other requests too. The clear request must
		// carry clearstage 21 and the hash set before the load.
		var log = server.Requests.Single(r => r.Url.EndsWith("/clear_update.php"));
		Assert.Equal("POST", log.Method);
		Assert.Equal("21", log.Form["clearstage"]);
		Assert.Equal("4321", log.Form["myHash"]);

		// the scene's NGUI tap button sends BtnTapAction to ResultManager
		Assert.True(Engine.Tap(tap));
		// Engine.Tap only checks the hit, so the message is sent by hand as the button would send
		// it.
		rm.SendMessage("BtnTapAction");
		Assert.Equal("王子様は喜び、２人はめでたく\n結ばれました。", rm.Serifu.text);
		Assert.True(Engine.Tap(tap));
		rm.SendMessage("BtnTapAction");
		// The second tap hides the whole UI Root, together with Serifu and BtnTap under it.
		Assert.False(rm.UIRootObj.activeInHierarchy);
		Assert.True(rm.ReviewPopUpObj.activeInHierarchy);
		Assert.True(rm.BtnObj.activeInHierarchy);
	}
}
