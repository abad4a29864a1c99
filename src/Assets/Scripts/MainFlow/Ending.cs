/*
 * Plays the ending music and steps the player through a fixed ending sequence, one tap per stage.
 * Start fades the first caption in and out, then shows the tap target. Update raycasts each new
 * touch and, on a hit on that target, calls BtnTapAction. BtnTapAction uses a tap counter to pick
 * the next stage and hides the tap target while that stage's fade coroutines run. The last
 * coroutine's callback in each stage shows it again.
 */
using UnityEngine;
using System.Collections;
using System;

public class Ending : MonoBehaviour
{
	public GameObject[] BgObj;
	public tk2dSprite[] FontSprite;
	public GameObject SerifuObj;
	public GameObject BtnTapObj;
	/// <summary>
	/// Counts accepted taps; values 1 to 5 each select one stage in BtnTapAction, and later values
	/// match no stage.
	/// </summary>
	private int BtnTapCnt;
	public GameObject BtnObj;
	public UILabel Name;
	public UILabel Serifu;
	public tk2dSprite BgSprite;
	public tk2dSprite EndFontSprite;
	public tk2dSprite CongratulationSprite;
	public tk2dSprite[] BgTownSprite;
	public tk2dSprite BgBlackSprite;
	
	// Use this for initialization
	void Start ()
	{
		AudioController.PlayMusic ("エンディング");
		
		// Chained callbacks make the fade-out start only after the fade-in ends, and the tap
		// target appears only after both.
		StartCoroutine (GoAlpha255 (FontSprite [0], 1.0f, () => {
			StartCoroutine (GoAlpha0 (FontSprite [0], 3.0f, () => {
				BtnTapObj.SetActive (true);
			
			}));
		
		}));
	
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.touchCount != 0) {
			// Only the first touch's Began phase counts, so a held finger gives one tap; the ray
			// needs a collider on the object named "BtnTap".
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {//Rayを発射しどっかの当たり判定にビームが衝突したら〜
					if (hit.transform.name == "BtnTap") {//レイが入ったオブジェクトの名前がBtnTap・・・

						AudioController.Play ("決定ボタン");
						BtnTapAction ();
					}

		
				}
			}
		}
	
	}

	private void BtnTapAction ()
	{
		BtnTapCnt++;	
		if (BtnTapCnt == 1) {
			FontSprite [0].renderer.enabled = false;
			SerifuObj.SetActive (true);
		
		
		}
		if (BtnTapCnt == 2) {
			// Hiding the target until the fade callback shows it again stops taps during the
			// animation from skipping a stage.
			BtnTapObj.SetActive (false);
			SerifuObj.SetActive (false);
			StartCoroutine (GoAlpha255 (FontSprite [1], 1.0f, () => {
				StartCoroutine (GoAlpha0 (FontSprite [1], 1.0f, () => {
					BtnTapObj.SetActive (true);		
				}));
			}));
		
		
		}
		if (BtnTapCnt == 3) {
			BtnTapObj.SetActive (false);
			StartCoroutine (GoAlpha0 (BgSprite, 1.0f, () => {
				BtnTapObj.SetActive (true);	
				
				
				
			}));
			StartCoroutine (GoAlpha0 (FontSprite [2], 3.0f, () => {
				
				
			}));
		
		
		
		}
		if (BtnTapCnt == 4) {
			SerifuObj.SetActive (true);
			BtnTapObj.SetActive (false);
			StartCoroutine (GoAlpha0 (BgBlackSprite, 3.0f, () => {
				
				
			}));
			// Each town sprite darkens in its own coroutine, and every callback repeats the same
			// background swap. With an empty array the tap target never comes back.
			for(int i=0;i<BgTownSprite.Length;i++){
			
			StartCoroutine (GoColor0 (BgTownSprite [i], 3.0f, () => {
				BgObj [0].SetActive (false);
				BgObj [1].SetActive (true);
				BtnTapObj.SetActive (true);
			}));
		
			}
			
			StartCoroutine (GoAlpha255 (BgSprite, 3.0f, () => {
				
				
			}));
			Name.text="神代美幸";
			Serifu.text="あれ？\nあそこで遊んでるのは実樹？\nあっ、待ちなさい！実樹〜！！";
		
		
		
		}
		
		if (BtnTapCnt == 5) {
			StartCoroutine (GoAlpha0 (BgSprite, 3.0f, () => {
				
				
			}));
			SerifuObj.SetActive (false);
			// The tap target stays hidden here, so the counter stops at 5 and only BtnObj is left
			// to act on.
			BtnTapObj.SetActive (false);
			
			StartCoroutine (GoAlpha255 (EndFontSprite, 1.0f, () => {
				
				
			}));
			
			StartCoroutine (GoAlpha255 (CongratulationSprite, 1.0f, () => {
				BtnObj.SetActive (true);	
				
				
				
			}));
		
		
		
		}
		
	}

	
	public IEnumerator GoAlpha0 (tk2dSprite sprite, float sec, Action cb)
	{
		float aTime = 0; 
		while (aTime < sec) {	
			// Halving deltaTime makes a fade last 2 × sec real seconds. For sec = 3 in GoAlpha0,
			// alpha starts at 3 and stays at or above 1 for the first 4 seconds. It then falls to
			// 0 over the last 2.
			aTime += Time.deltaTime / 2;
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
			yield return 0;
		}
		if (cb != null) { 
			cb ();	
			
		}
		yield return 0;
	}

	public IEnumerator GoAlpha255 (tk2dSprite sprite, float sec, Action cb)
	{
		float aTime = 0; 
		while (aTime < sec) {	
			aTime += Time.deltaTime / 2;
			// Alpha rises linearly from 0 to 1 over 2 × sec seconds.
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		if (cb != null) { 
			cb ();	
			
		}
		yield return 0;
	}
	
	public IEnumerator GoColor0 (tk2dSprite sprite, float sec, Action cb)
	{
		float aTime = 0; 
		while (aTime < sec) {	
			aTime += Time.deltaTime / 2;
			// The RGB channels fall together toward black while the sprite's own alpha is kept.
			sprite.color = new Color (sec-aTime, sec-aTime, sec-aTime, sprite.color.a);
			yield return 0;
		}
		if (cb != null) { 
			cb ();	
			
		}
		yield return 0;
	}
}
