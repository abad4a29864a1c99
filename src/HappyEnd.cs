/*
 * Plays an ending as a six-step slideshow. Each call to SerifuChange raises TapCnt and runs the
 * matching step, which fades the picture out, swaps its sprite and text, and fades it back in.
 * Fades go through GoAlpha0 and GoAlpha255, whose callbacks run each change after the previous
 * fade ends. The tap button goes to MyException.Disable as a step begins and to MyException.Enable
 * only in the callback of that step's last fade.
 */
using UnityEngine;
using System.Collections;

public class HappyEnd : MonoBehaviour {

	public tk2dSprite PictureSprite;
	public UISprite TapBtnSprite;
	public UILabel SerifuLabel;
	public tk2dSprite BgBlackSprite;
	public tk2dSprite BgBlack2Sprite;
	/// <summary>
	/// Values above 6 match no step, so further calls change nothing.
	/// </summary>
	int TapCnt;

	public GameObject BtnObj;

	public GameObject PictureFrameObj;


	void Start () {

		AudioController.PlayMusic("ハッピーエンドBGM");
		
	}
	
	public void SerifuChange(){
		
		TapCnt++;
		
		// In the callback, the label, sprite and second background change while the picture is
		// invisible. The picture and BgBlack2Sprite then fade in together, and only the picture's
		// fade re-enables the button.
		if(TapCnt == 1){
			MyException.Disable(TapBtnSprite);
			StartCoroutine(GoAlpha0(PictureSprite , 1 , delegate{
				SerifuLabel.color = new Color(255, 255, 255);
				SerifuLabel.text = "婚礼式前日の夜、\n白雪姫は魔法の鏡にこう言いました。\n\n「魔法の鏡さん、\n私はお母様に復讐なんてしないわ\nきっと真実のことを\n話したら分かってくれると思うわ・・・」\n\n「魔法の鏡さん、この世界で美しいのは誰かしら？」\n\n「白雪姫、それは----」";
				PictureSprite.SetSprite("happyend_1");
				StartCoroutine(GoAlpha255(BgBlack2Sprite , 1 , delegate{}));
				StartCoroutine(GoAlpha255(PictureSprite , 1 , delegate{MyException.Enable(TapBtnSprite);}));
			}));
		}
		if(TapCnt == 2){
			MyException.Disable(TapBtnSprite);
			StartCoroutine(GoAlpha0(PictureSprite , 1 , delegate{

				SerifuLabel.color = new Color(0, 0, 0);
				SerifuLabel.text = "---婚礼式当日---\n舞台の真ん中で白雪姫と魔法の鏡\nそして拘束された女王がいた\n\n「お母様、ごめんなさい\nお話を聞いてもらうには\nこうするしかなかったの」\n\n「お前の話など誰がきくものか！\n私はお前を殺し、この世界で\n一番美しい者になるのだ！」\n\n「お母様・・・」";
				PictureSprite.SetSprite("happyend_2");
				StartCoroutine(GoAlpha0(BgBlack2Sprite , 1 , delegate{}));
				StartCoroutine(GoAlpha255(PictureSprite , 1 , delegate{MyException.Enable(TapBtnSprite);}));
				
			}));
		}
		if(TapCnt == 3){
			MyException.Disable(TapBtnSprite);
			StartCoroutine(GoAlpha0(PictureSprite , 1 , delegate{
				
				SerifuLabel.text = "白雪姫は魔法の鏡に\n世界で一番美しいのは\n誰かを問いかけました\nすると魔法の鏡はこう答えました。\n\n「白雪姫、それはあなた様でなく\n今、私の目の前に\n映っている女王様です」\n\n女王はその言葉を\n聞いて固まりました";
				PictureSprite.SetSprite("happyend_3");
				StartCoroutine(GoAlpha255(PictureSprite , 1 , delegate{MyException.Enable(TapBtnSprite);}));
				
			}));

		}
		if(TapCnt == 4){
			MyException.Disable(TapBtnSprite);
			StartCoroutine(GoAlpha0(PictureSprite , 1 , delegate{
				
				SerifuLabel.text = "「お母様、私は婚礼式の準備で\n怪我を負ってしまいました\nこれではもう美しいとは言えません」\n\n女王は言いました\n\n「ふっはっはっはっは！！\nそうか、この世界で\n一番美しいのは私か！\nなら・・・もう\n白雪姫には用はない・・・！」";
				PictureSprite.SetSprite("happyend_4");
				StartCoroutine(GoAlpha255(PictureSprite , 1 , delegate{MyException.Enable(TapBtnSprite);}));
				
			}));
		}

		if(TapCnt == 5){
			MyException.Disable(TapBtnSprite);
			StartCoroutine(GoAlpha0(PictureSprite , 1 , delegate{
				
				PictureFrameObj.SetActive(false);
				SerifuLabel.text = "白雪姫は兵士に\n命令し女王の縄を解いた\n上機嫌でお城の門へと歩き出し、\n去って行きました";
				
				
				// The picture is not faded back in here, so the button returns when BgBlackSprite
				// finishes fading in.
				StartCoroutine(GoAlpha255(BgBlackSprite , 1 , delegate{MyException.Enable(TapBtnSprite);}));
				BgBlack2Sprite.SetSprite("bg_white");
				BgBlack2Sprite.color = new Color(1, 1, 1, 1);
				
			}));
		}
		
		// Deactivates the button sprite's object and shows BtnObj. The label is pivoted to the
		// top, and leading blank lines push the text down.
		if(TapCnt == 6){
			MyException.Disable(TapBtnSprite);
			StartCoroutine(GoAlpha0(PictureSprite , 1 , delegate{
				BtnObj.SetActive(true);
				TapBtnSprite.gameObject.SetActive(false);
				PictureFrameObj.SetActive(false);
				
				SerifuLabel.color = new Color(0, 0, 0);
				SerifuLabel.pivot = UIWidget.Pivot.Top;
				
				SerifuLabel.text = "\n\n\n\n\n\nもう母に怯えることなく\n白雪姫は無事に婚礼式を迎え\n王子様と幸せに暮らしましたとさ";
				
				StartCoroutine(GoAlpha0(BgBlackSprite , 1 , delegate{MyException.Enable(TapBtnSprite);}));
				
			}));
		}
	}
	
	/// <summary>
	/// Sets alpha to sec minus elapsed time, keeping the sprite's current colour channels. Elapsed
	/// time grows by half of each frame's deltaTime. With sec 1, alpha falls from 1 to about 0 over
	/// roughly 2 seconds, about 120 frames at 60 fps, and then cb runs if it is not null.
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
	
	/// <summary>
	/// Sets alpha to elapsed divided by sec, so it rises from 0 to about 1 over roughly twice sec
	/// seconds before cb runs.
	/// </summary>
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
