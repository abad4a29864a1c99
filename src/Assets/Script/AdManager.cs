/*
 * Chooses, per scene, which ad network fills each ad slot, and shows and hides those ads. On wake
 * it stores display metrics in PlayerPrefs once and reads the "adEnable" switch. When ads are off
 * it hides the MoreApp, AdEscapeIcon and AdIconFrame objects; otherwise it reads each slot's mode
 * string from PlayerPrefs and runs that slot's controller. The controllers find scene objects by
 * name, destroy default banner objects a mode does not use, and fill the component fields that the
 * public Show and Hide methods use later, so a controller has to run before them. A touch on
 * MoreApp, or the app resuming, starts an ad or wall view chosen by other PlayerPrefs strings, and
 * a debug overlay prints these settings.
 */
using UnityEngine;


public class AdManager : MonoBehaviour 
{
	/// <summary>
	/// When true, OnGUI draws the stored ad and display settings as a column of labels.
	/// </summary>
	public bool DebugMode;
	
	private AndroidJavaClass plugin;
	//タテヨコ等ICON判別View取得
	public bool IconControll;
	public bool BannerControll;
	public bool BigBannerControll;
	//-----------
	public string TargetIconBaseName;
	public string TargetBannerBaseName;
	public string TargetBannerBaseName2;
	public string TargetBigBannerBaseName;
	
	//***広告関連***
	GameObject MoreAppBtn;//MOREAPPボタンOBJ
	GameObject AdEscapeIcon;//escapeアドアイコン
	GameObject AdIconFrame;//アドアイコンフレーム
	
	//-----------
	GameObject TargetIconBase;
	GameObject TargetBannerBase;
	GameObject TargetBigBannerBase;
	
	//------------------
	
	private GameObject EscapeWall;
	private AdEscapeWall AEW;
	
	private GameObject QuestionWall;//質問フォーム起動OBJ
	
	/// <summary>
	/// Set in Awake from the "adEnable" PlayerPrefs key; only the exact value "adon" turns it on,
	/// and a missing key reads as an empty string, which leaves ads off.
	/// </summary>
	public bool AdFlg;//広告表示フラグ
	
	/// <summary>
	/// Component references filled by the controllers according to the chosen mode; a field stays
	/// null when its mode is not picked or its object is not in the scene, and the Show and Hide
	/// methods call them without a null check.
	/// </summary>
	private AdWebViewIcon adwebviewicon;
	private NendAdIcon nendadicon;
	
	private NendAdIcon nendadicon2;
	
	private NendAdBanner nendadbanner;
	
	private NendAdBanner nendadbanner2;
	private NendAdBanner nendmiddlebanner;
	private NendAdBanner nendbigbanner;
	
	
	//----imobile-----------
	private ImobileSdkAdPlugin imobileadbigbanner;
	private AdImobileIcon adimobileicon;
	private ImobileSdkAdPlugin imobileadbanner;
	
	private AdsImobile adsimobile;
	private AdWebViewBanner adwebviewbanner;
	private AdWebViewBanner adwebviewbanner2;
	private AdWebViewBanner adwebviewbigbanner;

//*******
//*******
	//ビルボード&アイコンONフラグ
	private bool IconOnFlg;//アイコンON
	private bool BannerOnFlg;//ビルボードON
	private bool BigBannerOnFlg;//ビルボードON

