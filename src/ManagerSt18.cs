/*
 * Drives one scene's puzzles. Item use toggles bowl flags, clicks on named gimmicks go through
 * GimmicAction to small actions, and Update watches the device tilt. The flags form a chain: a
 * held bowl lets the barrel yield a water item, and the water bowl puts out the fire. Only after
 * that does tilting the device swap the dog for its raised view and show the memo. A picture book
 * pages through five spreads with a coroutine that swaps tk2d sprites, and the "Kobito3"
 * PlayerPrefs key keeps the collected figure hidden across sessions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerSt18 : MonoBehaviour
{
	//////////////////GameObject
	public BtnManager BM;                                                //BtnManagerをBM
    public UiManager UM;
    public ItemManager IM;
    public CharacterManager CM;
    public  GameObject ClearObj;
    public GameObject UpScreenCloseBtn;
    public GameObject BtnTap;
    public UILabel Serifu;                                                    //セリフ
	private int SerifuCnt;												//現在のセリフの番号格納
    public tk2dSprite[] BookPageSprite;
    /// <summary>
    /// The current book spread, starting at 0. BookPageChange moves it by one per call, and
    /// BookRead picks the text for values 0 to 4.
    /// </summary>
    private int PageCnt;
    public tk2dSprite[] BookBtnSprite;
    /// <summary>
    /// Each bowl's Use/Up pair is stepped by UseItem through three states: both false, then Up
    /// only, then both true, then back to both false.
    /// </summary>
    private bool BowlUseFlg;
    private bool BowlUpFlg;
    private bool WaterBowlUseFlg;
    private bool WaterBowlUpFlg;
    public GameObject BarrelUpObj;
    public GameObject BarrelFutaUpObj;
    private bool BarrelTalkFlg; //true 水を汲んだ後
    private bool FireOffFlg; //true 火を消したか？
    public tk2dSprite FireSprite;
    public tk2dSpriteAnimator FireAnime;
    public GameObject DogObj;
    public GameObject DogUpObj;
    public GameObject MemoObj;
    /// <summary>
    /// Set once the tilt in Update has fired, so the dog swap and memo reveal happen a single time.
    /// </summary>
    private bool MemoOkFlg;
    public GameObject[] FutaObj;
    public GameObject[] KobitoObj;
    //////////////////


    private void Start()
    {
        // A saved "OK" means the figure was collected in an earlier visit, so both of its objects
        // start hidden.
        if (PlayerPrefs.GetString("Kobito3") == "OK")
        {
            KobitoObj[0].SetActive(false);
            KobitoObj[1].SetActive(false);
        }

        // The book opens at spread 0, where there is no earlier page, so button 0 starts passed to
        // MyException.Disable.
        MyException.Disable(BookBtnSprite[0]);
    }


	//毎フレーム呼ばれる
	private void Update ()
	{
        // The tilt check runs only in stage state 1, before the memo is shown and after the fire
        // is out. A y acceleration above 0.2 triggers it.
        if (BM.StagetState == 1)
        {
            if (!MemoOkFlg)
            {
                if (FireOffFlg)
                {
                    if (Input.acceleration.y > 0.2f)
                    {
                        MemoOkFlg = true;
                        MyException.Disable(DogObj);
                        DogUpObj.SetActive(true);
                        MyException.Enable(MemoObj);
                    }
                }
            }
        }
	}

    //アイテムを使ったとき
    private void UseItem(string SpriteName)
    {
        ///////////////////////////////////////////////
        //bwo1
        if (SpriteName == "kitchen_1_bwol")
        {
            // Each call advances one step: both false sets Up, Up alone adds Use, and both true
            // clears both. Use true with Up false matches no branch and leaves the flags as they
            // are.
            if (!BowlUseFlg && !BowlUpFlg)
            {
                BowlUpFlg = true;
            }

            else if (!BowlUseFlg && BowlUpFlg)
            {
                BowlUseFlg = true;
            }

            else if (BowlUseFlg && BowlUpFlg)
            {
                BowlUseFlg = false;
                BowlUpFlg = false;
            }
        }
        // The same three-step cycle for the water bowl, read by FireOffAction.
        if (SpriteName == "st18_board_water")
        {
            if (!WaterBowlUseFlg && !WaterBowlUpFlg)
            {
                WaterBowlUpFlg = true;
            }

            else if (!WaterBowlUseFlg && WaterBowlUpFlg)
            {
                WaterBowlUseFlg = true;
            }

            else if (WaterBowlUseFlg && WaterBowlUpFlg)
            {
                WaterBowlUseFlg = false;
                WaterBowlUpFlg = false;
            }
        }
    }

    //ギミックをクリックしたとき
    private void GimmicAction(string GimmicName)
    {
        //メモ
        if (GimmicName == "Memo")
        {
            ClearObj.SendMessage("OnMouseDown");
        }

        //本 左
        if (GimmicName == "book_btn_left")
        {
            // 1 turns back and 2 turns forward. The coroutine keeps the flip sprite visible for
            // 0.2 s.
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

        //バレルの蓋
        if (GimmicName == "BarrelFutaUp")
        {
            BarrelFutaOpenAction();
        }

        //バレル
        if (GimmicName == "BarrelUp")
        {
            WaterGetAction();
        }

        //バレル見る
        if (GimmicName == "Barrel")
        {
            // The barrel line is spoken only after the lid has been opened, which is what sets
            // BarrelTalkFlg.
            if (BarrelTalkFlg)
            {
                Serifu.text = "何か書かれているわね";
            }
        }

        //炎
        if (GimmicName == "Fire")
        {
            FireOffAction();
        }

        //かまど
        if (GimmicName == "KitchenKamado")
        {
            if (FireOffFlg)
            {
                Serifu.text = "奥に何か文字が書いてあるわ！";
            }
        }

        //犬立ち絵
        if (GimmicName == "DogUp")
        {
            Serifu.text = "犬の置物の裏だわ！";
        }

        //床蓋開け
        if (GimmicName == "FloorFutaUp")
        {
            FutaOpenAction();
        }

        //小人
        if (GimmicName == "KobitoSS")
        {
            KobitoGet();
        }
    }

    //小人をゲット
    private void KobitoGet()
    {
        // Saving "Kobito3" here is what makes Start and FutaOpenAction keep the figure hidden on
        // later visits.
        KobitoObj[0].SetActive(false);
        KobitoObj[1].SetActive(false);
        BM.BackBtnOnMouseDown("DogUp");
        PlayerPrefs.SetString("Kobito3", "OK");
        CM.CollectionOn();
    }

    //床蓋開け
    private void FutaOpenAction()
    {
        MyException.Disable(FutaObj[0]);
        MyException.Disable(FutaObj[1]);

        // The figure appears under the floor lid only if it has not been saved as collected.
        if (PlayerPrefs.GetString("Kobito3") != "OK")
        {
            MyException.Enable(KobitoObj[0]);
            MyException.Enable(KobitoObj[1]);
        }
    }

    //火を消す
    private void FireOffAction()
    {
        // Either water-bowl flag is enough, so the water only needs to be held up. Both flags and
        // the item view are then cleared.
        if (WaterBowlUseFlg || WaterBowlUpFlg)
        {
            AudioController.Play("st18火を消す");
            WaterBowlUseFlg = false;
            WaterBowlUpFlg = false;
            IM.UseItemViewDisable("st18_board_water");
            // The collider goes off before the fade, so the fire cannot be clicked again while it
            // fades.
            FireSprite.collider.enabled = false;
            // With sec 1 the fade lasts about two seconds (see GoAlpha0). The animation stops and
            // the line appears only when the fade ends.
            StartCoroutine(GoAlpha0(FireSprite,1f,() =>
            {
                FireAnime.Stop();
                Serifu.text = "奥に何か文字が書いてあるわ！";
            }));
            // Set immediately rather than in the callback, so the kamado text and the tilt check
            // open as soon as the fade starts.
            FireOffFlg = true;
        }
    }

    //バレルから水をすくう
    private void WaterGetAction()
    {
        // Scooping needs the bowl held up or selected. Its flags and view are cleared, and item 2
        // is passed to IM.ItemGet.
        if (BowlUseFlg || BowlUpFlg)
        {
            BowlUseFlg = false;
            BowlUpFlg = false;
            IM.UseItemViewDisable("kitchen_1_bwol");
            IM.ItemGet(2);
            Serifu.text = "ボールに水をくんだわ";
        }
    }

    //バレルの蓋を開ける
    private void BarrelFutaOpenAction()
    {
        MyException.Disable(BarrelFutaUpObj);
        MyException.Enable(BarrelUpObj);
        BarrelTalkFlg = true;
        Serifu.text = "何か書かれているわね";
    }

    //本読む
    private void BookRead()
    {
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
    }

    //本ページ値変更
    private IEnumerator BookPageChange(int Num)
    {
        // BookPageSprite 0 and 3 hold a spread's pages, 1 shows only during the 0.2 s flip, and 2
        // shows only at spread 4. BookBtnSprite 0 acts as the back button and 1 as the forward
        // button.
        if (Num == 1)
        {
            PageCnt--;

            BookPageSprite[0].renderer.enabled = (true);
            BookPageSprite[1].renderer.enabled = (true);
            // Both button colliders stay off during the wait, so a second tap cannot start an
            // overlapping flip and move PageCnt twice.
            BookBtnSprite[0].collider.enabled = false;
            BookBtnSprite[1].collider.enabled = false;

            yield return new WaitForSeconds(0.2f);

            BookBtnSprite[0].collider.enabled = true;
            BookBtnSprite[1].collider.enabled = true;


            // For example, going back from 1 gives PageCnt 0. After the wait, sprite 0 becomes
            // t_page_1 and sprite 3 becomes t_page_0.
            if (PageCnt == 0)
            {
                BookPageSprite[0].SetSprite("t_page_1");
                MyException.Disable(BookBtnSprite[0]);
                MyException.Enable(BookBtnSprite[1]);
            }

            // Leaving spread 4 hides the sprite used only there and re-enables both buttons.
            if (PageCnt == 3)
            {
                BookPageSprite[2].renderer.enabled = (false);
                MyException.Enable(BookBtnSprite[0]);
                MyException.Enable(BookBtnSprite[1]);
            }

            BookPageSprite[1].renderer.enabled = (false);

            if (PageCnt == 0)
            {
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
                BookPageSprite[3].renderer.enabled = true;
            }
        }

        else if (Num == 2)
        {
            // Going forward, sprite 0 gets the new page before the flip and sprite 3 gets the
            // other page after it. For example, from 0 to 1, sprite 0 shows t_page_2 during the
            // flip and sprite 3 shows t_page_3 afterwards.
            PageCnt++;

            BookPageSprite[0].renderer.enabled = (true);

            if (PageCnt == 1)
            {
                BookPageSprite[0].SetSprite("t_page_2");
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


            BookPageSprite[1].renderer.enabled = (true);
            BookBtnSprite[0].collider.enabled = false;
            BookBtnSprite[1].collider.enabled = false;

            yield return new WaitForSeconds(0.2f);

            BookBtnSprite[0].collider.enabled = true;
            BookBtnSprite[1].collider.enabled = true;
            // At spread 4 the forward button is disabled, sprite 2 is shown, sprite 3 is hidden,
            // and sprite 0 gets t_page_8.
            if (PageCnt == 4)
            {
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
                BookPageSprite[0].SetSprite("t_page_8");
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
        // Clears a bowl's flag pair outright, unlike UseItem, which steps through the states.
        if (SpriteName == "kitchen_1_bwol")
        {
            BowlUseFlg = false;
            BowlUpFlg = false;
        }
        if (SpriteName == "st18_board_water")
        {
            WaterBowlUseFlg = false;
            WaterBowlUpFlg = false;
        }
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
        // aTime grows by half the frame time and alpha is sec minus aTime. With sec 1 at 60 fps,
        // each frame adds about 1/120, so the fade takes about 120 frames. The last frame can
        // leave alpha slightly below 0.
        float aTime = 0;
        while (aTime < sec)
        {
            aTime += (Time.deltaTime / 2);
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, (sec - aTime));
            yield return 0;
        }

        // The callback runs once, after the final alpha is set. A null callback is skipped.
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
        // Mirrors GoAlpha0: alpha is aTime divided by sec, so it rises toward 1 over about twice
        // sec in seconds. A sec of 0 skips the loop and only runs the callback.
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
