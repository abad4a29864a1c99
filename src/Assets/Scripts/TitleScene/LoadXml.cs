/*
 * Downloads a settings XML and copies each of its values into PlayerPrefs, where other code reads
 * them by key. LoadingXml first logs whether the last fetch time stored in PlayerPrefs is older
 * than updateRag minutes. It then records the current time and loads the document. Each element
 * under "settings" is then read in turn. Integer fields are stored with SetInt only when they
 * parse, and string fields are stored as they are.
 */
using UnityEngine;
using System.Xml;
using System;

public class LoadXml : MonoBehaviour
{
	private string XMLFilePath;
	private string VERSION;

	/* 読み込み用変数 */

	private int actadRate;
	private int escapeiconmode;
	private int reviewdisp;
	private int ewallmode;
	private int ewallrate;
	private string adEnable;
	private string bannermode;
	private string bigbannermode;
	private string iconadmode;
	private string wallmode;

	private string onpausead;
	private int colliderpos;
	private int toolpos;
	private int cursorpos;

	/// <summary>
	/// Minutes added to the current time before comparing it with the stored fetch time. At -1 the
	/// check looks back one minute.
	/// </summary>
	private int updateRag = -1; //更新を見る間隔(分)(-1で最新取得)
	

	private XmlDocument doc;
	private XmlNodeList nodeListtext;

	private bool initCheckFlg;