	//-----------------
	//---AdMode-----
	public string BannerMode1;//NEND,IMOBILE,WEBVIEW(ビルボード)
	public string BannerMode2;//NEND,IMOBILE,WEBVIEW(ビルボード)
	public string BigBannerMode;//NEND,IMOBILE,WEBVIEW(ビルボード)
	public string IconadMode;//NEND,IMOBILE,WEBVIEW,RAND(アドアイコン)	
	
	
	//初期化関数
	private void Awake()
	{
		
		//表示端末情報の取得
		if(!(PlayerPrefs.HasKey("Dpi")))
		{
			GetDispInfo();
		}
		
		//広告ダウンロードフラグ
		if(PlayerPrefs.GetString("adEnable") == "adon")
		{
			AdFlg = true;
		}else
		{
			AdFlg = false;
		}
		
		//****************
		if(AdFlg == false)	
		{
			//Moreがあれば消しておく
			if(GameObject.Find("MoreApp"))
			{
				MoreAppBtn = GameObject.Find("MoreApp");
				MoreAppBtn.SetActive(false);
			}
			//AdEscapeアドアイコンボタンがあれば消しておく
			if(GameObject.Find("AdEscapeIcon"))
			{
				AdEscapeIcon = GameObject.Find("AdEscapeIcon");
				AdEscapeIcon.SetActive(false);
			}
			//AdIconFrameオブジェクトがあれば消しておく
			if(GameObject.Find("AdIconFrame"))
			{
				AdIconFrame = GameObject.Find("AdIconFrame");
				AdIconFrame.SetActive(false);
			}
			
		}
		
		
		//***広告アクティベート******************
		AdControllStart();
		
		
	}
	
	//アイコン広告モードをプレファレンスから取得
	private void AdControllStart()
	{
		//アドアイコンコントロール有効になっているかつ…
		if(AdFlg && IconControll)
		{
			//アイコンアドモードをPrefsから取得
			IconadMode = PlayerPrefs.GetString("IconadMode");
			
			//もしアドアイコンがあったら
			if(GameObject.Find("AdNendIcon") != null)
			{
				IconOnFlg = true;
				IconController();
			}
		}
		
		//バナーコントロール有効になっているかつ…
		if(AdFlg && BannerControll)
		{
			//バナーモードをPrefsから取得
			BannerMode1 = PlayerPrefs.GetString("BannerMode1");
			
			//もしビルボードがあったら
			if(GameObject.Find("NendAdBanner") != null)
			{
				BannerOnFlg = true;
				
				Debug.Log ("BannerMode1"+BannerMode1);
				
				BannerController1();
			}
		}
		
		//バナーコントロール有効になっているかつ…
		if(AdFlg && BannerControll)
		{
			//バナーモードをPrefsから取得
			BannerMode2 = PlayerPrefs.GetString("BannerMode2");
			
			//もしビルボードがあったら
			if(GameObject.Find("NendAdBanner") != null)
			{
				BannerOnFlg = true;
				
				Debug.Log ("BannerMode2"+BannerMode2);
				
				BannerController2();
			}
		}
		
		
		//ビッグバナーコントロール有効になっているかつ…
		if(AdFlg && BigBannerControll)
		{
			//バナーモードをPrefsから取得
			BigBannerMode = PlayerPrefs.GetString("BigBannerMode");
			
			//もしビルボードがあったら
			if(GameObject.Find("AdNendBigBanner") != null)
			{
				BigBannerOnFlg = true;
				
				BigBannerController();
			}
		}
		
	}
	
