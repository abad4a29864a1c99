/*
 * Runs one episode scene: a scripted opening talk, then a talk with a mirror that unlocks the
 * room, then a chain of item puzzles that ends at a hidden room which triggers the clear object.
 * Start opens the first talk. Each tap then advances SerifuChange, which uses the shared SerifuCnt
 * and whichever talk flag is set to pick the next line. UseItem keeps a pair of held-state flags
 * for each item. GimmicAction sends a tapped object's name to the handler that checks those flags
 * before it combines, splits or places items. The back button clears talk, screen and item flags
 * through BackBtnAction and ItemUseFlgOff.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 13話の管理マネージャー
/// </summary>
public class ManagerSt13 : MonoBehaviour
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
    public UISprite BtnTap;
    public UILabel Serifu;
    //セリフを喋るごとにカウント
    int SerifuCnt;
    //オープニング的な背景
    public tk2dSprite OpeningBg;
    //名前ラベルのオブジェクト
    public UILabel CharaNameLabel;
    //王子との会話が始まっているフラグ
    bool PrinceTalkFlg;
    //鏡との会話が始まっているフラグ
    bool MirrorTalkFlg;
    //鏡の会話が終了しているフラグ
    bool MirrorTalkOkFlg;
    /// <summary>
    /// Entries 0 and 1 are disabled at start and enabled again only on the last line of the mirror
    /// talk.
    /// </summary>
    public UISprite[] UIBtnSprite;
    //フラッシュバックの背景
    public tk2dSprite FlashBgSprite;
    public GameObject BedRoomBookObj;
    //ドライなど使用している状態を決めるフラグ
    bool DriverBaseUseFlg;
    /// <summary>
    /// Each held item has a Use/Up pair. UseItem moves the pair through not held, raised and in
    /// use, and the gimmic handlers treat either flag as holding the item.
    /// </summary>
    bool DriverBaseUpFlg;
    bool DriverUseFlg;
    bool DriverUpFlg;
    /// <summary>
    /// Records which face DriverUpSprite shows. When the driver and base are joined, true gives
    /// item 4 and false gives item 3.
    /// </summary>
    bool DriverChangeFlg;
    public tk2dSprite DriverUpSprite;
    bool PurasuDriverUseFlg;
    bool PurasuDriverUpFlg;
    bool MainasuDriverUseFlg;
    bool MainasuDriverUpFlg;
    /// <summary>
    /// Screw objects in raised and scene views, indexed 0 and 1 for the gimmics numbered 1 and 2.
    /// </summary>
    public GameObject[] MinasuUpObj;
    public GameObject[] MinasuSSOBj;
    public GameObject[] PurasuUpObj;
    public GameObject[] PurasuSSObj;
    /// <summary>
    /// Each array holds two objects that are disabled together once their matching plus and minus
    /// screws are both removed.
    /// </summary>
    public GameObject[] Kotei1Obj;
    public GameObject[] Kotei2Obj;
    public GameObject Item5Obj;
    public GameObject BookSSObj;
    public GameObject[] DeskObj;
    /// <summary>
    /// Set while the KoteiBookSS close-up is open, so the back button knows to return to
    /// GardenMonooki.
    /// </summary>
    bool BookUpFlg;
    bool KoteiBookUseFlg;
    bool KoteiBookUpFlg;
    public GameObject SyokoBookSSObj;
    public GameObject BookShelf4Obj;
    public GameObject BookShelfObj;
    public tk2dSprite SyokoTikaDoorSprite;
    public GameObject SyokoTikaObj;
    /// <summary>
    /// Record which of the two screws of each kind have been removed; KoteiCheck pairs them
    /// crosswise.
    /// </summary>
    bool[] MainasuFlg = new bool[2];
    bool[] PurasuFlg = new bool[2];
    public GameObject KobitoSSObj;

    //スタート時の処理
    void Start()
    {
        // The Kobito1 preference is saved as OK when the collectible is taken, so it stays hidden
        // on later plays.
        if (PlayerPrefs.GetString("Kobito1") == "OK")
        {
            KobitoSSObj.SetActive(false);
        }

        // The opening runs as a coroutine so it can wait before showing the first line.
        StartCoroutine(_Start());
    }

    IEnumerator _Start()
    {
        // Half-second pause before the talk panel opens.
        yield return new WaitForSeconds(0.5f);

        BM.SerifuUp("SerifuUp");

        // Sends later taps in SerifuChange to the opening conversation.
        PrinceTalkFlg = true;
        CM.CharaNameChange("Shirayuki");
        Serifu.text = "・・・・・・ん・・・";
        BtnTap.gameObject.SetActive(true);

        // The first two UI buttons stay disabled until the mirror conversation ends.
        MyException.Disable(UIBtnSprite[0]);
        MyException.Disable(UIBtnSprite[1]);
    }



    //アイテムを使用している状態はフラグに登録しておき，
    //使ってる状態でアイテムを押したら上げる状態に切り替える処理
    void UseItem(string SpriteName)
    {
        //#####################################################//

                                    //アイテム操作//

        if (SpriteName == "st13_driver_base")
        {
            //まだ使ってない＝上がってない時＝上げる状態へ
            if (!DriverBaseUseFlg && !DriverBaseUpFlg)
            {
                // Taps cycle the pair through not held, raised, in use and back to not held. For
                // example, three taps on the base give Up, then Up and Use, then both false. A
                // state with Use true but Up false is never produced here.
                DriverBaseUpFlg = true;
            }
            //使ってない＝上がっている時＝使ってる状態へ
            else if (!DriverBaseUseFlg && DriverBaseUpFlg)
            {
                DriverBaseUseFlg = true;
            }
            //使っている状態ならば上げてない状態へ戻す
            else if (DriverBaseUseFlg && DriverBaseUpFlg)
            {
                DriverBaseUseFlg = false;
                DriverBaseUpFlg = false;
            }
        }

        if (SpriteName == "st13_driver")
        {
            //まだ使ってない＝上がってない時＝上げる状態へ
            if (!DriverUseFlg && !DriverUpFlg)
            {
                DriverUpFlg = true;
            }
            //使ってない＝上がっている時＝使ってる状態へ
            else if (!DriverUseFlg && DriverUpFlg)
            {
                DriverUseFlg = true;
            }
            //使っている状態ならば上げてない状態へ戻す
            else if (DriverUseFlg && DriverUpFlg)
            {
                DriverUseFlg = false;
                DriverUpFlg = false;

            }
        }

        if (SpriteName == "st13_driver_purasu")
        {
            //まだ使ってない＝上がってない時＝上げる状態へ
            if (!PurasuDriverUseFlg && !PurasuDriverUpFlg)
            {
                PurasuDriverUpFlg = true;
            }
            //使ってない＝上がっている時＝使ってる状態へ
            else if (!PurasuDriverUseFlg && PurasuDriverUpFlg)
            {
                PurasuDriverUseFlg = true;
            }
            //使っている状態ならば上げてない状態へ戻す
            else if (PurasuDriverUseFlg && PurasuDriverUpFlg)
            {
                PurasuDriverUseFlg = false;
                PurasuDriverUpFlg = false;

            }
        }

        if (SpriteName == "st13_driver_mainasu")
        {
            //まだ使ってない＝上がってない時＝上げる状態へ
            if (!MainasuDriverUseFlg && !MainasuDriverUpFlg)
            {
                MainasuDriverUpFlg = true;
            }
            //使ってない＝上がっている時＝使ってる状態へ
            else if (!MainasuDriverUseFlg && MainasuDriverUpFlg)
            {
                MainasuDriverUseFlg = true;
            }
            //使っている状態ならば上げてない状態へ戻す
            else if (MainasuDriverUseFlg && MainasuDriverUpFlg)
            {
                MainasuDriverUseFlg = false;
                MainasuDriverUpFlg = false;

            }
        }

        // The book to place on the shelf. BookSetAction reads these flags.
        if (SpriteName == "st1_book")
        {
            //まだ使ってない＝上がってない時＝上げる状態へ
            if (!KoteiBookUseFlg && !KoteiBookUpFlg)
            {
                KoteiBookUpFlg = true;
            }
            //使ってない＝上がっている時＝使ってる状態へ
            else if (!KoteiBookUseFlg && KoteiBookUpFlg)
            {
                KoteiBookUseFlg = true;
            }
            //使っている状態ならば上げてない状態へ戻す
            else if (KoteiBookUseFlg && KoteiBookUpFlg)
            {
                KoteiBookUseFlg = false;
                KoteiBookUpFlg = false;
            }
        }

        //#####################################################//
    }

    //ギミック判定
    void GimmicAction(string GimmicName)
    {
        // Each name is compared in its own if, so only the handler whose name matches runs, and an
        // unknown name does nothing.
        if (GimmicName == "MirrorSS")
        {
            MirrorUpAction();
        }

        if (GimmicName == "BedRoomBook")
        {
            CM.CharaNameChange("Shirayuki");
            Serifu.text = "これが魔法の本ね！";
        }

        if (GimmicName == "BookPage4")
        {
            Serifu.text = "ある国に娘が\n猟師に連れられ\n森へと向かいました";
        }

        // DriverUp and DriverBaseUp are the two halves. Tapping one while the other is held joins
        // them.
        if (GimmicName == "DriverUp")
        {
            DriverChangeAction();
        }

        if (GimmicName == "DriverBaseUp")
        {
            DriverSetAction();
        }

        // Tapping a raised joined driver while holding it splits it back into items 1 and 2.
        if (GimmicName == "MainasuDriverUp")
        {
            DriverSeparate("mainasu");
        }

        if (GimmicName == "PurasuDriverUp")
        {
            DriverSeparate("purasu");
        }

        // Opens the book close-up; BookUpFlg lets BackBtnAction return to GardenMonooki.
        if (GimmicName == "KoteiBookSS")
        {
            BM.BackBtnOnMouseDown("GardenMonooki");
            BM.UpScreen("KoteiBookSS");
            Serifu.text = "どうしたら良いのかしら？";
            BookUpFlg = true;
        }

        // The numbers 1 and 2 become array indexes 0 and 1 inside the handlers.
        if (GimmicName == "Mainasu1Up")
        {
            MainasuOffAction(1);
        }

        if (GimmicName == "Mainasu2Up")
        {
            MainasuOffAction(2);
        }

        if (GimmicName == "Purasu1Up")
        {
            PurasuOffAction(1);
        }

        if (GimmicName == "Purasu2Up")
        {
            PurasuOffAction(2);
        }

        // Taking Item5 closes the book close-up and clears BookUpFlg so the back button no longer
        // changes screen.
        if (GimmicName == "Item5")
        {
            BM.BackBtnOnMouseDown("KoteiBookSS");
            BookSSObj.SetActive(false);
            BookUpFlg = false;
        }

        if (GimmicName == "BookShelf4")
        {
            StartCoroutine(BookSetAction());
        }

        if (GimmicName == "SyokoTikaDoor")
        {
            DoorOpenAction();
        }

        if (GimmicName == "SyokoTika")
        {
            // The room below the shelf forwards a mouse-down to ClearObj, which ends the episode.
            ClearObj.SendMessage("OnMouseDown");
        }
        if (GimmicName == "KobitoSS")
        {
            KobitoGet();
        }
    }

    void KobitoGet()
    {
        // Hides the collectible and saves it under Kobito1, so Start and BookSetAction keep it
        // hidden from now on, then shows the collection.
        KobitoSSObj.SetActive(false);
        PlayerPrefs.SetString("Kobito1", "OK");
        CM.CollectionOn();
    }

    void DoorOpenAction()
    {
        // The door's collider is turned off first so it can't be opened twice, then the sprite is
        // swapped and the room behind becomes tappable.
        SyokoTikaDoorSprite.collider.enabled = false;

        SyokoTikaDoorSprite.SetSprite("syoko_tika_door_open");

        SyokoTikaObj.collider.enabled = true;
    }

    IEnumerator BookSetAction()
    {
        // Runs only while st1_book is raised or in use; otherwise tapping the shelf does nothing.
        if (KoteiBookUseFlg || KoteiBookUpFlg)
        {
            // Removes the book from the item view and clears both flags so it is no longer held.
            IM.UseItemViewDisable("st1_book");

            KoteiBookUseFlg = false;
            KoteiBookUpFlg = false;
            SyokoBookSSObj.renderer.enabled = true;
            // The shelf collider goes off so the book can't be placed again during the slide.
            BookShelf4Obj.collider.enabled = false;

            yield return new WaitForSeconds(0.5f);

            // Slides the shelf to local x 150 over 0.5 s, keeping y and z. The collectible and the
            // door become reachable only after the tween completes.
            Go.to(BookShelfObj.transform, 0.5f, new GoTweenConfig()
                .localPosition(new Vector3(150, BookShelfObj.transform.localPosition.y, BookShelfObj.transform.localPosition.z), false)
                .onComplete(c =>
                {
                    if (PlayerPrefs.GetString("Kobito1") != "OK")
                    {
                        KobitoSSObj.SetActive(true);
                    }

                    SyokoTikaDoorSprite.collider.enabled = true;
                }));
        }
    }

    void MainasuOffAction(int Num)
    {
        // Requires the minus driver to be held. For example, Num 2 hides the index 1 objects and
        // sets MainasuFlg[1].
        if (MainasuDriverUseFlg || MainasuDriverUpFlg)
        {
            MinasuUpObj[Num - 1].SetActive(false);
            MinasuSSOBj[Num - 1].SetActive(false);

            MainasuFlg[Num - 1] = true;

            // Checked after every removal, because either kind of screw can complete a pair.
            KoteiCheck();
        }
    }

    void PurasuOffAction(int Num)
    {
        // Same as MainasuOffAction but needs the plus driver and updates the plus arrays.
        if (PurasuDriverUseFlg || PurasuDriverUpFlg)
        {
            PurasuUpObj[Num - 1].SetActive(false);
            PurasuSSObj[Num - 1].SetActive(false);

            PurasuFlg[Num - 1] = true;

            KoteiCheck();
        }
    }

    void KoteiCheck()
    {
        // Pairs cross over: plus 2 with minus 1 frees Kotei1, and plus 1 with minus 2 frees
        // Kotei2.
        if (PurasuFlg[1] && MainasuFlg[0])
        {
            MyException.Disable(Kotei1Obj[0]);
            MyException.Disable(Kotei1Obj[1]);
        }

        if (PurasuFlg[0] && MainasuFlg[1])
        {
            MyException.Disable(Kotei2Obj[0]);
            MyException.Disable(Kotei2Obj[1]);
        }

        // Reads the renderer of the first object in each pair, not the flags, so Item5 becomes
        // tappable only once both those renderers are off.
        if (!Kotei1Obj[0].renderer.enabled && !Kotei2Obj[0].renderer.enabled)
        {
            Item5Obj.collider.enabled = true;
        }
    }

    void DriverSeparate(string DriverName)
    {
        // Either branch clears the held joined driver from the item view and its flags, then gives
        // items 1 and 2 back.
        if (DriverName == "purasu")
        {
            IM.UseItemViewDisable("st13_driver_purasu");
            BM.BackBtnOnMouseDown("st13_driver_purasu");

            PurasuDriverUseFlg = false;
            PurasuDriverUpFlg = false;

            IM.ItemGet(1);
            IM.ItemGet(2);
        }

        if (DriverName == "mainasu")
        {
            IM.UseItemViewDisable("st13_driver_mainasu");
            BM.BackBtnOnMouseDown("st13_driver_mainasu");

            MainasuDriverUseFlg = false;
            MainasuDriverUpFlg = false;

            IM.ItemGet(1);
            IM.ItemGet(2);
        }
    }

    void DriverSetAction()
    {
        // Runs when the base is tapped while the driver is raised or in use. The result is item 4
        // if DriverChangeFlg is set, otherwise item 3, and both parts leave the item view with
        // their flags cleared.
        if (DriverUseFlg || DriverUpFlg)
        {
            if (DriverChangeFlg)
            {
                IM.ItemGet(4);
                IM.UseItemViewDisable("st13_driver");
                IM.UseItemViewDisable("st13_driver_base");

                DriverBaseUseFlg = false;
                DriverBaseUpFlg = false;
                DriverUseFlg = false;
                DriverUpFlg = false;

                BM.BackBtnOnMouseDown("st13_driver_base");
            }
            else if (!DriverChangeFlg)
            {
                IM.ItemGet(3);
                IM.UseItemViewDisable("st13_driver");
                IM.UseItemViewDisable("st13_driver_base");

                DriverBaseUseFlg = false;
                DriverBaseUpFlg = false;
                DriverUseFlg = false;
                DriverUpFlg = false;

                BM.BackBtnOnMouseDown("st13_driver_base");
            }
        }
    }

    void DriverChangeAction()
    {
        // With the base held, tapping the driver close-up joins the two with the same item choice
        // as DriverSetAction. Without the base, the tap only flips the sprite and the flag.
        if (DriverBaseUseFlg || DriverBaseUpFlg)
        {
            if (DriverChangeFlg)
            {
                IM.ItemGet(4);
                IM.UseItemViewDisable("st13_driver");
                IM.UseItemViewDisable("st13_driver_base");

                DriverBaseUseFlg = false;
                DriverBaseUpFlg = false;
                DriverUseFlg = false;
                DriverUpFlg = false;

                BM.BackBtnOnMouseDown("st13_driver");
            }
            else if (!DriverChangeFlg)
            {
                IM.ItemGet(3);
                IM.UseItemViewDisable("st13_driver");
                IM.UseItemViewDisable("st13_driver_base");

                DriverBaseUseFlg = false;
                DriverBaseUpFlg = false;
                DriverUseFlg = false;
                DriverUpFlg = false;

                BM.BackBtnOnMouseDown("st13_driver");
            }
        }
        else
        {
            // For example, the first tap shows the plus sprite and sets the flag, and the second
            // shows the minus sprite and clears it. An odd number of taps before joining gives
            // item 4.
            if (!DriverChangeFlg)
            {
                DriverUpSprite.SetSprite("st13_driver_pirasu_up");
                DriverChangeFlg = true;
            }
            else if (DriverChangeFlg)
            {
                DriverUpSprite.SetSprite("st13_driver_mainasu_ss");
                DriverChangeFlg = false;
            }
        }

    }

    void MirrorUpAction()
    {
        // MirrorTalkOkFlg is set on the last mirror line, so later taps on the mirror do nothing.
        if (!MirrorTalkOkFlg)
        {
            BM.BackBtnOnMouseDown("MirrorSS");

            BM.UpScreen("SerifuUp");

            CM.CharaUpOn("Shirayuki");
            CM.CharacterFaceChange("sirayuki_normal");
            CM.CharaUpOn("ShirayukiMirror");
            CM.CharacterFaceChange("mirror_smile");

            CM.CharaNameChange("ShirayukiMirror");
            Serifu.text = "うふふ、こんにちは\nお姫様";
            BtnTap.gameObject.SetActive(true);
            // The close button is hidden so the player must tap through the talk.
            UpScreenCloseBtn.SetActive(false);

            MirrorTalkFlg = true;
        }
    }

    /// <summary>
    /// 行ごとのセリフ
    /// </summary>
    public void SerifuChange()
    {

        // Both talks share SerifuCnt. Each tap adds one, and the if that matches the count sets
        // the name, face and text.
        if (PrinceTalkFlg)
        {
            SerifuCnt++;

            if (SerifuCnt == 1)
            {
                // Tap is blocked during the fade so the count can't move on before the prince
                // appears; the callback enables it again.
                MyException.Disable(BtnTap);

                // GoAlpha0 with sec 1 advances by half the frame time, so the background takes
                // about two seconds to vanish.
                StartCoroutine(GoAlpha0(OpeningBg, 1f, () =>
                {
                    CM.CharaUpOn("Shirayuki");
                    CM.CharacterFaceChange("sirayuki_normal");
                    CM.CharaUpOn("Prince");
                    CM.CharacterFaceChange("prince_normal");

                    CM.CharaNameChange("Prince");
                    Serifu.text = "あっ、姫・・・起こしちゃってごめん\n" +
                        "随分うなされてたみたいだったから・・・";
                    MyException.Enable(BtnTap);
                }));
            }

            if (SerifuCnt == 2)
            {
                Serifu.text = "恐い夢でも見たのかい？";
            }

            if (SerifuCnt == 3)
            {
                CM.CharaNameChange("Shirayuki");
                CM.CharacterFaceChange("sirayuki_komaru");
                Serifu.text = "（・・・・・・思い出せない・・・）";
            }

            if (SerifuCnt == 4)
            {
                Serifu.text = "（それにこの人さっき" +
                    "\nお医者様が王子様って・・・）";
            }

            if (SerifuCnt == 5)
            {
                Serifu.text = "多分・・・";
            }

            if (SerifuCnt == 6)
            {
                CM.CharacterFaceChange("sirayuki_normal");
                Serifu.text = "・・・あの、王子さ・・・";
            }

            if (SerifuCnt == 7)
            {
                // An empty name is used for sound lines that have no speaker.
                CharaNameLabel.text = string.Empty;
                Serifu.text = "・・・コンコン";
            }

            if (SerifuCnt == 8)
            {
                CharaNameLabel.text = "兵士";
                Serifu.text = "失礼します。\n王子様、お医者様がお話があるので、\n診療所まできて欲しいとの事です。";
            }

            if (SerifuCnt == 9)
            {
                CM.CharaNameChange("Prince");
                Serifu.text = "あぁ、分かった\nすぐに向かうよ";
            }

            if (SerifuCnt == 10)
            {
                CM.CharacterFaceChange("prince_smile");
                Serifu.text = "姫、絶対に安静にしておかないと駄目だよ\n" +
                    "頭の怪我が開いたら大変だからね";
            }

            if (SerifuCnt == 11)
            {
                Serifu.text = "それじゃ、行ってくるよ";

            }

            if (SerifuCnt == 12)
            {
                CM.CharaNameChange("Shirayuki");
                CM.CharacterFaceChange("sirayuki_komaru");
                Serifu.text = "あっ・・・";
            }

            if (SerifuCnt == 13)
            {
                CharaNameLabel.text = string.Empty;
                Serifu.text = "パタン";
                CM.CharaUpOff("Prince");
            }

            if (SerifuCnt == 14)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "（ここがどこなのか聞けなかったわ・・・）";
            }

            if (SerifuCnt == 15)
            {
                Serifu.text = "・・・王子様には悪いけど・・・\n" +
                    "私、お城に帰らないと\n母に怒られちゃうわ・・・";
            }

            if (SerifuCnt == 16)
            {
                CharaNameLabel.text = "？？？";
                Serifu.text = "・・・あら、お城に帰るのかしら\n" +
                    "止めた方が良いわよ？";
            }

            if (SerifuCnt == 17)
            {
                CM.CharaNameChange("Shirayuki");
                CM.CharacterFaceChange("sirayuki_surprise");
                Serifu.text = "誰・・・！？";
            }

            if (SerifuCnt == 18)
            {
                CharaNameLabel.text = "？？？";
                Serifu.text = "どこを見ているの？\nここよ、鏡よ";

                // At 18 the tap button hides and the counter returns to 0, so the mirror talk
                // counts from 1. PrinceTalkFlg stays set until BackBtnAction clears it.
                BtnTap.gameObject.SetActive(false);
                UpScreenCloseBtn.SetActive(true);

                SerifuCnt = 0;
            }
        }

        if (MirrorTalkFlg)
        {
            SerifuCnt++;

            if (SerifuCnt == 1)
            {
                CM.CharaNameChange("Shirayuki");
                CM.CharacterFaceChange("sirayuki_surprise");
                Serifu.text = "鏡の中の私が喋った・・・！？";
            }

            if (SerifuCnt == 2)
            {
                CM.CharacterFaceChange("mirror_normal");
                CM.CharaNameChange("ShirayukiMirror");
                Serifu.text = "私は魔法の鏡\n魔法ならこんなこと簡単に出来るわ";
            }

            if (SerifuCnt == 3)
            {
                CM.CharacterFaceChange("sirayuki_komaru");
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "そう・・・なの・・・\nあの・・・魔法の鏡さん\n" +
                    "さっき止めた方が良いって" +
                    "\nどういうこと？";
            }

            if (SerifuCnt == 4)
            {
                CM.CharacterFaceChange("mirror_smile");
                CM.CharaNameChange("ShirayukiMirror");
                Serifu.text = "教えてあげてもいいけど\nタダじゃ教えられないわ";
            }

            if (SerifuCnt == 5)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "じゃあ・・・\nどうしたら教えてくれるの・・・";
            }

            if (SerifuCnt == 6)
            {
                CM.CharacterFaceChange("mirror_normal");
                CM.CharaNameChange("ShirayukiMirror");
                Serifu.text = "そうねぇ・・・\n" +
                    "私のゲームに付き合ってくれたら教えてあげても良いわよ";
            }

            if (SerifuCnt == 7)
            {
                CM.CharacterFaceChange("sirayuki_normal");
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "ゲームに付き合うだけで良いの？";
            }

            if (SerifuCnt == 8)
            {
                CM.CharacterFaceChange("mirror_smile");
                CM.CharaNameChange("ShirayukiMirror");
                Serifu.text = "えぇ、隠した12枚の絵本の紙切れを" +
                    "\n見つけたら教えてあげる";
            }

            if (SerifuCnt == 9)
            {
                CM.CharacterFaceChange("sirayuki_komaru");
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "（こんなことしてる場合じゃないけど・・・" +
                    "\nさっきの言葉気になるし・・・)\n分かったわ";
            }

            if (SerifuCnt == 10)
            {
                CM.CharacterFaceChange("mirror_normal");
                CM.CharaNameChange("ShirayukiMirror");
                Serifu.text = "じゃあ今から魔法で隠すわね" +
                    "\n1枚見つけるたびに部屋に変化が起きるわ" +
                    "\nついでにある物を\n見つけると良い事があるわよ";

            }

            if (SerifuCnt == 11)
            {
                Serifu.text = "そーれ！";
                MyException.Disable(BtnTap);
                // The flash fades in with sec 1.5, about three seconds, then fades out. Tap stays
                // blocked until the fade-out callback.
                StartCoroutine(GoAlpha255(FlashBgSprite, 1.5f, () =>
                {
                    StartCoroutine(GoAlpha0(FlashBgSprite, 0.5f, () =>
                    {
                        MyException.Enable(BtnTap);
                    }));
                }));
            }

            if (SerifuCnt == 12)
            {
                CM.CharacterFaceChange("mirror_smile");
                Serifu.text = "それじゃあ、まずは隠し部屋を見つけてね" +
                    "\nそこにも紙を隠す事もあるから";
            }

            if (SerifuCnt == 13)
            {
                Serifu.text = "次からは絵本の紙を探して\n" +
                    "見つけた絵本の紙は\nベッドにある本に挟まるように\n" +
                    "魔法をかけてあるから";
            }

            if (SerifuCnt == 14)
            {
                Serifu.text = "それじゃ頑張ってね！";

                // On the last line the counter stays at 14, and MirrorTalkOkFlg keeps
                // MirrorUpAction from starting the talk again. The desk, bed book and UI buttons
                // become usable.
                BtnTap.gameObject.SetActive(false);
                UpScreenCloseBtn.SetActive(true);
                MyException.Enable(UIBtnSprite[0]);
                MyException.Enable(UIBtnSprite[1]);
                DeskObj[0].collider.enabled = true;
                DeskObj[1].collider.enabled = true;
                BedRoomBookObj.collider.enabled = true;
                MirrorTalkOkFlg = true;
            }
        }
    }

    //戻すボタンの状態を管理
    public void BackBtnAction()
    {
        // Clearing the talk flags stops SerifuChange from reacting to taps until a talk starts
        // again.
        if (PrinceTalkFlg)
        {
            PrinceTalkFlg = false;
        }

        if (MirrorTalkFlg)
        {
            MirrorTalkFlg = false;
        }

        // Returns from the book close-up to the GardenMonooki screen.
        if (BookUpFlg)
        {
            BookUpFlg = false;
            BM.UpScreen("GardenMonooki");
        }
    }

    //戻すボタンでアイテム機能も戻すフラグをオフにする処理
    public void ItemUseFlgOff(string SpriteName)
    {
        // Clears both flags for the named item, returning it to not held; names not listed are
        // ignored.
        if (SpriteName == "st13_driver_base")
        {
            DriverBaseUseFlg = false;
            DriverBaseUpFlg = false;
        }

        if (SpriteName == "st13_driver")
        {
            DriverUseFlg = false;
            DriverUpFlg = false;
        }
        if (SpriteName == "st13_driver_purasu")
        {
            PurasuDriverUseFlg = false;
            PurasuDriverUpFlg = false;
        }

        if (SpriteName == "st13_driver_mainasu")
        {
            MainasuDriverUseFlg = false;
            MainasuDriverUpFlg = false;
        }

        if (SpriteName == "st1_book")
        {
            KoteiBookUseFlg = false;
            KoteiBookUpFlg = false;
        }
    }

    /// <summary>
    /// 透明にしていくアニメーションを再生，
    /// sprite型と秒数，コールバックの処理を行う
    /// </summary>
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb)
    {
        // aTime grows by half the frame time, so the loop lasts about twice sec seconds. Alpha is
        // sec minus aTime, so with sec 1 it falls from 1 to about 0 while the colour channels are
        // kept.
        float aTime = 0;

        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;

            sprite.color = new Color(sprite.color.r,
                                       sprite.color.g,
                                       sprite.color.b,
                                       sec - aTime);
            // Waits one frame per step.
            yield return 0;
        }

        // The callback runs once after the loop ends; null is allowed.
        if (cb != null)
            cb();
        yield return 0;
    }

    /// <summary>
    /// 見えるようにしていくアニメーションを再生，
    /// sprite型と秒数，コールバック処理を行う
    /// </summary>
    public IEnumerator GoAlpha255(tk2dSprite sprite,float sec, System.Action cb)
    {
        // Alpha is aTime divided by sec, rising from 0 toward 1 for any sec. For example, sec 1.5
        // takes about three seconds.
        float aTime = 0;

        while (aTime < sec)
        {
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

    /// <summary>
    /// 白くしていくアニメーションを再生，
    /// sprite型と秒数，コールバックを行う
    /// </summary>
    public IEnumerator GoColor255(tk2dSprite sprite, float sec, System.Action cb)
    {
        // Sets r, g and b to aTime divided by sec, moving from black toward white over about twice
        // sec seconds while alpha is kept.
        float aTime = 0;

        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;

            sprite.color = new Color(aTime / sec, 
                                     aTime / sec, 
                                     aTime / sec, 
                                     sprite.color.a);
            yield return 0;
        }

        if (cb != null)
            cb();
        yield return 0;
    }

}
