/*
 * Runs one stage's story book, its two keypad lock and its close-up screens, with each tap routed
 * by name into GimmicAction. Book buttons move PageNumber and TotalPage, and then the BookAction
 * coroutine redraws the spread from those two values. A page tap sets LR and resets SerifuCnt, and
 * each later SerifuChange call shows the next line for that page and side. The flags memo_ss_up,
 * tenkey_up and box_up record which close-up is open, so that BackBtnAction can return to the
 * right screen. clear is set by a correct keypad answer and decides what the box tap opens.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt8 : MonoBehaviour
{
    // 外部スクリプトの参照
    public BtnManager  BM;
    public UiManager   UM;
    public ItemManager IM;
    public CharacterManager CM;
    public GameObject ClearObj;

    // 上ボタン
    public GameObject UpScreenCloseBtn;

    // Btn_Tap
    public GameObject BtnTap;

    // セリフ
    public UILabel Serifu;
    /// <summary>
    /// Number of lines already advanced on the current page; GimmicAction zeroes it before
    /// SerifuChange increments it.
    /// </summary>
    private int SerifuCnt = 0;

    // ページ番号
    private int PageNumber = 0;

    // ページ送りの数
    // 1 : 1枚
    // 2 : 2枚
    private int[] PageMng = new int[] { 1, 2, 1, 1, 1, 2, 2 };
    /// <summary>
    /// Running sprite number of the visible spread, equal to the sum of PageMng[0..PageNumber];
    /// starts at 1 because PageMng[0] is 1. On page 6 it is 1+2+1+1+1+2+2 = 10.
    /// </summary>
    private int TotalPage = 1;

    /// <summary>
    /// Set by the BookPage1 or BookPage4 tap so that SerifuChange picks that side's lines.
    /// </summary>
    public bool LR; //   true: left  false: right

    // ベッドルームの本
    public tk2dSpriteCollectionData Bg1_col;
    public tk2dSpriteCollectionData Stage1_col;
    public tk2dSprite[] Page_sprt;
    public tk2dSprite BookBtnLeft_sprt;
    public tk2dSprite BookBtnRight_sprt;

    // アップ画面が開かれているか
    public bool memo_ss_up;
    public bool tenkey_up;
    public bool box_up;
    public bool clear;

    // 数を変えるボタンたち
    public GameObject[] Btn_obj;

    // テンキーの数たち
    public tk2dSprite[] Num_sprt;
    // OKボタン
    public tk2dSprite OkBtn_sprt;
    // 入力結果
    private int[] BtnNum = new int[2];


    private void Start()
    {

        // The book opens on page 0, so there is nothing to turn back to.
        MyException.Disable(BookBtnLeft_sprt);

        StartCoroutine("_Start");
    }

    private IEnumerator _Start()
    {
        yield return new WaitForSeconds(0.5f);
    }

    // セリフ変更
    public void SerifuChange()
    {
        // ベッドルームの本
        if (LR)
        {
            // Each tap first increments SerifuCnt and then shows the matching line. A count past
            // the last line changes nothing.
            if (PageNumber == 0)
            {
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
                    // On the final line the tap button is hidden and the close button shown, which
                    // ends this page's dialogue.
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
            else if (PageNumber == 3)
            {
                SerifuCnt++;
                if (SerifuCnt == 1)
                {
                    Serifu.text = "もう継母に追われることもなくこうやってお城でまたこうやって暮らせるなんて・・・";
                }
                else if (SerifuCnt == 2)
                {
                    Serifu.text = "王子様も優しく、小人たちの居場所まで与えてくれたわ。";
                }
                else if (SerifuCnt == 3)
                {
                    Serifu.text = "こんなに優しい王子様に出会えて・・・本当によかった・・・。";
                    BtnTap.SetActive(false);
                    UpScreenCloseBtn.SetActive(true);
                }
            }
            else if (PageNumber == 4)
            {
                SerifuCnt++;
                if (SerifuCnt == 1)
                {
                    Serifu.text = "いろんな人達と触れ合ったり、子供達とお話ししたりしたわ。";
                }
                else if (SerifuCnt == 2)
                {
                    Serifu.text = "子供達とお話していたらある噂を教えてくれたの。";
                }
                else if (SerifuCnt == 3)
                {
                    Serifu.text = "近所の女の人が行方不明になってるんだって・・・。";
                }
                else if (SerifuCnt == 4)
                {
                    Serifu.text = "子供が言っている噂だから私は気にしなかったわ。だってそんな話お城の方でも聞かなかったんだもの。";
                    BtnTap.SetActive(false);
                    UpScreenCloseBtn.SetActive(true);
                }
            }
            else if (PageNumber == 5)
            {
                SerifuCnt++;
                if (SerifuCnt == 1)
                {
                    Serifu.text = "昨日出会った子供達とまたお話してみたらまた女の人が行方不明になったって・・・。";
                }
                else if (SerifuCnt == 2)
                {
                    Serifu.text = "街の警備に聞いてみると、最近、女性が行方不明になっているのは本当だった・・・。";
                    BtnTap.SetActive(false);
                    UpScreenCloseBtn.SetActive(true);
                }
            }
        }
        else if (!LR)
        {
            // Only pages 1, 5 and 6 have right-side lines; on other pages a tap only raises the
            // count.
            if (PageNumber == 1)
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
            else if (PageNumber == 5)
            {
                SerifuCnt++;
                if (SerifuCnt == 1)
                {
                    Serifu.text = "いろんなお店が並んでいて、今日一日で見られないところも沢山あったわ。";
                }
                else if (SerifuCnt == 2)
                {
                    Serifu.text = "明日も城下町に出向くことになったんだけど明日は家来の人達と城下町に行く予定なの。";
                }
                else if (SerifuCnt == 3)
                {
                    Serifu.text = "王子様と一緒にいけないのは残念・・・。";
                    BtnTap.SetActive(false);
                    UpScreenCloseBtn.SetActive(true);
                }
            }
            else if (PageNumber == 6)
            {
                SerifuCnt++;
                if (SerifuCnt == 1)
                {
                    Serifu.text = "王子様に明日から町の警備を強化するように伝えよう。";
                    BtnTap.SetActive(false);
                    UpScreenCloseBtn.SetActive(true);
                }
            }
        }
    }

    private void UseItem(string SpriteName)
    {
    }

    // ギミックたちの処理
    private void GimmicAction(string GimmicName)
    {
        if (GimmicName == "BookBtn_Left")
        {
            // Subtracts with the current index before decrementing, which undoes what the right
            // button added. For example, leaving page 1 takes 2 off TotalPage, 3 to 1.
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
            // Increments before adding, so the new page's leaf count is added. For example, from
            // page 0 it adds PageMng[1] = 2, and TotalPage goes from 1 to 3.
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

        if (GimmicName == "BookPage1")
        {
            LR = true;
            SerifuCnt = 0;
            if (PageNumber == 0)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "継母は私に嫉妬し猟師を使い私は森へと置き去りにされた。";

                // Shows the tap button so that the player can step through the following lines.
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
            else if (PageNumber == 3)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "なんて幸せな日々。";

                BtnTap.SetActive(true);
            }
            else if (PageNumber == 4)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "王妃になった私は王子様と共に城下町に出向いたの。";

                BtnTap.SetActive(true);
            }
            else if (PageNumber == 5)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "今日は家来の人たちと城下町に出かけたの。でも昨日とは違ってなんだか変だったわ。";

                BtnTap.SetActive(true);
            }
        }
        else if (GimmicName == "BookPage4")
        {
            // Right-hand page; SerifuChange takes its !LR branch.
            LR = false;
            SerifuCnt = 0;
            if (PageNumber == 1)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "小人が王子様が助けてくれたんだって私に教えてくれたわ。";

                BtnTap.SetActive(true);
            }
            else if (PageNumber == 5)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "子供達と話終わって王子様と城下町を見て歩いたわ。";

                BtnTap.SetActive(true);
            }
            else if (PageNumber == 6)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "犯人はまだ見つかってないみたい・・・。";

                BtnTap.SetActive(true);
            }
        }
        if (GimmicName == "BedRoomBook")
        {
            CM.CharaNameChange("Shirayuki");
            // The book view opens with no line, only the close button.
            Serifu.text = string.Empty;
            UpScreenCloseBtn.SetActive(true);
        }

		if (GimmicName == "memo_up") { 
			// Passes the tap on to ClearObj's own OnMouseDown handler.
			ClearObj.SendMessage ("OnMouseDown");
		} else if (GimmicName == "st8_box") {
			// Before the keypad is solved the box shows the keypad; after that it shows the opened
			// box with the memo. Each branch sets the flag that BackBtnAction later checks.
			if (!clear) {
				BM.BackBtnOnMouseDown("GardenMonooki");
				AudioController.Stop ("閉じる音");
				BM.UpScreen ("st8_box");
				CM.CharaNameChange ("Shirayuki");
				Serifu.text = "鍵が掛かってるわ・・・\nどうすれば開くのかしら・・・";
				UpScreenCloseBtn.SetActive (true);
				tenkey_up = true;
			} else if (clear) {
				BM.BackBtnOnMouseDown("GardenMonooki");
				AudioController.Stop ("閉じる音");
				BM.UpScreen ("box_up");
				CM.CharaNameChange ("Shirayuki");
				Serifu.text = "メモがあるわ！";
				UpScreenCloseBtn.SetActive (true);
				box_up = true;
			}
		}

		//テンキー
		if (GimmicName == "tenkey_btn1") { 
			BtnChange (0);
		} else if (GimmicName == "tenkey_btn2") {
			BtnChange(1);
		} else if (GimmicName == "tenkey_btn3") {
			BtnChange(2);
		} else if (GimmicName == "tenkey_btn4") {
			BtnChange(3);
		} else if (GimmicName == "tenkey_ok_btn") {
			NumCheck ();
		}

		// 戸棚
		if (GimmicName == "memo_ss_up") { 
			BM.BackBtnOnMouseDown("TableRightDw");
			AudioController.Stop ("閉じる音");
			BM.UpScreen ("memo_ss_up");
			CM.CharaNameChange ("Shirayuki");
			Serifu.text = "何かのメモみたいね・・・\nどういう意味かしら・・・";
			UpScreenCloseBtn.SetActive (true);
			// Marks the memo close-up as open, so that Back returns to TableRightDw.
			memo_ss_up = true;
		}

        Debug.Log(GimmicName);
    }

	/// <summary>
	/// Every flag that is set is handled in turn. Each returns its screen and line, stops the
	/// close-up sound and clears itself.
	/// </summary>
	public void BackBtnAction(){
		if (memo_ss_up) { 
			Serifu.text = "何かあるかしら・・・";
			BM.UpScreen ("TableRightDw");
			AudioController.Stop ("アップ画面");
			memo_ss_up = false;
		}

		if (tenkey_up) {
			Serifu.text = "物置ね！\n何かないかしら？";
			BM.UpScreen ("GardenMonooki");
			AudioController.Stop ("アップ画面");
			tenkey_up = false;
		}

		if (box_up) { 
			Serifu.text = "物置ね！\n何かないかしら？";
			BM.UpScreen ("GardenMonooki");
			AudioController.Stop ("アップ画面");
			box_up = false;
		}
	}

	public void ItemUseFlgOff(string SpriteName){
	}

	// 数字ボタンが押された時
	private void BtnChange(int Num)
	{
		AudioController.Play ("テンキー音");
		// Digits wrap from 9 back to 0, so repeated taps cycle 0 to 9. The sprite name is built
		// from the digit, such as "t_4".
		BtnNum[Num]++;
		if (BtnNum[Num] == 10)
		{
			BtnNum[Num] = 0;
		}
		Num_sprt[Num].SetSprite("t_" + BtnNum[Num]);
	}

	// 合ってるかどうか
	private void NumCheck()
	{
		// Accepted only when the first digit is 4 and the second is 2.
		if (BtnNum[0] == 4 && BtnNum[1] == 2)
		{
			AudioController.Play("箱がや戸棚の空いた音");
			Serifu.text = "正解みたいね！";
			// Disables the digit and OK colliders so that the solved keypad can no longer be
			// changed.
			for (int i = 0; i < Btn_obj.Length; i++)
			{
				Btn_obj[i].collider.enabled = false;
			}
			OkBtn_sprt.collider.enabled = false;

			BM.BackBtnOnMouseDown("st8_box");
			BM.UpScreen("box_up");
			// Moves straight to the opened box. tenkey_up is cleared and box_up set, so Back then
			// goes to GardenMonooki through the box_up branch.
			box_up = true;
			clear = true;
			tenkey_up = false;
		}
		else
		{
			Serifu.text = "違うみたいだわ・・・";
		}
	}

    // 本のページ送りのアニメーション
    public IEnumerator BookAction()
    {
        // Shows only the turning-page sprite and blocks taps on both pages for 0.1 s before the
        // final spread is drawn.
        Page_sprt[0].renderer.enabled = false;
        Page_sprt[1].renderer.enabled = true;
        Page_sprt[2].renderer.enabled = false;
        Page_sprt[3].renderer.enabled = false;

        Page_sprt[0].collider.enabled = false;
        Page_sprt[3].collider.enabled = false;

        yield return new WaitForSeconds(0.1f);

        // 1ページめ
        if (PageNumber == 0)
        {
            Page_sprt[0].renderer.enabled = true;
            Page_sprt[1].renderer.enabled = false;

            Page_sprt[0].collider.enabled = true;
        }
        // 最後のページ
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

        // 1枚だけか
        if (PageMng[PageNumber] == 1)
        {
            Page_sprt[3].Collection = Bg1_col;

            Page_sprt[0].SetSprite("page_" + TotalPage);
            Page_sprt[3].SetSprite("bedroom_book_page");

            Page_sprt[3].transform.localScale = new Vector3(-1, Page_sprt[3].transform.localScale.y, Page_sprt[3].transform.localScale.z);

            Page_sprt[3].collider.enabled = false;
        }
        // 2枚かどうか
        else if (PageMng[PageNumber] == 2)
        {
            Page_sprt[3].Collection = Stage1_col;

            Page_sprt[0].SetSprite("page_" + TotalPage);
            Page_sprt[3].SetSprite("page_" + (TotalPage - 1));

            Page_sprt[3].transform.localScale = new Vector3(1, Page_sprt[3].transform.localScale.y, Page_sprt[3].transform.localScale.z);

            Page_sprt[3].collider.enabled = true;
        }
    }

    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;
        while (aTime < sec)
        {
            // Time advances at half speed, so the fade lasts about 2*sec seconds. Alpha is sec
            // minus elapsed, so with sec = 1 it falls from about 1 to 0.
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
            yield return 0;
        }

        // The callback runs only after the loop ends, and only if one was given.
        if (cb != null)
        {
            cb();
        }
        yield return 0;
    }

    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;
            // Alpha is elapsed/sec, rising from 0 toward 1 over about 2*sec seconds because of the
            // halved delta; for example, with sec = 0.5 it takes about 1 s.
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