	//呼び出し用　called by AdPosKeeper
	//アドアイコン
	public void IconController()
	{
		
		//Iconベースの名前が入っていたら（AdPosKeeperから取得）
		if(TargetIconBaseName != null)
		{
			//IconBaseOBJに名前から取得(Blur判別などで使う)
			TargetIconBase = GameObject.Find(TargetIconBaseName);
			Debug.Log ("AdManager__"+TargetIconBaseName+" == Find == OK");
			
			//Nendアイコン取得
			if(GameObject.Find ("AdNendIcon"))
			{
				nendadicon = GameObject.Find ("AdNendIcon").GetComponent<NendAdIcon>();
			}
			
			//Nendアイコン取得2
			if(GameObject.Find ("AdNendIcon2"))
			{
				nendadicon2 = GameObject.Find ("AdNendIcon2").GetComponent<NendAdIcon>();
			}
			
			//*******広告表示判定ここから***********
			Debug.Log("AdManager__IconAdMode"+PlayerPrefs.GetString("IconadMode"));
			
			switch (IconadMode)
			{
			case "nend"://Nend表示
				//Nendアイコン表示
				Debug.Log("AdManager__NendIconOn");
				break;
				
			case "imobile"://Imobile表示
				// Any tag assigned here must exist in the project's tag list, or Unity throws on
				// assignment.
				TargetIconBase.tag = "imobicon";
				//Imobileアイコン表示
				adimobileicon = GameObject.Find("AdImobileIcon").GetComponent<AdImobileIcon>();
				adimobileicon.ImobileIconOn(TargetIconBaseName);
				
				Debug.Log("AdManager__ImobileIconOn");
				break;
				
			case "webview"://WebView表示
				TargetIconBase.tag = "webicon";
				//WebViewアイコン表示
				adwebviewicon = GameObject.Find("AdWebViewIcon").GetComponent<AdWebViewIcon>();
				adwebviewicon.WebIconDisp(TargetIconBaseName);
				
				Debug.Log("AdManager__WebIconOn");
				break;
				
				
			case "rand"://ランダム表示
				// The int overload excludes the upper bound, so rand is 0, 1 or 2 with equal odds;
				// IconadMode is overwritten with the pick, so the Show and Hide methods later
				// switch on a real mode and never on "rand".
				int rand = Random.Range (0,3);
				switch (rand)
				{
				case 0:
					IconadMode = "nend";
					// Unlike the plain "nend" case above, the random "nend" pick also tags the
					// icon base.
					TargetIconBase.tag = "Adicon2";
					Debug.Log("AdManager__NendIconOn");
					break;
					
				case 1:
					IconadMode = "imobile";
					TargetIconBase.tag = "imobicon";
					adimobileicon = GameObject.Find("AdImobileIcon").GetComponent<AdImobileIcon>();
					adimobileicon.ImobileIconOn(TargetIconBaseName);
					
					Debug.Log("AdManager__ImobileIconOn");
					break;
					
				case 2:
					IconadMode = "webview";
					TargetIconBase.tag = "webicon";
					adwebviewicon = GameObject.Find("AdWebViewIcon").GetComponent<AdWebViewIcon>();
					adwebviewicon.WebIconDisp(TargetIconBaseName);
					
					Debug.Log("AdManager__WebIconOn");
					break;
					
				}
				break;
			}
			
			
		}else{
			Debug.Log ("TargetIconBaseName==Null!!");
		}
		
	}
	
	
	//バナーモード制御オン　NEND,IMOBILE,WEBVIEW
	//called by AdPosKeeper
	public void BannerController1()
	{		
		
		
		//NENDバナー取得
			if(GameObject.Find("NendAdBanner"))
			{
				nendadbanner = GameObject.Find ("NendAdBanner").GetComponent<NendAdBanner>();
			}
		
		//NENDバナー取得2
			if(GameObject.Find("NendAdBanner2"))
			{
				nendadbanner2 = GameObject.Find ("NendAdBanner2").GetComponent<NendAdBanner>();
			}
		
		switch (BannerMode1)
		{
		case "nend":
			//Nendバナー表示
			Debug.Log("AdManager__NEND_Banner_ON");
			break;
			
		case "imobile":
			//Imobileバナー表示
			Debug.Log("AdManager__imobile_Banner_ON");
			Destroy(GameObject.Find("NendAdBanner"));
			imobileadbanner = GameObject.Find ("imobileAdBanner").GetComponent<ImobileSdkAdPlugin>();
			//IDかぶってワーニングされるので
			imobileadbanner.ImobileBannerCreate();
			
			break;
			
		case "webview":
			//WebViewバナー表示で
			Debug.Log("AdManager_webviewbanner_Banner_ON");
			Debug.Log("AdManager__WebView_Banner_ON");
			
			if(GameObject.Find("NendAdBanner"))
			{
				Destroy(GameObject.Find("NendAdBanner"));
			}
			
			adwebviewbanner = GameObject.Find("AdWebViewBanner").GetComponent<AdWebViewBanner>();
			//URL設定、フレームOBJ,ビルボードOBJ受け渡して表示
			adwebviewbanner.WebViewBannerDisp(TargetBannerBaseName);			
			
			break;
		}
	}
	/// <summary>
	/// Mirrors BannerController1 for the second slot, using BannerMode2, the second default banner
	/// object, AdWebViewBanner2 and TargetBannerBaseName2. Its imobile branch reuses the
	/// imobileAdBanner object and the imobileadbanner field of the first slot.
	/// </summary>
	public void BannerController2()
	{		
		
		
		//NENDバナー取得
			if(GameObject.Find("NendAdBanner"))
			{
				nendadbanner = GameObject.Find ("NendAdBanner").GetComponent<NendAdBanner>();
			}
		
		//NENDバナー取得2
			if(GameObject.Find("NendAdBanner2"))
			{
				nendadbanner2 = GameObject.Find ("NendAdBanner2").GetComponent<NendAdBanner>();
			}
		
		switch (BannerMode2)
		{
		case "nend":
			//Nendバナー表示
			Debug.Log("AdManager__NEND_Banner_ON");
			break;
			
		case "imobile":
			//Imobileバナー表示
			Debug.Log("AdManager__imobile_Banner_ON");
			Destroy(GameObject.Find("NendAdBanner2"));
			imobileadbanner = GameObject.Find ("imobileAdBanner").GetComponent<ImobileSdkAdPlugin>();
			//IDかぶってワーニングされるので
			imobileadbanner.ImobileBannerCreate();
			
			break;
			
		case "webview":
			//WebViewバナー表示で
			Debug.Log("AdManager_webviewbanner_Banner_ON");
			Debug.Log("AdManager__WebView_Banner_ON");
			
			if(GameObject.Find("NendAdBanner2"))
			{
				Destroy(GameObject.Find("NendAdBanner2"));
			}
			
			adwebviewbanner2 = GameObject.Find("AdWebViewBanner2").GetComponent<AdWebViewBanner>();
			//URL設定、フレームOBJ,ビルボードOBJ受け渡して表示
			adwebviewbanner2.WebViewBannerDisp(TargetBannerBaseName2);			
			
			break;
		}
	}
	