	void LoadingXml ()
	{
		// XMLファイルのURLを指定
		XMLFilePath = "http://settings.example/horroryuki/init_and.php?version=102";
		Debug.Log ("XMLFilePath" + XMLFilePath);
		

		Debug.Log ("XMLFilePath" + XMLFilePath);
		Debug.Log ("LoadXml:before_15min=" + DateTime.Now.AddMinutes (updateRag).ToString ());
		// "01/01/2000 00:00:00" is the default when no fetch time has been saved yet, so a first
		// run always compares as older.
		Debug.Log ("LoadXml:prefsdate=" + DateTime.Parse (PlayerPrefs.GetString ("getSettingXmlTime", "01/01/2000 00:00:00")));			
		Debug.Log ("compeaaaaaaaaaa=" + DateTime.Compare (DateTime.Now.AddMinutes (updateRag), DateTime.Parse (PlayerPrefs.GetString ("getSettingXmlTime", "01/01/2000 00:00:00"))));
		

		// Example: stored time 10:00:00, now 10:00:30. Now minus 1 minute is 9:59:30, which is
		// earlier, so Compare returns less than 0 and "dont update" is logged. The comparison only
		// chooses this log message; the load below runs in both cases.
		if (DateTime.Compare (DateTime.Now.AddMinutes (updateRag), DateTime.Parse (PlayerPrefs.GetString ("getSettingXmlTime", "01/01/2000 00:00:00"))) < 0) {
			Debug.Log (" LoadXml:dont update");
		} else {
			Debug.Log ("LoadXml:start update");
		}
		// The current time is saved before the download, so the next run compares against this
		// attempt even if the load then throws.
		PlayerPrefs.SetString ("getSettingXmlTime", DateTime.Now.ToString ());

		// XMLファイルを読む
		doc = new XmlDocument ();
		// With no resolver, the document does not fetch external DTDs or entities it references.
		doc.XmlResolver = null;
		// Load fetches and parses the URL synchronously on the calling thread. A network or parse
		// failure throws, and none of the settings below are stored.
		doc.Load (XMLFilePath);
		

		// Each block reads the first matching node only. If an element is missing, indexing [0]
		// gives no node, the InnerText access throws, and all later settings are skipped.
		nodeListtext = doc.SelectNodes ("settings/actadrate");
		Debug.Log ("actadRate=" + nodeListtext [0].InnerText);
		// If the text is not an integer, TryParse fails and the previously stored PlayerPrefs
		// value is kept.
		if (int.TryParse (nodeListtext [0].InnerText, out actadRate)) {
			PlayerPrefs.SetInt ("actadRate", actadRate);	
		}
		
		nodeListtext = doc.SelectNodes ("settings/actadpackage");
		Debug.Log ("actadPackage=" + nodeListtext [0].InnerText);
		// The package value is stored with no emptiness or null check, unlike the string fields
		// below.
		PlayerPrefs.SetString ("actadPackage", nodeListtext [0].InnerText);
		
		nodeListtext = doc.SelectNodes ("settings/escapeiconmode");
		Debug.Log ("escapeiconmode=" + nodeListtext [0].InnerText);
		if (int.TryParse (nodeListtext [0].InnerText, out escapeiconmode)) {
			PlayerPrefs.SetInt ("escapeiconmode", escapeiconmode);	
		}
		
		
		nodeListtext = doc.SelectNodes ("settings/reviewdisp");
		Debug.Log ("reviewdisp=" + nodeListtext [0].InnerText);
		if (int.TryParse (nodeListtext [0].InnerText, out reviewdisp)) {
			PlayerPrefs.SetInt ("reviewdisp", reviewdisp);	
		}
		
		
		//レビューURL
		nodeListtext = doc.SelectNodes ("settings/reviewurl");
		Debug.Log ("reviewurl=" + nodeListtext [0].InnerText);
		if (nodeListtext [0].InnerText != null) {
			PlayerPrefs.SetString ("reviewurl", nodeListtext [0].InnerText);
		}
		//lineurl
		nodeListtext = doc.SelectNodes ("settings/lineurl");
		Debug.Log ("lineurl=" + nodeListtext [0].InnerText);
		if (nodeListtext [0].InnerText != null) {
			PlayerPrefs.SetString ("lineurl", nodeListtext [0].InnerText);
		}
		
		
		
		//広告の表示非表示
		nodeListtext = doc.SelectNodes ("settings/adenable");
		Debug.Log ("adEnable=" + nodeListtext [0].InnerText);
		if (nodeListtext [0].InnerText != null) {
			PlayerPrefs.SetString ("adEnable", nodeListtext [0].InnerText);
		}
		
		//バナー
		nodeListtext = doc.SelectNodes ("settings/bannermode1");
		Debug.Log ("bannermode1=" + nodeListtext [0].InnerText);
		if (nodeListtext [0].InnerText != null) {
			// The PlayerPrefs keys for string settings are capitalised differently from their XML
			// element names ("bannermode1" becomes "BannerMode1"), so readers must use the key
			// shown here.
			PlayerPrefs.SetString ("BannerMode1", nodeListtext [0].InnerText);
		}
		//バナー
		nodeListtext = doc.SelectNodes ("settings/bannermode2");
		Debug.Log ("bannermode2=" + nodeListtext [0].InnerText);
		if (nodeListtext [0].InnerText != null) {
			PlayerPrefs.SetString ("BannerMode2", nodeListtext [0].InnerText);
		}
		//BigBannerMode
		nodeListtext = doc.SelectNodes ("settings/bigbannermode");
		Debug.Log ("bigbannermode=" + nodeListtext [0].InnerText);
		if (nodeListtext [0].InnerText != null) {
			PlayerPrefs.SetString ("BigBannerMode", nodeListtext [0].InnerText);
		}
		
		
		//iconadmode
		nodeListtext = doc.SelectNodes ("settings/iconadmode");
		Debug.Log ("iconadmode=" + nodeListtext [0].InnerText);
		if (nodeListtext [0].InnerText != null) {
			PlayerPrefs.SetString ("IconadMode", nodeListtext [0].InnerText);
		}
		//wallbaner
		nodeListtext = doc.SelectNodes ("settings/wallmode");
		Debug.Log ("wallmode=" + nodeListtext [0].InnerText);
		if (nodeListtext [0].InnerText != null) {
			PlayerPrefs.SetString ("WallMode", nodeListtext [0].InnerText);
		}
		
		
		//ポーズ画面の広告表示
		nodeListtext = doc.SelectNodes ("settings/onpausead");
		Debug.Log ("onpausead=" + nodeListtext [0].InnerText);
		if (nodeListtext [0].InnerText != null) {
			PlayerPrefs.SetString ("OnPauseAd", nodeListtext [0].InnerText);
		}
		
		
		//壁際場外判定〜
		nodeListtext = doc.SelectNodes ("settings/colliderpos");
		Debug.Log ("colliderpos=" + nodeListtext [0].InnerText);
		if (int.TryParse (nodeListtext [0].InnerText, out colliderpos)) {
			PlayerPrefs.SetInt ("colliderpos", colliderpos);	
		}
		
		
		//Exwall〜
		nodeListtext = doc.SelectNodes ("settings/ewallmode");
		Debug.Log ("ewallmode=" + nodeListtext [0].InnerText);
		if (int.TryParse (nodeListtext [0].InnerText, out ewallmode)) {
			PlayerPrefs.SetInt ("ewallmode", ewallmode);	
		}
		//ewallrate
		nodeListtext = doc.SelectNodes ("settings/ewallrate");
		Debug.Log ("ewallrate=" + nodeListtext [0].InnerText);
		if (int.TryParse (nodeListtext [0].InnerText, out ewallrate)) {
			PlayerPrefs.SetInt ("ewallrate", ewallrate);	
		}
		
		
		//toolpos〜
		nodeListtext = doc.SelectNodes ("settings/toolpos");
		Debug.Log ("toolpos=" + nodeListtext [0].InnerText);
		if (int.TryParse (nodeListtext [0].InnerText, out toolpos)) {
			PlayerPrefs.SetInt ("toolpos", toolpos);	
		}
		//cursorpos〜
		nodeListtext = doc.SelectNodes ("settings/cursorpos");
		Debug.Log ("cursorpos=" + nodeListtext [0].InnerText);
		if (int.TryParse (nodeListtext [0].InnerText, out cursorpos)) {
			PlayerPrefs.SetInt ("cursorpos", cursorpos);	
		}
		//attackmode~
		nodeListtext = doc.SelectNodes ("settings/attackmode");
		Debug.Log ("attackmode=" + nodeListtext [0].InnerText);
		if (nodeListtext [0].InnerText != null) {
			// AttackMode is stored as a string like the ad modes, not parsed as an integer.
			PlayerPrefs.SetString ("AttackMode", nodeListtext [0].InnerText);
		}
	}
}
