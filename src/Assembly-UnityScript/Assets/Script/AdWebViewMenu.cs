/*
 * Shows a stage hint page in a native web view and moves this object's close button in step with
 * it. HintShow saves two world positions and starts HintView, which logs the request and creates
 * the web view. SetVisibilityOn and SetVisibilityOff then need HintShow to have run first, because
 * they use that web view.
 */
using UnityEngine;
using System.Collections;

public class AdWebViewMenu : MonoBehaviour
{
	private string UrlMenu;
	private WebViewObject webViewObjectMenu;
	private Vector3 BasePos;
	private Vector3 BtnPos;

	// Use this for initialization
	void Start () {

	}

	public void HintShow(int StNo){
		BasePos = Camera.main.ScreenToWorldPoint(new Vector3(transform.position.x, transform.position.y, 0.0f));
		BtnPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0.0f));
		StartCoroutine("HintView",StNo);
	}


	public IEnumerator HintView(int StageNo){
		var HintCloseBtnSprite = GetComponent<tk2dSprite>();
		StartCoroutine(logToServer());
		UrlMenu = "http://game-server.example/app/hint_android.php?os=1&aid=YOUR_APP_ID&stage=" + StageNo;
		webViewObjectMenu = (new GameObject("webViewObjectMenu")).AddComponent<WebViewObject>();
		webViewObjectMenu.Init(
			(msg) => {
				Debug.Log(string.Format("CallFromJS[{0}]", msg));
			});
		webViewObjectMenu.LoadURLWithData(UrlMenu);
		// Top margin equals the close button sprite's untrimmed height, so the page starts below
		// the button.
		webViewObjectMenu.SetMargins(0, (int)HintCloseBtnSprite.GetUntrimmedBounds().size.y, 0, 0);
		yield return 0;
	}

	public void SetVisibilityOn(){
		transform.position = new Vector3(BtnPos.x,BtnPos.y,transform.position.z);
		webViewObjectMenu.SetVisibility(true);
	}
	public void SetVisibilityOff(){
		transform.position = new Vector3(BasePos.x,BasePos.y,transform.position.z);
		webViewObjectMenu.SetVisibility(false);
	}

	IEnumerator logToServer(){
		WWWForm form = new WWWForm();
		// The request log sends the stored player id and platform values.
		form.AddField("myHash", PlayerPrefs.GetInt("myHash"));
		form.AddField("os", PlayerPrefs.GetInt("os"));
		var url = "http://game-server.example/app/hint_update.php";
		WWW www = new WWW(url, form);                                     
		yield return www;
	}
}