	//ビッグバナーモード制御オン　NEND,IMOBILE,WEBVIEW
	//called by AdPosKeeper
	public void BigBannerController()
	{		
		
		//NENDビッグバナー取得
			nendbigbanner = GameObject.Find ("AdNendBigBanner").GetComponent<NendAdBanner>();
		
		switch (BigBannerMode)
		{
		case "nend":
			//Nendビッグバナー表示
			Debug.Log("AdManager__NEND_BigBanner_ON");
			break;
			
		case "imobile":
			//Imobileビッグバナー表示
			Debug.Log("AdManager__imobile_BigBanner_ON");
			Destroy(GameObject.Find("AdNendBigBanner"));
			imobileadbigbanner = GameObject.Find ("imobileAdBigBanner").GetComponent<ImobileSdkAdPlugin>();
			//IDかぶってワーニングされるので
			imobileadbigbanner.ImobileBannerCreate();
			break;
			
		case "webview":
			//WebViewビッグバナー表示で
			Debug.Log("AdManager__WebView_BigBanner_ON");
			Destroy(GameObject.Find("AdNendBigBanner"));
			adwebviewbigbanner = GameObject.Find("AdWebViewBigBanner").GetComponent<AdWebViewBanner>();
			//URL設定、フレームOBJ,ビルボードOBJ受け渡して表示
			adwebviewbigbanner.WebViewBannerDisp(TargetBigBannerBaseName);
			
			break;
		}
	}
	
	
	
	//adicon onに。called by PosKeeper(第一広告アイコン)
	public void AdShowBanner()
	{
		//もし広告フラグオンだったら・・・
		if(AdFlg == true && BannerControll == true)
		{
			switch (BannerMode1)
			{
			case "nend":
				nendadbanner.Show();
				break;
				
			case "imobile":
				imobileadbanner.SetVisibility(true);
				break;
			case "webview":
				adwebviewbanner.VisibilityOn();
				break;
			}
		}
	}
	
