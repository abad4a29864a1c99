/*
 * Runs one stage. After 0.5 s, an opening coroutine calls BM.SerifuUp and the CharacterManager
 * methods to show Shirayuki with an intro line. Selecting the st2_key item steps the flags
 * key_upflg and key_useflg through a cycle. Clicking the key hole while either flag is set
 * consumes the key and makes the shelf door and memo clickable. Clicking the memo image then
 * forwards OnMouseDown to ClearObj, and every gimmick name is logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerSt2 : MonoBehaviour
{
    //////////////////GameObject
    //調査メインの処理。
    public BtnManager BM;                                                //BtnManagerをBM
    public UiManager UM;
    public ItemManager IM;
    public CharacterManager CM;
    public GameObject ClearObj;
    public GameObject UpScreenCloseBtn;
    public GameObject BtnTap;
    public UILabel Serifu;                                                    //セリフ
    private int SerifuCnt;                                                //現在のセリフの番号格納
    public bool key_useflg;            //鍵専用(使用)
    public bool key_upflg;             //鍵専用(使用候補)
    public tk2dSprite KeyHole_sprt;
    public tk2dSprite TikaShelfDoor_sprt;
    public GameObject memo_obj;
    //////////////////

    private void Start()
    {
        StartCoroutine("_Start");
    }

    private IEnumerator _Start()
    {
        yield return new WaitForSeconds(0.5f);
        BM.SerifuUp("SerifuUp");
        CM.CharaUpOn("Shirayuki");
        CM.CharacterFaceChange("sirayuki_normal");
        CM.CharaNameChange("Shirayuki");
        Serifu.text = "書庫に隠し階段があるなんて\n知らなかったわ・・・\n誰も見てないし・・・行ってみようかな";
        // While the intro line is shown, the tap button is switched off and the close button on.
        BtnTap.SetActive(false);
        UpScreenCloseBtn.SetActive(true);
    }

    //セリフ変更
    public void SerifuChange()
    {

    }

    //アイテムを使ったとき
    private void UseItem(string SpriteName)
    {
        if (SpriteName == "st2_key")
        {
            // Repeated selections cycle (useflg, upflg) as (false,false) → (false,true) →
            // (true,true) → (false,false). Any other item name is ignored.
            if (!key_useflg && !key_upflg)
            {
                key_upflg = true;
            }
            else if (!key_useflg && key_upflg)
            {
                key_useflg = true;
            }
            else if (key_useflg && key_upflg)
            {
                key_useflg = false;
                key_upflg = false;
            }
        }
    }

    //ギミックをクリックしたとき
    private void GimmicAction(string GimmicName)
    {
        if (GimmicName == "BedRoomBook")
        {
            CM.CharaNameChange("Shirayuki");
            Serifu.text = "本がやぶれているわね・・・";
            UpScreenCloseBtn.SetActive(true);
        }

        if (GimmicName == "st2_key_hole")
        {
            // Either flag counts as holding the key, so one selection is enough to open the hole.
            if (key_upflg || key_useflg)
            {
                IM.UseItemViewDisable("st2_key");
                // The hole stops taking clicks, and the shelf door and memo become clickable only
                // from this point.
                KeyHole_sprt.collider.enabled = false;
                TikaShelfDoor_sprt.collider.enabled = true;
                memo_obj.collider.enabled = true;
                // Both flags are reset so the consumed key no longer counts as selected.
                key_upflg = false;
                key_useflg = false;
            }
        }
        //メモ画像
        else if (GimmicName == "memo_up")
        {
            // This branch belongs to the else of the key-hole check, so memo_up is tested only
            // when the name is not st2_key_hole.
            ClearObj.SendMessage("OnMouseDown");
        }
        Debug.Log(GimmicName);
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
        float aTime = 0;
        while (aTime < sec)
        {
            aTime += (Time.deltaTime / 2);
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, (sec - aTime));
            yield return 0;
        }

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
