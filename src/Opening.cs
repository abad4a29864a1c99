/*
 * Plays the opening scene as tapped steps: each SerifuChange call increments TapCnt and runs the
 * matching step. Steps 1 to 3 fade the picture out, swap the dialogue text and image in the
 * fade-out callback, then fade back in, passing the tap button to MyException.Disable before and
 * to Enable after. Step 4 fades the black background in instead, and step 5 loads scene st1; later
 * calls match no branch. GoAlpha0 and GoAlpha255 have the same bodies as the fades in BadEnd.
 */
using UnityEngine;
using System.Collections;
using System;

public class Opening : MonoBehaviour {
    public tk2dSprite PictureSprite;
    public UISprite TapBtnSprite;
    public UILabel SerifuLabel;
    public tk2dSprite BgBlackSprite;
    /// <summary>
    /// Step counter that starts at 0, so the first call runs step 1.
    /// </summary>
    int TapCnt;

	// Use this for initialization
	void Start () {
        AudioController.PlayMusic("タイトルBGM");
	}
	
	public void SerifuChange()
    {
        TapCnt++;
        if (TapCnt == 1)
        {
            MyException.Disable(TapBtnSprite);
            StartCoroutine(GoAlpha0(PictureSprite, 1.0f, () =>{
                SerifuLabel.text = "「目が覚めたのか！\n良かった、頭の傷はまだ痛むかい？」\n心配そうに見る男性に\n白雪姫は言いました\n\n「あなたは、誰？」\n「・・・えっ？」\n\n白雪姫の様子がおかしいと\n思った男性は\nすぐに医者を呼びました";
                PictureSprite.SetSprite("op_picture_2");
                StartCoroutine(GoAlpha255(PictureSprite, 1.0f, () =>{
                    MyException.Enable(TapBtnSprite);                  
                }));
            }));
        }
        if (TapCnt == 2)
        {
            MyException.Disable(TapBtnSprite);
            StartCoroutine(GoAlpha0(PictureSprite, 1.0f, () =>{
                SerifuLabel.text = "診察の結果を聞かされる男性\n「王子様・・・これは記憶喪失ですね」\n男性は考え込み悲しげな表情を\n浮かべながら、白雪姫に言いました";
                PictureSprite.SetSprite("op_picture_3");
                StartCoroutine(GoAlpha255(PictureSprite, 1.0f, () =>{
                    MyException.Enable(TapBtnSprite);  
                }));
            }));
        }
        if (TapCnt == 3)
        {
            MyException.Disable(TapBtnSprite);
            StartCoroutine(GoAlpha0(PictureSprite, 1.0f, () =>{
                SerifuLabel.text = "「姫、七人の小人は覚えているかい？」と\n白雪姫は首を横に振りました\n「そうか、いや、あの事は忘れた方が君のためだ」\n「先生、あとは僕らだけでお話を」\nそう言って部屋を出て行く二人";
                PictureSprite.SetSprite("op_picture_4");
                StartCoroutine(GoAlpha255(PictureSprite, 1.0f, () =>{
                    MyException.Enable(TapBtnSprite);  
                }));
            }));
        }
        if (TapCnt == 4)
        {
            MyException.Disable(TapBtnSprite);
            // The tap button is re-enabled as soon as the black background finishes fading in, and
            // the picture is left unchanged.
            StartCoroutine(GoAlpha255(BgBlackSprite, 1.0f, () =>{
                SerifuLabel.color = new Color(255, 255, 255);
                SerifuLabel.text = "白雪姫は包帯を触りながら\n考え込みました\n\n（私・・・何か大切なことを\n忘れているような気がする）";
                MyException.Enable(TapBtnSprite);
            }));
        }
        if (TapCnt == 5)
        {
            // Loads the st1 scene by name; TapCnt is not reset before leaving.
            Application.LoadLevel("st1");
        }
    }

    

    /// <summary>
    /// aTime grows by half of each frame's deltaTime, so sec 1.0 lasts about two seconds with alpha
    /// falling as sec - aTime; the callback runs after the loop.
    /// </summary>
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, Action cb)
    {
        float aTime = 0;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
            yield return 0;
        }
        if (cb != null)
        {
            cb();
        }
        yield return 0;
    }

    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, Action cb)
    {
        float aTime = 0;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
            yield return 0;
        }
        if (cb != null)
        {
            cb();
        }
        yield return 0;
    }
}