	//adicon onに。called by PosKeeper(第二広告アイコン)
	public void AdShowBanner2()
	{
		//もし広告フラグオンだったら・・・
		if(AdFlg == true && BannerControll == true)
		{
			switch (BannerMode2)
			{
			case "nend":
				nendadbanner2.Show();
				break;
				
			case "imobile":
				// Both banner slots share one imobile banner component, so showing or hiding
				// either slot in that mode acts on the same banner.
				imobileadbanner.SetVisibility(true);
				break;
			case "webview":
				adwebviewbanner2.VisibilityOn();
				break;
			}
		}
	}
	
	//adBigBanner onに。called by PosKeeper
	public void AdShowBigBanner()
	{
		//もし広告フラグオンだったら・・・
		if(AdFlg == true && BigBannerControll == true)
		{
			Debug.Log ("BannerMode == "+BigBannerMode);
			switch (BigBannerMode)
			{
			case "nend":
				nendbigbanner.Show();
				break;
				
			case "imobile":
				imobileadbigbanner.Show();
				break;
				
			case "webview":
				adwebviewbigbanner.VisibilityOn();
				break;
			}
		}
	}

	//adicon onに。called by PosKeeper
	public void AdShowIcon()
	{
		//もし広告フラグオンだったら・・・
		if(AdFlg == true && IconControll == true)
		{
			switch (IconadMode)
			{
			case "nend":
				nendadicon.Show();
				break;
			case "imobile":
				// In the imobile and webview modes the first default icon is shown along with the
				// other network's icon, and AdHideIcon hides both together.
				nendadicon.Show();
				adimobileicon.Show();
				break;
			case "webview":
				nendadicon.Show();
				adwebviewicon.VisibilityOn();
				break;
			}
		}
	}
	//adicon onに。called by PosKeeper
	public void AdShowIcon2()
	{
		//もし広告フラグオンだったら・・・
		if(AdFlg == true && IconControll == true)
		{
			switch (IconadMode)
			{
			case "nend":
				nendadicon2.Show();
				break;
			case "imobile":
				nendadicon2.Show();
				adimobileicon.Show();
				break;
			case "webview":
				nendadicon2.Show();
				adwebviewicon.VisibilityOn();
				break;
			}
		}
	}

	//adbanner offに。called by PosKeeper
	public void AdHideBanner()
	{
		//もし広告フラグオンだったら・・・
		if(AdFlg == true && BannerControll == true)
		{
			Debug.Log ("BannerMode1 == "+BannerMode1);
			switch (BannerMode1)
			{
			case "nend":
				nendadbanner.Hide();
				break;
				
			case "imobile":
				imobileadbanner.SetVisibility(false);
				break;
				
			case "webview":
				adwebviewbanner.VisibilityOff();
				break;
			}
		}
	}
	//adbanner offに。called by PosKeeper
	public void AdHideBanner2()
	{
		//もし広告フラグオンだったら・・・
		if(AdFlg == true && BannerControll == true)
		{
			Debug.Log ("BannerMode2 == "+BannerMode2);
			switch (BannerMode2)
			{
			case "nend":
				nendadbanner2.Hide();
				break;
				
			case "imobile":
				imobileadbanner.SetVisibility(false);
				break;
				
			case "webview":
				adwebviewbanner2.VisibilityOff();
				break;
			}
		}
	}
	
	//adbigbanner offに。called by PosKeeper
	public void AdHideBigBanner()
	{
		//もし広告フラグオンだったら・・・
		if(AdFlg == true && BigBannerControll == true)
		{
			Debug.Log ("BigBannerMode == "+BigBannerMode);
			switch (BigBannerMode)
			{
			case "nend":
				nendbigbanner.Hide();
				break;
			case "imobile":
				imobileadbigbanner.SetVisibility(false);
				break;
			case "webview":
				adwebviewbigbanner.VisibilityOff();
				break;
			}
		}
	}

