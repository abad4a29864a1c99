/*
 * Runs a rotation puzzle scene. Sixteen tiles each turn a quarter step per tap, and one exact set
 * of turn counts unlocks a shelf door. GimmicAction maps Puzzle1 to Puzzle16 onto BtnChange
 * indexes 0 to 15, and PuzzleCnt holds each tile's turns modulo 4. Once the puzzle is solved, each
 * door tap toggles a memo's collider, and tapping the memo forwards a mouse-down to ClearObj.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt14 : MonoBehaviour
{
    //各コンポーネントの取得
    //ボタンマネージャーとUIマネージャーとアイテムマネージャー
    //キャラクターマネージャー，ボタンやテキストのオブジェクト
    public BtnManager BM;
    public UiManager UM;
    public ItemManager IM;
    public CharacterManager CM;
    public GameObject ClearObj;
    public GameObject UpScreenCloseBtn;
    public GameObject BtnTap;
    public UILabel Serifu;
    //セリフを喋るごとにカウント
    int SerifuCnt;
    public tk2dSprite[] PuzzleSprite;
    public tk2dSprite[] PuzlzeSSSprite;
    /// <summary>
    /// Quarter turns per tile, 0 to 3; the index matches PuzzleSprite.
    /// </summary>
    int[] PuzzleCnt = new int[16];
    public GameObject PuzzleBaseSSObj;
    public GameObject TikaShelfDoorObj;
    public GameObject MemoSSObj;
    /// <summary>
    /// Tracks whether the memo is currently tappable; each door tap flips it.
    /// </summary>
    bool MemoFlg;
    //スタート時の処理
    void Start()
    {

    }

    void UseItem(string SpriteName)
    {

    }

    //ギミック判定
    void GimmicAction(string GimmicName)
    {
        if (GimmicName == "PuzzleSS")
        {
            CM.CharaNameChange("Shirayuki");
            Serifu.text = "どうすれば良いのかしら？";
        }

        // Gimmic names count from 1, tile indexes from 0.
        if (GimmicName == "Puzzle1")
        {
            BtnChange(0);
        }

        if (GimmicName == "Puzzle2")
        {
            BtnChange(1);
        }

        if (GimmicName == "Puzzle3")
        {
            BtnChange(2);
        }

        if (GimmicName == "Puzzle4")
        {
            BtnChange(3);
        }

        if (GimmicName == "Puzzle5")
        {
            BtnChange(4);
        }

        if (GimmicName == "Puzzle6")
        {
            BtnChange(5);
        }

        if (GimmicName == "Puzzle7")
        {
            BtnChange(6);
        }

        if (GimmicName == "Puzzle8")
        {
            BtnChange(7);
        }

        if (GimmicName == "Puzzle9")
        {
            BtnChange(8);
        }

        if (GimmicName == "Puzzle10")
        {
            BtnChange(9);
        }

        if (GimmicName == "Puzzle11")
        {
            BtnChange(10);
        }

        if (GimmicName == "Puzzle12")
        {
            BtnChange(11);
        }

        if (GimmicName == "Puzzle13")
        {
            BtnChange(12);
        }

        if (GimmicName == "Puzzle14")
        {
            BtnChange(13);
        }

        if (GimmicName == "Puzzle15")
        {
            BtnChange(14);
        }

        if (GimmicName == "Puzzle16")
        {
            BtnChange(15);
        }

        if (GimmicName == "TikaShelfDoor")
        {
            DoorOpenAction();
        }

        if (GimmicName == "Memo")
        {
            // Forwards a mouse-down to ClearObj, which ends the scene.
            ClearObj.SendMessage("OnMouseDown");
        }

        if (GimmicName == "BookPage4")
        {
            Serifu.text = "ある国に娘が\n猟師に連れられ\n森へと向かいました";
        }
    }

    void DoorOpenAction()
    {
        // Each door tap toggles, so tapping twice makes the memo untappable again.
        if (!MemoFlg)
        {
            MemoSSObj.collider.enabled = true;
            MemoFlg = true;
        }
        else if (MemoFlg)
        {
            MemoSSObj.collider.enabled = false;
            MemoFlg = false;
        }
    }

    void BtnChange(int Num)
    {
        // Returns to 0 after four taps, matching a full 360° turn.
        PuzzleCnt[Num]++;

        if (PuzzleCnt[Num] == 4)
        {
            PuzzleCnt[Num] = 0;
        }

        // Adds 90° to the current z angle on each tap, keeping the sprite in step with PuzzleCnt.
        PuzzleSprite[Num].transform.eulerAngles = 
            new Vector3(0, 0, PuzzleSprite[Num].transform.eulerAngles.z + 90);

        // Checked after every tap. For example, tile 1 needs two taps (180°), and tiles 11 and 14
        // need zero or four.
        if (PuzzleCnt[0] == 2 && PuzzleCnt[1] == 3 && PuzzleCnt[2] == 1 &&
            PuzzleCnt[3] == 3 && PuzzleCnt[4] == 3 && PuzzleCnt[5] == 2 &&
            PuzzleCnt[6] == 3 && PuzzleCnt[7] == 2 && PuzzleCnt[8] == 3 &&
            PuzzleCnt[9] == 2 && PuzzleCnt[10] == 0 && PuzzleCnt[11] == 3 &&
            PuzzleCnt[12] == 2 && PuzzleCnt[13] == 0 && PuzzleCnt[14] == 3 && 
            PuzzleCnt[15] == 1)
        {
            // After solving, all tiles and the puzzle close-up stop taking taps, so the counts
            // can't change any more.
            for (int i = 0; i < PuzzleSprite.Length; i++)
            {
                PuzzleSprite[i].collider.enabled = false;
            }

            Serifu.text = "正解みたいね！";

            PuzzleBaseSSObj.collider.enabled = false;
            TikaShelfDoorObj.collider.enabled = true;


        }


    }



    //戻すボタンの状態を管理
    public void BackBtnAction()
    {

    }

    public void ItemUseFlgOff(string SpriteName)
    {

    }

    /// <summary>
    /// 透明にしていくアニメーションを再生，
    /// sprite型と秒数，コールバックの処理を行う
    /// </summary>
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;

        while (aTime < sec)
        {
            // Half the frame time per step makes the fade last about twice sec seconds; alpha is
            // sec minus aTime.
            aTime += Time.deltaTime / 2;

            sprite.color = new Color(sprite.color.r,
                                       sprite.color.g,
                                       sprite.color.b,
                                       sec - aTime);
            yield return 0;
        }

        if (cb != null)
            cb();
        yield return 0;
    }

    /// <summary>
    /// 見えるようにしていくアニメーションを再生，
    /// sprite型と秒数，コールバック処理を行う
    /// </summary>
    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;

        while (aTime < sec)
        {
            // Alpha rises as aTime divided by sec, from 0 toward 1, over about twice sec seconds.
            aTime += Time.deltaTime / 2;

            sprite.color = new Color(sprite.color.r,
                                       sprite.color.g,
                                       sprite.color.b,
                                       aTime / sec);
            yield return 0;
        }

        if (cb != null)
            cb();
        yield return 0;
    }
}
