/*
 * Plays a bad-ending scene as a series of tapped steps. Each call to SerifuChange increments a
 * counter and runs the matching step, which changes the dialogue label and the sprites. Visual
 * changes are chained through the GoAlpha0 and GoAlpha255 fade coroutines: each completion
 * callback starts the next fade or sets the next sprite, so a step's sequence runs in order across
 * frames. Animated steps pass the tap button to MyException.Disable first and to Enable only from
 * their last callback.
 */
using UnityEngine;
using System.Collections;
using System;

public class BadEnd : MonoBehaviour {
    public tk2dSprite PictureSprite;
    public UISprite TapBtnSprite;
    public UILabel SerifuLabel;
    public tk2dSprite BgBlackSprite;
    /// <summary>
    /// Counts SerifuChange calls. It starts at 0, so the first call runs step 1; values past 9
    /// match no branch and change nothing.
    /// </summary>
    int TapCnt;
    public tk2dSprite PrinceTalkSprite;
    public tk2dSprite BloodSprite;
    public GameObject BtnObj;

	// Use this for initialization
	void Start () {
        AudioController.PlayMusic("バッドエンドBGM");
	}

    public void SerifuChange()
    {
        TapCnt++;
        if (TapCnt == 1)
        {
            MyException.Disable(TapBtnSprite);
            StartCoroutine(GoAlpha0(PictureSprite, 1.0f, () =>
                {
                    SerifuLabel.text = "そこには三つのガラスの棺桶があり\n白雪姫はその棺桶をのぞくと\nそこには行方不明になった女性二人が\n眠っていました\n\n「あっ・・・！」";
                    PictureSprite.SetSprite("badend_2");
                    StartCoroutine(GoAlpha255(PictureSprite, 1.0f, () =>
                    {
                        MyException.Enable(TapBtnSprite);
                    }));
                }));
        }
        // Runs three fade-out/fade-in pairs back to back, swapping to badend_3, badend_4 and
        // badend_5. The label is hidden for the first two images and shown again with new text
        // before the last fade-in.
        if (TapCnt == 2)
        {
            MyException.Disable(TapBtnSprite);
            StartCoroutine(GoAlpha0(PictureSprite, 1.0f, () =>
            {
                SerifuLabel.gameObject.SetActive(false);
                PictureSprite.SetSprite("badend_3");
                StartCoroutine(GoAlpha255(PictureSprite, 1.0f, () =>
                {
                    StartCoroutine(GoAlpha0(PictureSprite, 1.0f, () =>
                    {
                        PictureSprite.SetSprite("badend_4");
                        StartCoroutine(GoAlpha255(PictureSprite, 1.0f, () =>
                        {
                            StartCoroutine(GoAlpha0(PictureSprite, 1.0f, () =>
                            {
                                PictureSprite.SetSprite("badend_5");
                                SerifuLabel.gameObject.SetActive(true);
                                SerifuLabel.text = "「・・・・・・思い出した\n私、王子様に・・・」";
                                StartCoroutine(GoAlpha255(PictureSprite, 1.0f, () =>
                                {
                                    MyException.Enable(TapBtnSprite);
                                }));
                            }));
                        }));
                    }));
                }));
            }));
        }
        if (TapCnt == 3)
        {
            MyException.Disable(TapBtnSprite);
            // Fades the black background in first, then switches the text and image in its
            // callback and fades the picture in.
            StartCoroutine(GoAlpha255(BgBlackSprite, 1.0f, () =>
            {
                SerifuLabel.color = new Color(255, 255, 255);
                SerifuLabel.text = "「姫、思い出しちゃったんだ\nあの日の夜のこと・・・」";
                PictureSprite.SetSprite("badend_6");
                StartCoroutine(GoAlpha255(PictureSprite, 1.0f, () =>
                    {
                        MyException.Enable(TapBtnSprite);
                    }));
            }));
        }
        if (TapCnt == 4)
        {
            MyException.Disable(TapBtnSprite);
            SerifuLabel.color = new Color(0,0,0);
            SerifuLabel.text = "その声に気づいて振り返ると\nそこには王子様が・・・\n片手には斧が握られていました";
            StartCoroutine(GoAlpha0(BgBlackSprite, 1.0f, () =>
            {
                MyException.Enable(TapBtnSprite);
            }));
        }
        // Steps 5 and 6 only replace the label text, each with a longer copy of the previous text,
        // with no fade and no change to the tap button.
        if (TapCnt == 5)
        {
            SerifuLabel.text = "その声に気づいて振り返ると\nそこには王子様が・・・\n片手には斧が握られていました\n\n「王子様・・・」\n「大変だったよ、あの日の夜、\n君が大声あげたせいで\n皆起きて来てね」\n「僕は斧を窓に投げて泥棒に\n君が襲われたっていう偽の証言を語ってさ」\n「姫、何も知らなければ苦しむこともなかったのに」";
        }
        if (TapCnt == 6)
        {
            SerifuLabel.text = "その声に気づいて振り返ると\nそこには王子様が・・・\n片手には斧が握られていました\n\n「王子様・・・」\n「大変だったよ、あの日の夜、\n君が大声あげたせいで\n皆起きて来てね」\n「僕は斧を窓に投げて泥棒に\n君が襲われたっていう偽の証言を語ってさ」\n「姫、何も知らなければ苦しむこともなかったのに」\n\n「この女性たちをさらって\nガラスに眠るあの時の姫の様に\nしてみたけど・・・」\n「やっぱり姫じゃないと・・・\n僕は愛せない」";
        }
        if (TapCnt == 7)
        {
            MyException.Disable(TapBtnSprite);
            StartCoroutine(GoAlpha255(BgBlackSprite, 1.0f, () =>
            {
                SerifuLabel.color = new Color(255, 255, 255);
                SerifuLabel.text = "「やっ・・・来ないで・・・！」";
                StartCoroutine(GoAlpha255(PrinceTalkSprite, 1.0f, () =>
                {
                    MyException.Enable(TapBtnSprite);
                }));
                // Runs right after the PrinceTalkSprite fade is started rather than in its
                // callback, so the picture swaps on the same frame the fade begins.
                PictureSprite.SetSprite("badend_7");
            }));
        }
        if (TapCnt == 8)
        {
            MyException.Disable(TapBtnSprite);
            SerifuLabel.gameObject.SetActive(false);
            PrinceTalkSprite.renderer.enabled = false;
            // Passes 0.05 as sec, so the loop ends once aTime passes 0.05, which is about 0.1
            // seconds of real time given the halved deltaTime.
            StartCoroutine(GoAlpha0(BgBlackSprite, 0.05f, () =>
            {
                MyException.Enable(TapBtnSprite);
            }));
        }
        if (TapCnt == 9)
        {
            // The tap button is deactivated, and nothing in this step re-enables it, so this is
            // the last tapped step; BtnObj is activated at the end instead.
            TapBtnSprite.gameObject.SetActive(false);
            PrinceTalkSprite.renderer.enabled = false;
            StartCoroutine(GoAlpha255(BgBlackSprite, 0.5f, () =>
            {
                BloodSprite.renderer.enabled = true;
                StartCoroutine(GoAlpha0(BloodSprite, 1.0f, () =>
                {
                    SerifuLabel.gameObject.SetActive(true);
                    SerifuLabel.color = new Color(50, 50, 50);
                    SerifuLabel.pivot = UIWidget.Pivot.Top;
                    SerifuLabel.fontSize = 40;
                    SerifuLabel.text = "2週目が追加されました";
                    BtnObj.SetActive(true);
                }));
            }));
        }
    }

    /// <summary>
    /// Fades out by writing sec - aTime as alpha each frame while keeping the RGB. aTime grows by
    /// half of Time.deltaTime, so with sec 1.0 the fade takes about two seconds and alpha falls
    /// from just under 1 toward 0. The callback runs once, after the loop.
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

    /// <summary>
    /// Same loop as GoAlpha0, but alpha is aTime / sec, rising from near 0 toward 1 for any sec;
    /// with sec 0.5 that takes about one second.
    /// </summary>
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
