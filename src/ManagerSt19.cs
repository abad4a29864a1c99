/*
 * Runs one stage's puzzles. Clicked gimmick names arrive at GimmicAction, which either sets the
 * dialogue label or dispatches to the keypad, barrel, memo and picture-book handlers. Four buttons
 * each cycle a digit from 0 to 4, stored in BtnNum. The OK button compares the digits to 4-1-2-2
 * and, on a match, locks the keypad and makes the barrel clickable. Opening the barrel lid reveals
 * the memo, and clicking the memo forwards OnMouseDown to ClearObj. The book's spread index
 * PageCnt is shared by two methods: BookPageChange flips the sprites and gates the arrow buttons,
 * and BookRead picks the text for the current spread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerSt19 : MonoBehaviour
{
    //////////////////GameObject
    public BtnManager BM;                                                //BtnManagerをBM
    public UiManager UM;
    public ItemManager IM;
    public CharacterManager CM;
    public GameObject ClearObj;
    public GameObject UpScreenCloseBtn;
    public GameObject BtnTap;
    public UILabel Serifu;                                                    //セリフ
    private int SerifuCnt;                                                //現在のセリフの番号格納
    public tk2dSprite[] BookPageSprite;
    /// <summary>
    /// Index of the book spread on show, from 0 (first) to 5 (last), as kept by the arrow gating in
    /// BookPageChange. BookPageChange is the only writer, and BookRead reads it.
    /// </summary>
    private int PageCnt;
    public tk2dSprite[] BookBtnSprite;

    public GameObject[] BtnObj;
    public tk2dSprite[] NumSprite;
    /// <summary>
    /// Current digit of each of the four keypad buttons, indexed 0–3 to match BtnObj and NumSprite.
    /// Each entry stays within 0..4 and starts at 0.
    /// </summary>
    private int[] BtnNum = new int[4];
    public GameObject TenkeySSObj;
    public GameObject BarrelObj;
    public GameObject BarrelUpFutaObj;
    public GameObject MemoObj;

    //////////////////


    private void Start()
    {
        // The book opens at spread 0, so the left (back) arrow starts disabled. BookPageChange
        // enables it again once PageCnt moves past 0.
        MyException.Disable(BookBtnSprite[0]);
    }

    //アイテムを使ったとき
    private void UseItem(string SpriteName)
    {
    }

    //ギミックをクリックしたとき
    private void GimmicAction(string GimmicName)
    {
        if (GimmicName == "MemoSS")
        {
            Serifu.text = "どういうことかしら？\nリンゴが逆さまになっているわ・・・";
        }

        if (GimmicName == "TenkeySS")
        {
            Serifu.text = "どうすれば良いのかしら？";
        }

        if (GimmicName == "Btn1")
        {
            BtnChange(0);
        }

        if (GimmicName == "Btn2")
        {
            BtnChange(1);
        }

        if (GimmicName == "Btn3")
        {
            BtnChange(2);
        }

        if (GimmicName == "Btn4")
        {
            BtnChange(3);
        }

        if (GimmicName == "OkBtn")
        {
            NumCheck();
        }

        if (GimmicName == "BarrelFutaUp")
        {
            FutaOpenAction();
        }

        if (GimmicName == "Memo")
        {
            ClearObj.SendMessage("OnMouseDown");
        }

        //本 左
        if (GimmicName == "book_btn_left")
        {
            // 1 steps back one spread and 2 steps forward. Both run as coroutines, so the 0.2 s
            // flip wait does not stall the click handler.
            StartCoroutine(BookPageChange(1));
        }
        //本 右
        if (GimmicName == "book_btn_right")
        {
            StartCoroutine(BookPageChange(2));
        }

        //本 見る
        if (GimmicName == "BookPage4")
        {
            BookRead();
        }
    }

    //バレルの蓋を開ける
    private void FutaOpenAction()
    {
        MyException.Disable(BarrelUpFutaObj);
        MyException.Enable(MemoObj);
    }

    //クリックした数変更
    private void BtnChange(int Num)
    {
        // Each click adds one and wraps after 4 (for example 4 → 5 → 0), so a button cycles
        // through 0, 1, 2, 3, 4.
        BtnNum[Num]++;
        if (BtnNum[Num] == 5)
        {
            BtnNum[Num] = 0;
        }

        // The sprite name is built from the digit, so value 3 shows st19_tenkey_3.
        NumSprite[Num].SetSprite("st19_tenkey_" + BtnNum[Num]);
    }

    //クリックした数確認
    private void NumCheck()
    {
        // Only the exact sequence 4, 1, 2, 2 is accepted. Any other combination leaves the keypad
        // clickable for another try.
        if (BtnNum[0] == 4 && BtnNum[1] == 1 && BtnNum[2] == 2 && BtnNum[3] == 2)
        {
            Serifu.text = "正解みたいね！";
            for (int a = 0; a < BtnObj.Length; a++)
            {
                // Turning the colliders off keeps the solved digits from being changed afterwards.
                BtnObj[a].collider.enabled = false;
            }

            TenkeySSObj.collider.enabled = false;
            // The barrel becomes clickable only after the code is solved, which starts the barrel
            // → lid → memo chain.
            BarrelObj.collider.enabled = true;
            GameObject.Find("OkBtn").collider.enabled = false;
        }

        else
        {
            Serifu.text = "違うみたいだわ・・・";
        }
    }

    //本読む
    private void BookRead()
    {
        // One text per spread. Because PageCnt stays within 0..5, exactly one branch matches.
        if (PageCnt == 0)
        {
            Serifu.text = "ある国に娘が\n猟師に連れられ\n森へと向かいました";
        }
        if (PageCnt == 1)
        {
            Serifu.text = "娘は猟師に追いかけられ\n森の奥へと\n逃げ込みました";
        }
        if (PageCnt == 2)
        {
            Serifu.text = "娘は森の奥で家を\n見つけました\n走り疲れてしまった娘は\nベッドで眠ってしまいました";
        }
        if (PageCnt == 3)
        {
            Serifu.text = "小人たちが家に帰ってきて\n娘はびっくりしました\n事情を話し娘は家事や掃除など\nするという代わりに家に置いてもらう約束をしました";
        }
        if (PageCnt == 4)
        {
            Serifu.text = "娘は小人たちと\n楽しい時間を過ごしました\n今日は山へ";
        }
        if (PageCnt == 5)
        {
            Serifu.text = "次の日は川の近くまで遊びに行き\n小人たちとはとっても仲良く\n暮らしていました";
        }
    }

    //本ページ値変更
    private IEnumerator BookPageChange(int Num)
    {
        if (Num == 1)
        {
            // The back arrow decrements first, so every check below sees the target spread (for
            // example 5 → 4).
            PageCnt--;

            // Sprite [1] is shown only for the 0.2 s flip. During that time both arrow colliders
            // are off, so a second click cannot change PageCnt mid-flip.
            BookPageSprite[0].renderer.enabled = (true);
            BookPageSprite[1].renderer.enabled = (true);
            BookBtnSprite[0].collider.enabled = false;
            BookBtnSprite[1].collider.enabled = false;

            yield return new WaitForSeconds(0.2f);

            BookBtnSprite[0].collider.enabled = true;
            BookBtnSprite[1].collider.enabled = true;


            if (PageCnt == 0)
            {
                // Back at the first spread, the left page is reset and the back arrow disabled,
                // while the forward arrow stays available.
                BookPageSprite[0].SetSprite("t_page_1");
                MyException.Disable(BookBtnSprite[0]);
                MyException.Enable(BookBtnSprite[1]);
            }

            if (PageCnt == 4)
            {
                // Leaving the last spread (5 → 4) hides sprite [2], which spread 5 showed, and
                // re-enables both arrows.
                BookPageSprite[2].renderer.enabled = (false);
                MyException.Enable(BookBtnSprite[0]);
                MyException.Enable(BookBtnSprite[1]);
            }

            BookPageSprite[1].renderer.enabled = (false);

            if (PageCnt == 0)
            {
                // Spread n normally shows t_page_(2n) on sprite [0] and t_page_(2n+1) on [3].
                // Spread 0 is the exception, using t_page_1 and t_page_0 instead.
                BookPageSprite[3].SetSprite("t_page_0");
            }
            if (PageCnt == 1)
            {
                BookPageSprite[0].SetSprite("t_page_2");
                BookPageSprite[3].SetSprite("t_page_3");
            }
            if (PageCnt == 2)
            {
                BookPageSprite[0].SetSprite("t_page_4");
                BookPageSprite[3].SetSprite("t_page_5");
            }
            if (PageCnt == 3)
            {
                BookPageSprite[0].SetSprite("t_page_6");
                BookPageSprite[3].SetSprite("t_page_7");
            }
            if (PageCnt == 4)
            {
                BookPageSprite[0].SetSprite("t_page_8");
                BookPageSprite[3].SetSprite("t_page_9");
                // Sprite [3] was hidden at spread 5, so it is made visible again here.
                BookPageSprite[3].renderer.enabled = true;
            }
        }

        else if (Num == 2)
        {
            // On the forward path, the left page [0] is updated before the flip delay and the
            // right page [3] only after it.
            PageCnt++;

            BookPageSprite[0].renderer.enabled = (true);

            if (PageCnt == 1)
            {
                BookPageSprite[0].SetSprite("t_page_2");
                // Leaving spread 0 re-enables the back arrow that Start disabled.
                MyException.Enable(BookBtnSprite[0]);
                MyException.Enable(BookBtnSprite[1]);
            }
            if (PageCnt == 2)
            {
                BookPageSprite[0].SetSprite("t_page_4");
            }
            if (PageCnt == 3)
            {
                BookPageSprite[0].SetSprite("t_page_6");
            }
            if (PageCnt == 4)
            {
                BookPageSprite[0].SetSprite("t_page_8");
            }


            BookPageSprite[1].renderer.enabled = (true);
            BookBtnSprite[0].collider.enabled = false;
            BookBtnSprite[1].collider.enabled = false;

            yield return new WaitForSeconds(0.2f);

            BookBtnSprite[0].collider.enabled = true;
            BookBtnSprite[1].collider.enabled = true;
            if (PageCnt == 5)
            {
                // Spread 5 is the end: the forward arrow is off, sprite [2] is shown, the right
                // page [3] is hidden, and the left page is set to t_page_10 below.
                MyException.Enable(BookBtnSprite[0]);
                MyException.Disable(BookBtnSprite[1]);
                BookPageSprite[2].renderer.enabled = (true);
                BookPageSprite[3].renderer.enabled = (false);
            }
            BookPageSprite[1].renderer.enabled = (false);

            if (PageCnt == 1)
            {
                BookPageSprite[3].SetSprite("t_page_3");
            }
            if (PageCnt == 2)
            {
                BookPageSprite[3].SetSprite("t_page_5");
            }
            if (PageCnt == 3)
            {
                BookPageSprite[3].SetSprite("t_page_7");
            }
            if (PageCnt == 4)
            {
                BookPageSprite[3].SetSprite("t_page_9");
            }
            if (PageCnt == 5)
            {
                BookPageSprite[0].SetSprite("t_page_10");
            }
        }
    }

    //戻るボタンを押下したとき
    public void BackBtnAction()
    {
    }

    //アイテムを使ったとき
    public void ItemUseFlgOff(string SpriteName)
    {
    }

    #region DoTween
    /**
	 * 与えられたスプライトをsecで指定した秒でアルファ値0にする
	 * マイナスに入った時点で処理を抜けて、コールバック関数を実行させる
	 * @param sprite 指定したいスプライト
	 * @param sec 指定したい秒
	 */
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, Action cb)
    {
        // Elapsed time grows by half of each frame's delta, so the fade takes about 2×sec real
        // seconds. Alpha is sec − aTime; with sec 1 it falls from near 1 to 0 or just below.
        float aTime = 0;
        while (aTime < sec)
        {
            aTime += (Time.deltaTime / 2);
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, (sec - aTime));
            yield return 0;
        }

        // The optional callback runs once, after the loop ends.
        if (cb != null) cb();
        yield return 0;
    }

    /**
	 * 与えられたスプライトをsecで指定した秒でアルファ値255にする
	 * @param sprite 指定したいスプライト
	 * @param sec 指定したい秒
	 */
    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, Action cb)
    {
        // Alpha is aTime/sec, rising from near 0 to 1 or just above. As in GoAlpha0, the
        // half-delta step makes the fade take about twice sec.
        float aTime = 0;

        while (aTime < sec)
        {

            aTime += (Time.deltaTime / 2);
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b,
                aTime / sec);
            yield return 0;
        }

        if (cb != null) cb();
        yield return 0;
    }
    #endregion
}
