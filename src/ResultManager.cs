/*
 * Runs a result screen. Start schedules a score report and launches one endless blink loop per
 * Efect sprite, each paced by its own FadeTime entry. Even indices start by fading out and odd
 * ones by fading in. Taps first change the text, then swap the UI root for the review popup and
 * BtnObj. The report posts PlayerPrefs values as a form.
 */
using UnityEngine;
using System.Collections;

public class ResultManager : MonoBehaviour {

	public bool alreadyDisplayed = false;
	
	private InstallCheckPlugin ic;
	
	private string url;
	
	public tk2dSprite[] Efect = new tk2dSprite[20];
	public tk2dSprite GFBgSprite;
	
	
	/// <summary>
	/// Must have at least as many entries as Efect, 20 each here, since Start starts a loop for
	/// every Efect index.
	/// </summary>
	float[] FadeTime = {0.77f,1.0f,0.8f,0.6f,0.77f,0.8f,0.6f,0.7f,0.7f,1.0f,1.2f,1.1f,1.1f,1.2f,0.9f,0.9f,0.95f,0.95f,0.85f,0.85f};

	bool GFflg;
	
	public GameObject AdWebViewBottom;
	public GameObject AdWebViewHeadBaner;
	
	public GameObject ReviewPopUpObj;
	public GameObject EscapeWall;

	public GameObject BtnObj;

	public GameObject UIRootObj;

	public UILabel Serifu;

	int TapCnt;

	void Start () {
		
		StartCoroutine(boot());
		
		for(int i = 0; i < Efect.Length; i++){
			
			if(i%2 == 0){
				StartCoroutine(GoAlpha0255(i));
			}else{
				StartCoroutine(GoAlpha2550(i));
			}
			
		}

		AudioController.PlayMusic("シンデレラBGM（短）");
	}
	
	public void BtnTapAction(){
		
		TapCnt++;
		
		if(TapCnt == 1){
			Serifu.text = "王子様は喜び、２人はめでたく\n結ばれました。";
		}
		
		if(TapCnt == 2){
			
			UIRootObj.SetActive(false);
			ReviewPopUpObj.SetActive(true);
			BtnObj.SetActive(true);
			
			//ここでレビューポップアップとタイトルに戻るボタンを出現させる

		}
		
	}
	
	/// <summary>
	/// Waits FadeTime[i], starts a fade out, waits 1.5 times that, starts a fade in, waits again
	/// and restarts itself. For 0.77 a cycle repeats about every 2.7 seconds. A fade lasts about
	/// twice its time, so the fade in starts while the fade out is still running.
	/// </summary>
	IEnumerator GoAlpha0255(int i){
		
		yield return new WaitForSeconds(FadeTime[i]);
		
		StartCoroutine(GoAlpha0(Efect[i] , FadeTime[i] , delegate{
			
		}));
		
		yield return new WaitForSeconds(FadeTime[i]*1.5f);
		
		StartCoroutine(GoAlpha255(Efect[i] , FadeTime[i] , delegate{
			
		}));
		
		yield return new WaitForSeconds(FadeTime[i]);
		
		StartCoroutine(GoAlpha0255(i));
	}
	
	IEnumerator GoAlpha2550(int i){
		
		yield return new WaitForSeconds(FadeTime[i]);
		
		StartCoroutine(GoAlpha255(Efect[i] , FadeTime[i] , delegate{
			
		}));
		
		yield return new WaitForSeconds(FadeTime[i]*1.5f);
		
		StartCoroutine(GoAlpha0(Efect[i] , FadeTime[i] , delegate{
			
		}));
		
		yield return new WaitForSeconds(FadeTime[i]);
		
		StartCoroutine(GoAlpha2550(i));
	}
	
	
		
	/// <summary>
	/// Waits 0.3 seconds before starting logToServer.
	/// </summary>
	public IEnumerator boot(){
	
		yield return new WaitForSeconds(0.3f);
		
		StartCoroutine(logToServer());

		yield return 0;
	}
	
	
	

	
	//解除情報送信
	IEnumerator logToServer(){
		
		WWWForm form = new WWWForm(); 
		
		
    	form.AddField("myHash" , PlayerPrefs.GetInt("myHash"));
    	form.AddField("MyScore" , PlayerPrefs.GetInt("MyScore"));
    	form.AddField("os" , PlayerPrefs.GetInt("os"));
    	form.AddField("clearstage" , 21);
		
		WWW www = new WWW("http://game-server.example/clear_update.php" , form);
     	yield return www;
	}

	/// <summary>
	/// Alpha starts at sec, so for FadeTime 0.77 it falls from 0.77 to about 0 over roughly 1.5
	/// seconds.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite , float sec , System.Action cb){
		
		float aTime = 0;
		while (aTime < sec)
		{
			aTime += Time.deltaTime / 2;
			sprite.color = new Color(sprite.color.r , sprite.color.g , sprite.color.b , sec - aTime);
			
			yield return 0;
		} 
		if(cb != null)cb();
		
		yield return 0;
	} 
	
	public IEnumerator GoAlpha255(tk2dSprite sprite , float sec , System.Action cb){
		
		float aTime = 0;
		while (aTime < sec)
		{
			aTime += Time.deltaTime / 2;
			sprite.color = new Color(sprite.color.r , sprite.color.g , sprite.color.b , aTime / sec);
			
			yield return 0;
		} 
		if(cb != null)cb();
		
		yield return 0;
	} 

}
