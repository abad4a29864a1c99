/*
 * Plays an ending as six tap-driven steps chosen by TapCnt, combining picture fades, a text label
 * and an image-based talk sprite. GoAlpha0 and GoAlpha255 callbacks order the changes, and most
 * steps pair MyException.Disable at the start with Enable in a callback. The last step deactivates
 * the button object, shows BtnObj and replaces the story with a hint list.
 */
using UnityEngine;
using System.Collections;

public class TrueEnd : MonoBehaviour {

	public tk2dSprite PictureSprite;
	public UISprite TapBtnSprite;
	public UILabel SerifuLabel;
	public tk2dSprite BgBlackSprite;
	public tk2dSprite BgBlack2Sprite;
	int TapCnt;

	public GameObject BtnObj;

	public GameObject PictureFrameObj;

	public tk2dSprite TalkSprite;

	void Start () {
		
		AudioController.PlayMusic("トゥルーエンドBGM");
	}
	
	public void SerifuChange(){
		
		TapCnt++;
		
		if(TapCnt == 1){
			MyException.Disable(TapBtnSprite);
			StartCoroutine(GoAlpha0(PictureSprite , 1 , delegate{
				
				// Nested callbacks run in order: picture fades out, black background fades in,
				// then the button is re-enabled and the talk sprite fades in.
				StartCoroutine(GoAlpha255(BgBlackSprite , 1 , delegate{
					
					MyException.Enable(TapBtnSprite);
					StartCoroutine(GoAlpha255(TalkSprite , 1 , delegate{}));
					
				}));
				
				
			}));
		}
		if(TapCnt == 2){
			MyException.Disable(TapBtnSprite);
			// The talk sprite is hidden by switching off its renderer instead of fading, and step
			// 4 turns it back on with a new sprite.
			TalkSprite.renderer.enabled = false;
			SerifuLabel.text = "華やかな式場に燃えながら\n奇声をあげて踊る女が一人\n\nその女を見下げながら\n白雪姫は笑っていました\n\n「お母様はどんな靴を\n履いても上手に踊るのね！」\n真っ赤に燃えた\n鉄の靴を履きながら踊る女は\n白雪姫の母だった";
			StartCoroutine(GoAlpha0(BgBlackSprite , 1 , delegate{}));
			PictureSprite.SetSprite("trueend_2");
			StartCoroutine(GoAlpha255(PictureSprite , 1 , delegate{MyException.Enable(TapBtnSprite);}));
		}
		if(TapCnt == 3){
			MyException.Disable(TapBtnSprite);
			SerifuLabel.text = "華やかな式場に燃えながら\n奇声をあげて踊る女が一人\n\nその女を見下げながら\n白雪姫は笑っていました\n\n「お母様はどんな靴を\n履いても上手に踊るのね！」\n真っ赤に燃えた\n鉄の靴を履きながら踊る女は\n白雪姫の母だった";
			PictureSprite.SetSprite("trueend_3");
			StartCoroutine(GoAlpha255(PictureSprite , 1 , delegate{MyException.Enable(TapBtnSprite);}));
		}
		if(TapCnt == 4){
			MyException.Disable(TapBtnSprite);
			SerifuLabel.text = "華やかな式場に燃えながら\n奇声をあげて踊る女が一人\n\nその女を見下げながら\n白雪姫は笑っていました\n\n「お母様はどんな靴を\n履いても上手に踊るのね！」\n真っ赤に燃えた\n鉄の靴を履きながら踊る女は\n白雪姫の母だった";
			// The label is deactivated only once BgBlack2Sprite has faded in, and step 5
			// reactivates it.
			StartCoroutine(GoAlpha255(BgBlack2Sprite , 1 , delegate{
				SerifuLabel.gameObject.SetActive(false);
				TalkSprite.renderer.enabled = true;
				TalkSprite.SetSprite("trueend_serihu_4");
				MyException.Enable(TapBtnSprite);
			}));
		}
		if(TapCnt == 5){
			MyException.Disable(TapBtnSprite);
			SerifuLabel.gameObject.SetActive(true);
			TalkSprite.renderer.enabled = false;
			
			StartCoroutine(GoAlpha255(BgBlackSprite , 1 , delegate{
				SerifuLabel.color = new Color(255, 255, 255);
				SerifuLabel.text = "白雪姫はずっと・・・\n母が力尽きるまで笑っていたとさ";
				MyException.Enable(TapBtnSprite);				
			}));
		}
		if(TapCnt == 6){
			TapBtnSprite.gameObject.SetActive(false);
			TalkSprite.renderer.enabled = false;
			
			StartCoroutine(GoAlpha255(BgBlackSprite , 1 , delegate{
				SerifuLabel.color = new Color(255, 255, 255);
				SerifuLabel.pivot = UIWidget.Pivot.Left;
				// Moves the label to local x -240, y 550, keeping its z.
				SerifuLabel.transform.localPosition = new Vector3(-240, 550, SerifuLabel.transform.localPosition.z);
				SerifuLabel.text = "※コレクションヒント※\n【st13】本がたくさんある場所にいるよ\n【st17】暗くて狭い場所にいるよ\n【st18】蓋の後ろにいるよ\n【st20】本の中に隠れているよ\n【st22】ふかふかな場所の裏にいるよ\n【st24】埃っぽい場所にいるよ";
				BtnObj.SetActive(true);
			}));
		}
	}
	
	/// <summary>
	/// Alpha is sec minus elapsed, where elapsed grows by half of each deltaTime, so with sec 1 the
	/// fade takes about 2 seconds before cb runs.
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
