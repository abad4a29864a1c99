/*
 * Checks that AdWebViewMenu.HintShow opens a stage's hint page in a web view with a top margin and
 * records the view with a form POST to the game server. It also checks that showing and hiding the
 * view moves the close button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HintTests
{
	[Fact]
	public void TheStagesHintOpensInTheWebViewAndIsLogged()
	{
		// Clears the recorded requests, so Single below sees only this test's POST.
		var server = Server.Fresh();
		Engine.Reset();
		AdWebViewMenu hint = null;
		Engine.LoadScene("st5", () =>
		{
			// myHash and os both go into the POST body, and os also goes into the hint URL.
			PlayerPrefs.SetInt("myHash", 1234);
			PlayerPrefs.SetInt("os", 1);
			var btn = new GameObject("HintCloseBtn");
			btn.transform.position = new Vector3(600, 1000, 0);
			btn.AddComponent<tk2dSprite>();
			hint = btn.AddComponent<AdWebViewMenu>();
		});
		hint.HintShow(5);
		Engine.Frame();
		var view = GameObject.Find("webViewObjectMenu").GetComponent<WebViewObject>();
		Assert.Equal("http://game-server.example/app/hint_android.php?os=1&aid=YOUR_APP_ID&stage=5", view.url);
		Assert.Equal(new[] { 0, 100, 0, 0 }, view.margins);
		var log = server.Requests.Single();
		Assert.Equal("POST http://game-server.example/app/hint_update.php myHash=1234&os=1", log.ToString());
		hint.SetVisibilityOn();
		Assert.True(view.visible);
		Assert.Equal(new Vector3(320, 568, 0), hint.transform.position);
		hint.SetVisibilityOff();
		Assert.False(view.visible);
		Assert.Equal(new Vector3(280, 432, 0), hint.transform.position);
	}
}
