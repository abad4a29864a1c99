/*
 * Runs the title screen: it fills in missing player preferences, reports the score to the server,
 * may show an install ad after a delay, and plays the title music. It then reveals collected
 * characters from preference flags and locks the collection button until a stage key exists.
 * TestMode skips the XML load, the server calls, the ad check and the alert. Two fade coroutines
 * run a callback when the fade ends.
 */
using UnityEngine;
using System.Collections;

public class TitleManager : MonoBehaviour
{
	public GameObject LoadXml;
	public bool alreadyDisplayed;
	private InstallCheckPlugin ic;
	private string url;
	public GameObject AdView;
	public GameObject AdWindowBg;
	public bool TestMode;
	public GameObject Collection;
	public tk2dSprite[] QuestionSprite;
	public GameObject[] StNum;
	public tk2dSprite[] KobitoSprite;
	public tk2dSprite CollectionBtnSprite;

	void  Awake (){
		if(TestMode == false){
			LoadXml.SendMessage("LoadingXml");
		}
	}

	void  Start (){
		if(TestMode == false){
			StartCoroutine(boot());
			if(PlayerPrefs.HasKey("MyScore") == false){ PlayerPrefs.SetInt("MyScore",0); }
			if(PlayerPrefs.HasKey("myHash") == false){
				// Int Random.Range excludes its upper bound, so the id falls in 111111111 to
				// 999999998.
				PlayerPrefs.SetInt("myHash",Random.Range(111111111,999999999));
			}
			if(PlayerPrefs.HasKey("os") == false){ PlayerPrefs.SetInt("os",1); }
			// Always true here because the key was just set, so the score log runs on every
			// non-test start.
			if(PlayerPrefs.HasKey("myHash") == true){
				StartCoroutine(logToServer());
			}
			switch(Application.loadedLevelName){
			// Values 0-9 out of 0-99 give a 10% chance on each load of the Title scene.
			case "Title" : if(Random.Range(0,100) < 10){ NativeAlertObject.ShowAlert("aid=YOUR_APP_ID"); } break;
			}
		}

		AudioController.PlayMusic("タイトルBGM");

		// QuestionSprite, StNum and KobitoSprite need at least six entries; KobitoSprite needs a
		// seventh for the review flag.
		for(int i=0;i<6;i++){
			if(PlayerPrefs.GetString("Kobito" + (i+1)) == "OK"){
				QuestionSprite[i].renderer.enabled = false;
				StNum[i].SetActive(true);
				KobitoSprite[i].color = new Color(1,1,1,1);
			}
		}

		if(PlayerPrefs.GetInt("ReviewFin") == 1){ KobitoSprite[6].color = new Color(1,1,1,1); }

		//通常ステージ1-12クリア後
		if(PlayerPrefs.HasKey("StageNo12") == false){ MyException.Disable(CollectionBtnSprite); }
	}

	public IEnumerator boot(){
		yield return new WaitForSeconds(.3f);
		//ramdom判定
		if(Random.Range(0,10) < PlayerPrefs.GetInt("actadRate")){
			// Must run before alreadyInstalled, which uses the plugin component created here.
			InstallCheck();
			if(alreadyInstalled() == false){
				yield return new WaitForSeconds(2);
				AdWindowBg.transform.position = new Vector3(12.0f,0,-300);
				AdView.SendMessage("AdViewDisp");
			}
		}
	}

	/// <summary>
	/// Runs on both pause and resume and reapplies the review reward colour.
	/// </summary>
	void  OnApplicationPause ( bool  pause  ){
		if(PlayerPrefs.GetInt("ReviewFin") == 1){ KobitoSprite[6].color = new Color(1,1,1,1); }
	}

	void  InstallCheck (){
		url = "http://game-server.example/app/actad.php?os=" + PlayerPrefs.GetInt("os") + "&version=" + PlayerPrefs.GetString("version");
		// Each call adds another plugin component to this object.
		ic = (InstallCheckPlugin)this.gameObject.AddComponent("InstallCheckPlugin");
	}

	public bool alreadyInstalled(){
		Debug.Log("ActAd: =========================================" + PlayerPrefs.GetString("actadPackage","-"));
		if(ic.isInstalled(PlayerPrefs.GetString("actadPackage")) == true){
			Debug.Log("ActAd: already installed : package=" + PlayerPrefs.GetString("actadPackage"));
			return true;
		}else{
			return false;
		}
	}

	IEnumerator logToServer(){
		WWWForm form = new WWWForm();
		form.AddField("myHash", PlayerPrefs.GetInt("myHash"));
		form.AddField("MyScore", PlayerPrefs.GetInt("MyScore"));
		form.AddField("os", PlayerPrefs.GetInt("os"));
		var url = "http://game-server.example/app/clear_update.php";
		WWW www = new WWW(url, form);                                     
		yield return www;
	}

	// ルートチェック
	IEnumerator rootcheck(){
		// The URL opens only when either key is missing; ic is stored first, so later runs take
		// the log-only branch once myHash also exists.
		if(PlayerPrefs.HasKey("ic") == true && PlayerPrefs.HasKey("myHash") == true){
			Debug.Log("aso__icOK");
		}else{
			Debug.Log("aso__already");
			PlayerPrefs.SetString("ic","ok");
			Debug.Log("aso__" + "http://game-server.example/app/routecheck_i.php?myHash=" + PlayerPrefs.GetInt("myHash"));
			Application.OpenURL("http://game-server.example/app/routecheck_i.php?myHash=" + PlayerPrefs.GetInt("myHash"));
		}
		yield break;
	}


	void  CollectionOn (){ Collection.SetActive(true); }
	void  CollectionOff (){ Collection.SetActive(false); }

	/// <summary>
	/// Time advances at half speed, so the fade takes 2*sec real seconds. Alpha is sec minus
	/// elapsed, so it runs from 1 to 0 only when sec is 1; for example, with sec 1, one real second
	/// gives aTime 0.5 and alpha 0.5.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb){
		var aTime = 0.0f;
		while(aTime < sec ){
			aTime += Time.deltaTime / 2.0f;
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,sec-aTime);
			yield return 0;
		}
		if(cb != null){ cb();}
		yield return 0;
	}


	/// <summary>
	/// Alpha is elapsed divided by sec, so it rises from 0 to 1 over 2*sec real seconds because of
	/// the halved step.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb){
		var aTime = 0.0f;
		while(aTime < sec ){
			aTime += Time.deltaTime / 2.0f;
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime / sec);
			yield return 0;
		}
		if(cb != null){ cb();}
		yield return 0;
	}

}
