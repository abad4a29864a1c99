/*
 * Places the bottom toolbar and the top and bottom ad views according to the saved ad layout code,
 * and starts the ads that layout uses. Start reads the toolbar offset and runs AdGo once. The
 * other methods only send VisibilityOn or VisibilityOff to the ad objects, some by layout code and
 * some regardless of it. None of them is called inside this class.
 */
using UnityEngine;

public class BarManager : MonoBehaviour
{
	public GameObject BottomBar;
	public GameObject AdWebViewIcon;
	public GameObject AdViewTop;
	public GameObject AdViewBottom;
	public GameObject NendAdBanner;
	public GameObject Toolarea;
	/// <summary>
	/// Extra world-space y offset added to the toolbar in layouts 2 and 3; read from an integer
	/// preference that defaults to 0.
	/// </summary>
	public float tool_margin;
	public Vector3 BottomPos;
	public Vector3 AdViewBottomPos;
	public float BottomPos_y;
	private float AdViewTop_pos_z;
	private Vector3 AdViewTop_pos;

	void  Awake (){ }

	void  Start (){
		//システム初期設定
		tool_margin = PlayerPrefs.GetInt("toolpos",0);//ツールバー位置補正
		AdGo();
	}

	void AdGo(){
		//広告表出位置設定
		NendAdBanner = GameObject.Find("NendAdBanner");
		// Top edge of the banner sprite's world bounds; the banner is found by name, so a scene
		// without an object of that name throws here.
		BottomPos_y = NendAdBanner.GetComponent<tk2dSprite>().renderer.bounds.max.y;
		// Every scene except StageSelect passes this height to the tool area.
		if(Application.loadedLevelName != "StageSelect"){ Toolarea.SendMessage("AdAreaGet",BottomPos_y); }
		Debug.Log("adEnable" + PlayerPrefs.GetInt("adEnable"));
		// Layout codes: 0 places only the toolbar, 1 adds the top ad, 2 the bottom ad, 3 both; any
		// other value moves and starts nothing.
		switch(PlayerPrefs.GetInt("adEnable")){
		case 0:
			BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*.5f,0,0));
			BottomBar.transform.position = new Vector3(BottomPos.x,BottomPos.y,BottomBar.transform.position.z);
			break;
		case 1:
			AdViewTop_pos_z = AdViewTop.transform.position.z;
			// The Vector2 widens to a Vector3 with z 0; only x and y are used, and the ad keeps
			// its saved z.
			AdViewTop_pos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width*.5f,Screen.height));
			AdViewTop.transform.position = new Vector3(AdViewTop_pos.x, AdViewTop_pos.y, AdViewTop_pos_z);
			BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*.5f,0,0));
			BottomBar.transform.position = new Vector3(BottomPos.x,BottomPos.y,BottomBar.transform.position.z);
			AdViewTop.SendMessage("DispStart");
			AdWebViewIcon.SendMessage("AdcpcDisp");
			break;
		case 2:
			// The banner's bounds y is passed here as a screen-space y, and tool_margin is then
			// added in world units after conversion.
			BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*.5f,BottomPos_y,0));
			BottomBar.transform.position = new Vector3(BottomPos.x,BottomPos.y + tool_margin,BottomBar.transform.position.z);
			AdViewBottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*.5f,0,0));
			AdViewBottom.transform.position = new Vector3(AdViewBottomPos.x,AdViewBottomPos.y,AdViewBottom.transform.position.z);
			AdViewBottom.SendMessage("DispStart");
			AdWebViewIcon.SendMessage("AdcpcDisp");
			break;
		case 3:
			BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*.5f,BottomPos_y,0));
			BottomBar.transform.position = new Vector3(BottomPos.x,BottomPos.y + tool_margin,BottomBar.transform.position.z);
			AdViewTop_pos_z = AdViewTop.transform.position.z;
			AdViewTop_pos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width*.5f,Screen.height));
			AdViewTop.transform.position = new Vector3(AdViewTop_pos.x, AdViewTop_pos.y, AdViewTop_pos_z);
			AdViewBottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*.5f,0,0));
			AdViewBottom.transform.position = new Vector3(AdViewBottomPos.x,AdViewBottomPos.y,AdViewBottom.transform.position.z);
			AdViewTop.SendMessage("DispStart");
			AdViewBottom.SendMessage("DispStart");
			AdWebViewIcon.SendMessage("AdcpcDisp");
			break;
		}
	}


	void AdOn(){
		switch(PlayerPrefs.GetInt("adEnable")){
		case 1:
			AdWebViewIcon.SendMessage("VisibilityOn");
			AdViewTop.SendMessage("VisibilityOn");
			break;
		case 2:
			AdWebViewIcon.SendMessage("VisibilityOn");
			AdViewBottom.SendMessage("VisibilityOn");
			break;
		case 3:
			AdWebViewIcon.SendMessage("VisibilityOn");
			AdViewTop.SendMessage("VisibilityOn");
			AdViewBottom.SendMessage("VisibilityOn");
			break;
		}
	}

	/// <summary>
	/// Unlike AdOn, no case hides the web view icon, so it keeps its current state.
	/// </summary>
	void AdOff(){
		switch(PlayerPrefs.GetInt("adEnable")){
		case 1:
			AdViewTop.SendMessage("VisibilityOff");
			break;
		case 2:
			AdViewBottom.SendMessage("VisibilityOff");
			break;
		case 3:
			AdViewTop.SendMessage("VisibilityOff");
			AdViewBottom.SendMessage("VisibilityOff");
			break;
		}
	}

	/// <summary>
	/// Ignores the layout code and shows all three ad objects, including ones that layout never
	/// positioned or started.
	/// </summary>
	void AdDisplayOn(){
		AdViewTop.SendMessage("VisibilityOn");
		AdViewBottom.SendMessage("VisibilityOn");
		AdWebViewIcon.SendMessage("VisibilityOn");
	}

	void AdDisplayOff(){
		AdViewTop.SendMessage("VisibilityOff");
		AdViewBottom.SendMessage("VisibilityOff");
		AdWebViewIcon.SendMessage("VisibilityOff");
	}


	/// <summary>
	/// Single-object toggles that also ignore the layout code.
	/// </summary>
	void AdWEbViewIconOn(){ AdWebViewIcon.SendMessage("VisibilityOn"); }
	void AdViewBottomOn(){ AdViewBottom.SendMessage("VisibilityOn"); }
	void AdViewTopOn(){ AdViewTop.SendMessage("VisibilityOn"); }

	void AdWEbViewIconOff(){ AdWebViewIcon.SendMessage("VisibilityOff"); }
	void AdViewBottomOff(){ AdViewBottom.SendMessage("VisibilityOff"); }
	void AdViewTopOff(){ AdViewTop.SendMessage("VisibilityOff"); }
}