	//adicon offに。called by PosKeeper
	public void AdHideIcon()
	{
		//もし広告フラグオンだったら・・・
		if(AdFlg == true && IconControll == true)
		{
			Debug.Log ("IconadMode == "+IconadMode);
			switch (IconadMode)
			{
			case "nend":
				nendadicon.Hide();
				break;
				
			case "imobile":
				nendadicon.Hide();
				adimobileicon.Hide();
				break;
			case "webview":
				nendadicon.Hide();
				adwebviewicon.VisibilityOff();
				break;
			}
		}
	}
	//adicon2 offに。called by PosKeeper
	public void AdHideIcon2()
	{
		//もし広告フラグオンだったら・・・
		if(AdFlg == true && IconControll == true)
		{
			Debug.Log ("IconadMode == "+IconadMode);
			switch (IconadMode)
			{
			case "nend":
				nendadicon2.Hide();
				break;
				
			case "imobile":
				nendadicon2.Hide();
				adimobileicon.Hide();
				break;
			case "webview":
				nendadicon2.Hide();
				adwebviewicon.VisibilityOff();
				break;
			}
		}
	}
	
	
	//画面移動前に広告一時停止　called by UiChangeButton
	public void SceanMove()
	{
		//もし広告フラグオンだったら・・・
		if(AdFlg == true)
		{		
			if(IconadMode == "imobile" && IconControll == true)
			{
				Debug.Log("AdManager__imobile_TargetIconBaseTag=="+TargetIconBase.tag);
				
				Debug.Log("AdManager__imobile_Icon_Hide&Destroy");
				adimobileicon.Hide();
			}
			if(BannerMode1 == "imobile" && BannerControll == true)
			{
				Debug.Log("AdManager__imobile_Banner_Hide&Destroy");
				imobileadbanner.SetVisibility(false);
			}
			if(BannerMode2 == "imobile" && BannerControll == true)
			{
				Debug.Log("AdManager__imobile_Banner_Hide&Destroy");
				imobileadbanner.SetVisibility(false);
			}
		}
		if(BigBannerMode == "imobile" && BigBannerOnFlg == true && BigBannerControll == true)
		{
			Debug.Log("AdManager__imobile_BigBanner_Hide&Destroy");
			imobileadbigbanner.SetVisibility(false);
		}
	}
	
	/// <summary>
	/// Finds the escape wall, and the question wall only in the Title, HappyEnd and TrueEnd scenes.
	/// The EscapeWall and QuestionWall modes in MoreApp and OnApplicationPause use these fields, so
	/// those modes need the objects active in the current scene at Start.
	/// </summary>
	void Start()
	{
		//プラグイン取得
		plugin = new AndroidJavaClass("com.app.supp.ixdara.AdcropsCustomizeDemoActivity");
		
		
		
		if(GameObject.Find("Escape_wall"))
		{
			//ゲームオーバー時の画像キーを取る
			EscapeWall = GameObject.Find ("Escape_wall");
			AEW = GameObject.Find ("Escape_wall").GetComponent<AdEscapeWall>();
		}
		
		if(Application.loadedLevelName == "Title" ||Application.loadedLevelName == "HappyEnd" || Application.loadedLevelName == "TrueEnd")
		{
			//ゲームオーバー時の質問フォームボタンを取る
			QuestionWall = GameObject.Find ("QuestionWall");
		}
		
		
		
		
	}
	
