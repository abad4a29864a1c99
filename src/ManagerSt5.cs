/*
 * Runs one stage's interactive scene: a picture book whose pages flip with left and right buttons,
 * dialogue sequences tied to book pages, messages for inspected furniture, and a four-digit dial
 * lock. GimmicAction routes a name string to page turns, dialogue setup, messages or keypad
 * handling, and page turns start the BookAction coroutine, which redraws the page sprites from
 * PageNumber and TotalPage. A book-page gimmick sets LR and resets SerifuCnt, and each later
 * SerifuChange call shows the next line until the final line hides BtnTap and shows the close
 * button. The keypad keeps its digits in BtnNum until NumCheck compares them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerSt5 : MonoBehaviour
{
    public BtnManager BM;
    public UiManager UM;
    public ItemManager IM;
    public CharacterManager CM;

	public GameObject ClearObj;

    public GameObject UpScreenCloseBtn;   //上画面左上の戻るボタン

    public GameObject BtnTap;

    public UILabel Serifu;
    /// <summary>
    /// Index of the dialogue line already shown for the current page. It is reset to 0 by the
    /// BookPage1 and BookPage4 gimmicks, and SerifuChange increments it before choosing a line.
    /// </summary>
    int SerifuCnt = 0;

    /// <summary>
    /// Index into PageMng of the spread now open, from 0 to PageMng.Length - 1. The book buttons
    /// are enabled and disabled so that it stays in that range.
    /// </summary>
    int PageNumber = 0;
    /// <summary>
    /// Number of printed pages that each spread adds to TotalPage. A value of 2 also makes
    /// BookAction show a second numbered page on Page_sprt[3].
    /// </summary>
    int[] PageMng = new int[] { 1, 2, 1, 1 };
    /// <summary>
    /// Always equals the sum of PageMng[0..PageNumber], for example 1, 3, 4 and 5 for spreads 0 to
    /// 3. It is used to build the "page_" sprite names.
    /// </summary>
    int TotalPage = 1;

    /// <summary>
    /// Picks which dialogue set SerifuChange follows: true after BookPage1, false after BookPage4.
    /// </summary>
    public bool LR;

    public tk2dSpriteCollectionData Bg1_col;
    public tk2dSpriteCollectionData Stage1_col;

    public tk2dSprite[] Page_sprt;
    public tk2dSprite BookBtnLeft_sprt;
    public tk2dSprite BookBtnRight_sprt;

    public GameObject[] Btn_Obj;   //ボタンスプライト
    public tk2dSprite[] Num_sprt;  //数字スプライト
    int[] BtnNum = new int[4];     //番目の数字スプライトの数字    ex.4番目の数字スプライトが5番になるように調整

    public GameObject TenkeySS_obj;   //テンキー機構
    public GameObject TargetSS_obj;   //テンキー機構のトリガー

    // Use this for initialization
    void Start()
    {
        // The book opens at spread 0, so there is no earlier page to turn back to.
        MyException.Disable(BookBtnLeft_sprt);
        StartCoroutine("_Start");
    }

    IEnumerator _Start()
    {
        yield return new WaitForSeconds(0.5f);
    }

    public void SerifuChange()
    {
        // With LR false, only spread 1 has a sequence, because BookPage4 sets an opening line only
        // there. On other spreads the call does nothing.
        if (LR)
        {
            if (PageNumber == 0)
            {
                // After the final line of a sequence, further calls keep incrementing SerifuCnt
                // but match no branch, so the text stays as it is.
                SerifuCnt++;
                if (SerifuCnt == 1)
                {
                    Serifu.text = "私が生きていることに継母は腹を立てなんども殺しにきたが、小人たちのおかげで奇跡的に生き延びる事ができたの。";
                }
                else if (SerifuCnt == 2)
                {
                    Serifu.text = "だけどある日、老婆に化けた継母が私に毒リンゴを食べさせた。";
                }
                else if (SerifuCnt == 3)
                {
                    Serifu.text = "・・・食べた後のことは覚えていないけれど目を覚ましたらそこには王子様がいたわ。";
                    BtnTap.SetActive(false);
                    UpScreenCloseBtn.SetActive(true);
                }
            }
            else if (PageNumber == 1)
            {
                SerifuCnt++;
                if (SerifuCnt == 1)
                {
                    Serifu.text = "これから難しいことも覚えていかなきゃならないけれど・・・王子様や家来の人たちもいるしきっと大丈夫よね！";
                }
                else if (SerifuCnt == 2)
                {
                    Serifu.text = "明日はいよいよ結婚式。そして私が王妃になる日。";
                }
                else if (SerifuCnt == 3)
                {
                    Serifu.text = "胸がドキドキしてるわ・・・！";
                    BtnTap.SetActive(false);
                    UpScreenCloseBtn.SetActive(true);
                }
            }
            else if (PageNumber == 2)
            {
                SerifuCnt++;
                if (SerifuCnt == 1)
                {
                    Serifu.text = "もちろん小人たちも招かれていて私を見つけた途端、涙を流しちゃったの。";
                }
                else if (SerifuCnt == 2)
                {
                    Serifu.text = "わたしもつられて泣いちゃったけどすっごく嬉しかったわ。";
                    BtnTap.SetActive(false);
                    UpScreenCloseBtn.SetActive(true);
                }
            }
        }
        else if (!LR && PageNumber == 1)
        {
            SerifuCnt++;
            if (SerifuCnt == 1)
            {
                Serifu.text = "私も王子様も一目惚れして王子様は私を王妃として迎えてくれた。";
            }
            else if (SerifuCnt == 2)
            {
                Serifu.text = "私はびっくりして言葉が出なかったわ。";
            }
            else if (SerifuCnt == 3)
            {
                Serifu.text = "そして数週間後に結婚式をあげる予定を立てたの。式の準備で明日からは大忙しだわ！";
                BtnTap.SetActive(false);
                UpScreenCloseBtn.SetActive(true);
            }
        }
    }

    void UseItem(String SpriteName)
    {


    }

    //台詞、会話、ギミック処理
    void GimmicAction(String GimmicName)
    {
        //本のページめくり
        if (GimmicName == "BookBtn_Left")
        {
            // Subtract the current spread's count before moving back, so TotalPage remains the
            // running sum. For example, going from spread 3 with TotalPage 5 gives spread 2 with
            // TotalPage 4.
            TotalPage -= PageMng[PageNumber];
            PageNumber--;
            if (PageNumber == 0)
            {
                MyException.Disable(BookBtnLeft_sprt);
                MyException.Enable(BookBtnRight_sprt);
                StartCoroutine("BookAction");
            }
            else if (PageNumber == PageMng.Length - 2)
            {
                MyException.Enable(BookBtnRight_sprt);
                StartCoroutine("BookAction");
            }
            else
            {
                StartCoroutine("BookAction");
            }
        }
        else if (GimmicName == "BookBtn_Right")
        {
            // Move forward before adding, so the new spread's own count is added. For example,
            // going from spread 0 with TotalPage 1 gives spread 1 with TotalPage 1 + 2 = 3.
            PageNumber++;
            TotalPage += PageMng[PageNumber];
            if (PageNumber == 1)
            {
                MyException.Enable(BookBtnLeft_sprt);
                StartCoroutine("BookAction");
            }
            else if (PageNumber == PageMng.Length - 1)
            {
                MyException.Disable(BookBtnRight_sprt);
                StartCoroutine("BookAction");
            }
            else
            {
                StartCoroutine("BookAction");
            }
        }

        //油絵の設定（白雪姫）
        if (GimmicName == "BookPage1")
        {
            LR = true;
            SerifuCnt = 0;
            if (PageNumber == 0)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "継母は私に嫉妬し猟師を使い私は森へと置き去りにされた。";
                BtnTap.SetActive(true);
            }
            else if (PageNumber == 1)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "数週間、結婚式の準備で大忙しだったわ。";
                BtnTap.SetActive(true);
            }
            else if (PageNumber == 2)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "今日、結婚式をあげたわ。";
                BtnTap.SetActive(true);
            }
        }
        //油絵の設定（王子）
        else if (GimmicName == "BookPage4")
        {
            LR = false;
            SerifuCnt = 0;
            // BookPage4 has dialogue only on spread 1. That is the spread where PageMng is 2, and
            // BookAction leaves the Page_sprt[3] collider enabled only there.
            if (PageNumber == 1)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "小人が王子様が助けてくれたんだって私に教えてくれたわ。";
                BtnTap.SetActive(true);
            }
        }

        if (GimmicName == "BedRoomBook")
        {
            CM.CharaNameChange("Shirayuki");
            Serifu.text = "";
            UpScreenCloseBtn.SetActive(true);
        }

        //鏡台、上鏡
        else if (GimmicName == "MirrorSS")
        {
            CM.CharaNameChange("Shirayuki");
            Serifu.text = "記号が逆さまに映ってる・・・";
            UpScreenCloseBtn.SetActive(true);
        }

        //鏡台、下記号
        else if (GimmicName == "Mark")
        {
            Serifu.text = "何かの記号みたいね・・・\nどういう意味かしら・・・";
            UpScreenCloseBtn.SetActive(true);
        }

        //鏡台、テンキー
        else if (GimmicName == "TenKey")
        {
            Serifu.text = "鍵が掛かってるわ・・・\nどうすれば開くのかしら・・・";
            UpScreenCloseBtn.SetActive(true);
        }

        //タンス（机右），上画面を押したらメッセージ（メモ）
        if (GimmicName == "DeskRight")
        {
            Serifu.text = "メモがあるわ！";
            UpScreenCloseBtn.SetActive(true);
        }

        //タンス（机右），メモ獲得
        else if (GimmicName == "memo_up")
        {
            // Passes the memo pickup on to ClearObj as if it had been clicked.
            ClearObj.SendMessage("OnMouseDown");
        }

        //テンキー、ボタン1
        if (GimmicName == "tenkey_btn1")
        {
            BtnChange(0);
        }

        //テンキー、ボタン2
        else if (GimmicName == "tenkey_btn2")
        {
            BtnChange(1);
        }

        //テンキー、ボタン3
        else if (GimmicName == "tenkey_btn3")
        {
            BtnChange(2);
        }

        //テンキー、ボタン4
        else if (GimmicName == "tenkey_btn4")
        {
            BtnChange(3);
        }

        //テンキー、決定ボタン
        else if (GimmicName == "tenkey_ok_btn")
        {
            NumCheck();
        }

        //諸子辞典
        if (GimmicName == "SyokoBook")
        {
            Serifu.text = "何かの記号みたいね・・・\nどういう意味かしら・・・";
            UpScreenCloseBtn.SetActive(true);
        }

        // Every gimmick name is logged, including names that match no branch.
        Debug.Log(GimmicName);
    }

    public void BackBtnAction()
    {

    }

    public void ItemUseFlgOff(String SpriteName)
    {

    }

    void BtnChange(int Num)
    {
        // Each press moves one dial forward through 0 to 9 and wraps, so 9 becomes 10 and then 0,
        // and shows sprite "n_" plus the digit.
        AudioController.Play("テンキー音");
        BtnNum[Num]++;
        if (BtnNum[Num] == 10)
        {
            BtnNum[Num] = 0;
        }

        Num_sprt[Num].SetSprite("n_" + BtnNum[Num]);
    }

    void NumCheck()
    {
        // On a match, all dial buttons and the keypad trigger stop taking clicks and TargetSS_obj
        // becomes clickable. On a mismatch only a message is shown and the digits stay, so the
        // player can keep adjusting them.
        if (BtnNum[0] == 5 && BtnNum[1] == 4 && BtnNum[2] == 2 && BtnNum[3] == 9)
        {
            AudioController.Play("箱がや戸棚の空いた音");
            Serifu.text = "正解みたいね！";
            for (int i = 0; i < Btn_Obj.Length; i++)
            {
                Btn_Obj[i].collider.enabled = false;
            }
            TenkeySS_obj.collider.enabled = false;
            TargetSS_obj.collider.enabled = true;
        }
        else
        {
            Serifu.text = "違うみたいだわ・・・";
        }
    }


    public IEnumerator BookAction()
    {
        // Shows only Page_sprt[1] and blocks clicks on pages 0 and 3 for 0.1 s as a turning frame.
        // After that, the branches below restore the correct sprites for the new spread.
        Page_sprt[0].renderer.enabled = false;
        Page_sprt[1].renderer.enabled = true;
        Page_sprt[2].renderer.enabled = false;
        Page_sprt[3].renderer.enabled = false;

        Page_sprt[0].collider.enabled = false;
        Page_sprt[3].collider.enabled = false;

        yield return new WaitForSeconds(0.1F);

        // The first spread shows a single clickable page 0. The last spread (3) shows sprites 2
        // and 3 with their colliders left off. Middle spreads show pages 0 and 3 with both
        // colliders on.
        if (PageNumber == 0)
        {
            Page_sprt[0].renderer.enabled = true;
            Page_sprt[1].renderer.enabled = false;

            Page_sprt[0].collider.enabled = true;
        }
        else if (PageNumber == PageMng.Length - 1)
        {
            Page_sprt[1].renderer.enabled = false;
            Page_sprt[2].renderer.enabled = true;
            Page_sprt[3].renderer.enabled = true;
        }
        else if (PageNumber == PageMng.Length - 1 && PageMng[PageNumber] == 2)
        {
            Page_sprt[2].renderer.enabled = true;
            Page_sprt[3].renderer.enabled = true;

            Page_sprt[3].collider.enabled = true;
        }
        else
        {
            Page_sprt[0].renderer.enabled = true;
            Page_sprt[1].renderer.enabled = false;
            Page_sprt[3].renderer.enabled = true;

            Page_sprt[0].collider.enabled = true;
            Page_sprt[3].collider.enabled = true;
        }

        if (PageMng[PageNumber] == 1)
        {
            // On a one-page spread, Page_sprt[3] shows a mirrored background image from Bg1_col
            // and cannot be clicked. This overrides the collider the middle-spread branch enabled.
            Page_sprt[3].Collection = Bg1_col;
            Page_sprt[0].SetSprite("page_" + TotalPage);
            Page_sprt[3].SetSprite("bedroom_book_page");
            Page_sprt[3].transform.localScale = new Vector3(-1, Page_sprt[3].transform.localScale.y, Page_sprt[3].transform.localScale.z);
            Page_sprt[3].collider.enabled = false;
        }
        else if (PageMng[PageNumber] == 2)
        {
            Page_sprt[3].Collection = Stage1_col;
            Page_sprt[0].SetSprite("page_" + TotalPage);
            // On a two-page spread, Page_sprt[3] shows the page before Page_sprt[0]. For example,
            // at spread 1 with TotalPage 3, the sprites are page_2 and page_3.
            Page_sprt[3].SetSprite("page_" + (TotalPage - 1));
            Page_sprt[3].transform.localScale = new Vector3(1, Page_sprt[3].transform.localScale.y, Page_sprt[3].transform.localScale.z);
        }
    }

    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb)
    {
        // Time advances at half rate, so the fade lasts about 2 × sec seconds. Alpha is set to sec
        // - aTime, so with sec = 1 it falls from 1 to 0. The callback, if given, runs after the
        // loop ends.
        float aTime = 0;

        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
            yield return 0;
        }
        if (cb != null)
            cb();
        yield return 0;
    }

    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb)
    {
        // Like GoAlpha0 but rising: alpha is aTime / sec, going from 0 to 1 over about 2 × sec
        // seconds. The optional callback then runs.
        float aTime = 0;

        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
            yield return 0;
        }
        if (cb != null)
            cb();
        yield return 0;
    }

}
