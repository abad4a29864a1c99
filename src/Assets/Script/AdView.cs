/*
 * Shows a web-view ad over this object's on-screen area and hides it on tap. AdViewDisp loads a
 * URL carrying the saved version string and fits the view to the renderer's screen rectangle.
 * After two seconds it enables the collider, and OnMouseDown then hides the view and restores the
 * background's position.
 */
using UnityEngine;
using System.Collections;


public class AdView : MonoBehaviour {
	public string UrlAdview;
	
	private WebViewObject webViewObjectAdView;

	public GameObject AdWindowBg;
	
	
	//二度押しの防止
	//特に表示後ポジションを戻すとき直進に重なる可能性が大
	//それ防止用
	public bool alreadyDisplayed;

	
	//ｲﾝｽﾄｰﾙ済みかどうかの判定
	private InstallCheckPlugin ic;//ﾁｪｯｸした後起動なりｲﾝｽﾄｰﾙなり
	private string url;
	
	
	//広告開いた時の座標取得用
	public Vector3 BasePos;
	
	//ビッグバナーアイコン
	public GameObject AdNendBigBanner;
	
	
	void Awake()
	{
		// Captured before anything moves the background, so OnMouseDown has a position to restore.
		BasePos = AdWindowBg.transform.position;
	}
	
	
	// Use this for initialization
	void Start () 
	{
	}
	
	void AdViewDisp()
	{
		// The collider turns on only after two seconds, so a tap just after opening cannot close
		// the ad.
		StartCoroutine (AdWindowColider());
		
		
		
		//================表示用
		
		UrlAdview = "http://adview.example/app/adview.php?os=android&aid=10127&version="+PlayerPrefs.GetString("version");
		
		webViewObjectAdView = 
			(new GameObject("webViewObjectAdView")).AddComponent<WebViewObject>();
		webViewObjectAdView.Init(
			(msg) => {
				Debug.Log(string.Format("CallFromJS[{0}]", msg));
			});
			
		webViewObjectAdView.LoadURLWithData(UrlAdview);
		webViewObjectAdView.SetVisibility(true);
		// Margins are pixel insets from each screen edge; screen y grows upward, so the top inset
		// is screen height minus the bounds' top. For example, a height of 800 with the top at
		// pixel 600 gives 200.
		webViewObjectAdView.SetMargins(
			(int)Camera.main.WorldToScreenPoint(new Vector3 (renderer.bounds.min.x , 0 , 0)).x,
			Screen.height - (int)Camera.main.WorldToScreenPoint(new Vector3 (0, renderer.bounds.max.y , 0)).y,
			Screen.width - (int)Camera.main.WorldToScreenPoint(new Vector3 (renderer.bounds.max.x , 0 , 0)).x,
			(int)Camera.main.WorldToScreenPoint(new Vector3 (0, renderer.bounds.min.y , 0)).y
		);	
		
	}
	
	
	
	//タップで消える
	void OnMouseDown()
	{
		// Needs AdViewDisp to have run first, since the view is created there.
		webViewObjectAdView.SetVisibility(false);
	
		AdWindowBg.transform.position = BasePos;
	}
	
	//windowのコライダー有効
	public IEnumerator AdWindowColider()
	{
		yield return new WaitForSeconds(2f);
		collider.enabled = true;
	}
	
}