	//*************************
	//メインメニュー画面
	//タッチ判定
			void Update()
			{
				if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					Ray ray  = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
					RaycastHit hit = new RaycastHit();
					if(Physics.Raycast(ray, out hit))
					{
						switch(hit.transform.name)
						{
							case "MoreApp":
								Debug.Log("MoreApp == ON");
								MoreApp();
								break;
						}//switch
					}//if physics.raycast
				}//if touchcount
			}
	
	/// <summary>
	/// Chooses the wall from the "WallMode" PlayerPrefs string, which defaults to "appp" when the
	/// key is missing. The Java branches build classes by name and pass the current activity from
	/// UnityPlayer, so they run only in an Android player.
	/// </summary>
	private void MoreApp()
	{

		switch (PlayerPrefs.GetString("WallMode","appp"))
		{
		case "imobile":
			Debug.Log("AdManager__Imobile==wall==StandBy");
			adsimobile = GameObject.Find("ImobileWall").GetComponent<AdsImobile>();
			adsimobile.Disp();
			Debug.Log("AdManager__Imobile==wall==ON");
			break;
			
		case "adcrops":
			AndroidJavaClass adcrops= new AndroidJavaClass("com.app.supp.ixdara.AdcropsCustomizeDemoActivity");
			adcrops.CallStatic("adcrops");
			break;
			
		case "EscapeWall":
			EscapeWall.SetActive(true);
			AEW.escape_wall_on();
			break;
			
		case "QuestionWall":
			QuestionWall.SetActive(true);
			break;
			
		case "appp":
			AndroidJavaClass appp= new AndroidJavaClass("com.amoad.amoadsdk.unity.WallPlugin");
			AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = player.GetStatic<AndroidJavaObject>("currentActivity");
			appp.CallStatic("showWall",jo);
		break;
		}
	}
	
	/// <summary>
	/// Pause is false when the app resumes, so the chosen ad starts then while "adEnable" is
	/// "adon"; this reads PlayerPrefs directly, not AdFlg. "OnPauseAd" defaults to "good", and that
	/// mode is skipped in the Title scene.
	/// </summary>
	void OnApplicationPause(bool Pause)
	{
		
		if(PlayerPrefs.GetString("adEnable") == "adon" && Pause == false)
		{
			switch (PlayerPrefs.GetString("OnPauseAd","good"))
			{
			case "gamefeat":
				AndroidJavaClass gamefeat= new AndroidJavaClass("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
				AndroidJavaClass player2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo2 = player2.GetStatic<AndroidJavaObject>("currentActivity");
				gamefeat.CallStatic("show", jo2);
				break;
			
			case "imobile":
				ImobileInterstitial imobilewall = GameObject.Find("ImobileInterstitial").GetComponent<ImobileInterstitial>();
				imobilewall.Disp();
				Debug.Log("AdManager__Imobile==wall==ON");
				break;
			
			case "adcrops":
				AndroidJavaClass adcrops= new AndroidJavaClass("com.app.supp.ixdara.AdcropsCustomizeDemoActivity");
				adcrops.CallStatic("adcrops");
				break;
			
			case "EscapeWall":
				EscapeWall.SetActive(true);
				AEW.escape_wall_on();
				break;
			
			case "QuestionWall":
				QuestionWall.SetActive(true);
				break;
			
			case "appp":
				AndroidJavaClass appp= new AndroidJavaClass("com.amoad.amoadsdk.unity.WallPlugin");
				AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = player.GetStatic<AndroidJavaObject>("currentActivity");
				appp.CallStatic("showWall", jo);
				break;
			
			case "good":
				if(Application.loadedLevelName != "Title")
				{
					AndroidJavaClass goodad = new AndroidJavaClass("jp.actkey.goodad.goodadunity");
					AndroidJavaClass player1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject jo1 = player1.GetStatic<AndroidJavaObject>("currentActivity");
					goodad.CallStatic("goodadon",jo1);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Gets Android DisplayMetrics through the current activity's window manager and default
	/// display, then stores the density, two scale factors and a device class in PlayerPrefs.
	/// </summary>
	private void GetDispInfo()
	{
		var metric = new AndroidJavaObject("android.util.DisplayMetrics");
		
		var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
		var activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		if(activity == null)
		{
			Debug.Log("aso_Activity object no found!");
		}
		
		var windowManager = activity.Call<AndroidJavaObject>("getWindowManager");
		
		if(windowManager == null)
		{
			Debug.Log("aso_Window Manager object not found!");
		}
		
		var display = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
		
		if(display == null)
		{
			Debug.Log ("aso_Display object not found!");
		}
		
		if(activity != null && windowManager != null && display != null)
		{
			display.Call("getMetrics", metric);
			int dpi = metric.Get<int>("densityDpi");
			
			float ratio;
			float webratio;
			
			// ratio is 160 divided by the density and webratio is its inverse: at 240 dpi, ratio
			// is 0.666 and webratio 1.5. Any density other than the five listed falls back to 1.0
			// for both.
			switch (dpi)
			{
				case 120:
					ratio = 1.333f;
					webratio = 0.75f;
					break;
					
				case 160:
					ratio = 1.0f;
					webratio = 1.0f;
					break;
					
				case 240:
					ratio = 0.666f;
					webratio = 1.5f;
					break;
					
				case 320:
					ratio = 0.5f;
					webratio = 2.0f;
					break;
					
				case 480:
					ratio = 0.333f;
					webratio = 3.0f;
					break;
					
				default:
					ratio = 1.0f;
					webratio = 1.0f;
					break;
			}
			// Written before the size check, so the "Dpi" key that gates Awake is stored as soon
			// as the metrics are read.
			PlayerPrefs.SetInt("Dpi",dpi);
			PlayerPrefs.SetFloat("DpiRatio",ratio);
			PlayerPrefs.SetFloat("WebDpiRatio",webratio);
			///タブレット判定
			///インチ計算
			int widthPixels = metric.Get<int> ("widthPixels");
			int heightPixels = metric.Get<int> ("heightPixels");
			float xdpi = metric.Get<float> ("xdpi");
			float ydpi = metric.Get<float> ("ydpi");

			// Each side in inches is pixel count over physical dots per inch. For example, 1080 by
			// 1920 pixels at 480 dpi both ways gives 2.25 and 4 inches and a diagonal of about
			// 4.59, stored as Mobile; a diagonal above 6.5 is stored as Tablet.
			float widthInch = widthPixels / xdpi;
			float heightInch = heightPixels / ydpi;
		
			double displayInch = Mathf.Sqrt((widthInch * widthInch) + (heightInch * heightInch));
		
			if(displayInch > 6.5f)
			{
				PlayerPrefs.SetString("Device","Tablet");
			}else
			{
				PlayerPrefs.SetString("Device","Mobile");
			}
		}
	}
	
	
	/// <summary>
	/// Draws nine centered labels, 300 wide and 60 apart, from y 50 down to y 530; x uses integer
	/// half the screen width, so a 1080-wide screen gives x 390. Of the two banner modes, only
	/// BannerMode1 is shown.
	/// </summary>
	void OnGUI()
	{
		if (DebugMode)
		{
			GUIStyle guiStyle = new GUIStyle();
			guiStyle.fontSize = 25;
			guiStyle.alignment = TextAnchor.MiddleCenter;
			guiStyle.normal.textColor = Color.white;
			guiStyle.wordWrap = true;
			
			
			
			float py = 60f;
			float w = 300f;
			float h = 40f;
			float y = 50f;
			float x = (Screen.width /2) - (w/2);
			GUI.Label(new Rect (x, y, w, h), "adEnable == " + PlayerPrefs.GetString ("adEnable"), guiStyle);
			y += py;
			GUI.Label(new Rect (x, y, w, h), "bannermode == " + PlayerPrefs.GetString ("BannerMode1"), guiStyle);
		
			y += py;
			GUI.Label(new Rect (x, y, w, h), "bigbannermode == " + PlayerPrefs.GetString ("BigBannerMode"), guiStyle);
		
			y += py;
			GUI.Label(new Rect (x, y, w, h), "iconadmode == " + PlayerPrefs.GetString ("IconadMode"), guiStyle);
			
			y += py;
			GUI.Label(new Rect (x, y, w, h), "wallmode == " + PlayerPrefs.GetString ("WallMode"), guiStyle);
			
			y += py;
			GUI.Label(new Rect (x, y, w, h), "Dpi == " + PlayerPrefs.GetInt ("Dpi"), guiStyle);
			
			y += py;
			GUI.Label(new Rect (x, y, w, h), "DpiRatio == " + PlayerPrefs.GetFloat ("DpiRatio"), guiStyle);
			
			y += py;
			GUI.Label(new Rect (x, y, w, h), "WebDpiRatio == " + PlayerPrefs.GetFloat ("WebDpiRatio"), guiStyle);
			
			y += py;
			GUI.Label(new Rect (x, y, w, h), "Device == " + PlayerPrefs.GetString ("Device"), guiStyle);
		}
	}
}
