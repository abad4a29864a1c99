/*
 * Runs a diary-reading and door-puzzle scene. On start it shows an opening line of dialogue. After
 * that, GimmicAction takes the name of a tapped object and acts on it: it pages the diary, shows
 * the first line for a page side, cycles tenkey digits or handles the door. Paging keeps
 * PageNumber and TotalPage in step and redraws the book in the BookAction coroutine. Each
 * SerifuChange call advances SerifuCnt and shows the next line for the current page and side.
 * Reaching the last spread sets read1_flg, so BackBtnAction starts the Event fade and the recall
 * dialogue, whose last step sets read2_flg for a second BackBtnAction pass.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ManagerSt12 : MonoBehaviour
{
    /// <summary>
    /// 各スクリプト取得
    /// </summary>
    public BtnManager BM;
    public UiManager UM;
    public ItemManager IM;
    public CharacterManager CM;
    public GameObject ClearObj;
    public GameObject UpScreenCloseBtn;
    public GameObject BtnTap;
    public UILabel Serifu;
    int SerifuCnt;
    /// <summary>
    /// Index into PageMng; the arrow buttons are enabled and disabled so that it stays between 0
    /// and PageMng.Length - 1, which is 10.
    /// </summary>
    int PageNumber;
    /// <summary>
    /// One entry per diary spread, 1 or 2, giving how many numbered page images that spread adds to
    /// TotalPage; BookAction also uses it to pick a one-page or two-page layout. The eleven entries
    /// sum to 17.
    /// </summary>
    int[] PageMng = { 1, 2, 1, 1, 1, 2, 2, 2, 2, 1, 2 };
    /// <summary>
    /// Running sum of PageMng from index 0 up to PageNumber, starting at PageMng[0] = 1; for
    /// example, stepping right from spread 0 to 1 adds PageMng[1] = 2, giving 3, and the last
    /// spread gives 17.
    /// </summary>
    int TotalPage = 1;
    /// <summary>
    /// Set true by a BookPage1 tap and false by a BookPage4 tap; SerifuChange uses it to choose
    /// which set of page lines to continue.
    /// </summary>
    public bool LR;
    public tk2dSpriteCollectionData Bg1_col, Stage1_col;
    public tk2dSprite[] Page_sprt;
    public tk2dSprite BookBtnLeft_sprt, BookBtnRight_sprt;
    public GameObject[] Btn_obj;
    /// <summary>
    /// Current digit of each of the four tenkey buttons, kept in 0..7 by BtnChange.
    /// </summary>
    int[] BtnNum = new int[4]; 
    public tk2dSprite[] Num_Sprt;
    public tk2dSprite Ok_sprt;
    public bool open_kamado;
    public GameObject TenkeySS_obj;
    public GameObject TargetSS_obj;
    /// <summary>
    /// Axe state cycled by UseItem; the door base takes hits while either flag is set.
    /// </summary>
    public bool ono_useflg, ono_upflg;
    /// <summary>
    /// Set once the door is broken; after that, tapping the door base forwards OnMouseDown to
    /// ClearObj instead of hitting.
    /// </summary>
    public bool DoorOpen_flg;
    public tk2dSprite[] kizu_sprt;
    public tk2dSprite Memo_sprt;
    public tk2dSprite Break_sprt;
    public tk2dSprite BgWhite_Sprt;
    public UISprite UIBtnRight, UIBtnLeft;
    public GameObject Base_sprt;
    public GameObject Kase1_sprt;
    public GameObject Kase2_sprt;
    public GameObject Back_sprt;
    /// <summary>
    /// Number of hits on the door so far; hits 0 to 3 reveal kizu_sprt[kizu], and the hit made when
    /// it is 4 breaks the door.
    /// </summary>
    public int kizu;
    /// <summary>
    /// Set when the last spread is reached while red_flg is false; BackBtnAction then starts Event.
    /// </summary>
    public bool read1_flg;
    /// <summary>
    /// Set at the end of the recall dialogue; BackBtnAction then starts Event2.
    /// </summary>
    public bool read2_flg;
    /// <summary>
    /// Set by Event so that reaching the last spread again does not set read1_flg a second time.
    /// </summary>
    public bool red_flg;
    /// <summary>
    /// While true, SerifuChange steps through the recall lines instead of the page-10 right-side
    /// lines.
    /// </summary>
    public bool serifu1_flg;

	/// <summary>
	/// The book starts at spread 0, so the left arrow is disabled; the UI arrows stay disabled
	/// until Event2 enables them.
	/// </summary>
	void Start () {
        StartCoroutine("_Start");
        MyException.Disable(BookBtnLeft_sprt);
        MyException.Disable(UIBtnRight);
        MyException.Disable(UIBtnLeft);
	}

    /// <summary>
    /// Waits half a second, then raises the dialogue panel with the character portrait and the
    /// opening line, and shows the close button.
    /// </summary>
    IEnumerator _Start()
    {
        yield return new WaitForSeconds(0.5f);
        BM.SerifuUp("SerifuUp");
        CM.CharaUpOn("Shirayuki");
        CM.CharacterFaceChange("sirayuki_smile");
        CM.CharaNameChange("Shirayuki");
        Serifu.text = "日記が全部揃ったわ！\n一応念のために日記を確認しないとね";
        UpScreenCloseBtn.SetActive(true);
    }

    //セリフ変更
    public void SerifuChange()
    {
        // Each branch increments SerifuCnt and then matches it against the line number. The final
        // line of a page hides BtnTap and shows UpScreenCloseBtn, which ends that page's sequence.
        // Counts past the final line match no branch, so the text stays unchanged.
        if (LR)
        {
            // Left-side (BookPage1) continuations, one block per spread from 0 to 9; each follows
            // the first line set by GimmicAction.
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
            else if (PageNumber == 6)
            {
                SerifuCnt++;
                if (SerifuCnt == 1)
                {
                    Serifu.text = "今日は町の警備を強化するように指示をしていたわ。";
                }
                else if (SerifuCnt == 2)
                {
                    Serifu.text = "それから警備の人たちがいろんな情報を集め日が沈む頃に私たちに報告があった。";
                }
                else if (SerifuCnt == 3)
                {
                    Serifu.text = "行方不明になった女性二人は、若く私と同じくらいで";
                }
                else if (SerifuCnt == 4)
                {
                    Serifu.text = "最後に見た人の証言だと二人は最後お城付近に用があったということだった。";
                    BtnTap.SetActive(false);
                    UpScreenCloseBtn.SetActive(true);
                }
            }
            else if (PageNumber == 7)
            {
                SerifuCnt++;
                if (SerifuCnt == 1)
                {
                    Serifu.text = "だけどまだ二人は見つかっていないみたい。一体どこに消えてしまったのかしら・・・。";
                }
                else if(SerifuCnt==2)
                {
                    Serifu.text = "それとなんだか王子様が機嫌が悪くなることが多くなったわ。";
                    BtnTap.SetActive(false);
                    UpScreenCloseBtn.SetActive(true);
                }
            }
            else if (PageNumber == 8)
            {
                SerifuCnt++;
                if (SerifuCnt == 1)
                {
                    Serifu.text = "書庫でよく見かけるけども何をしているか教えてはくれない・・・。";
                }
                else if (SerifuCnt == 2)
                {
                    Serifu.text = "行方不明になった二人の女性のことかしら・・・気になってくるわ・・・";
                }
                else if (SerifuCnt == 3)
                {
                    Serifu.text = "いつも深夜まで書庫に残っているし、私も何かお手伝い出来ないかな・・・。";
                    BtnTap.SetActive(false);
                    UpScreenCloseBtn.SetActive(true);
                }
            }
            else if (PageNumber == 9)
            {
                SerifuCnt++;
                if (SerifuCnt == 1)
                {
                    Serifu.text = "馬車の中での王子様の顔は前と同じに機嫌が悪くなっていた。";
                }
                else if (SerifuCnt == 2)
                {
                    Serifu.text = "舞踏会の会場に着くととてもにこやかに振舞って国の王様にご挨拶していたけど・・・";
                }
                else if (SerifuCnt == 3)
                {
                    Serifu.text = "待っている間、何か気にしているのか、そわそわしていたわ・・・。";
                    BtnTap.SetActive(false);
                    UpScreenCloseBtn.SetActive(true);
                }
            }
        }
        else if (!LR)
        {
            // Right-side (BookPage4) continuations exist only for spreads 1, 5, 6, 8 and 10; the
            // spread-7 right page is a single line that GimmicAction ends at once.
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
            else if (PageNumber == 8)
            {
                SerifuCnt++;
                if (SerifuCnt == 1)
                {
                    Serifu.text = "お医者様に見てもらったけども・・・特に異常も無いって・・・";
                }
                else if (SerifuCnt == 2)
                {
                    Serifu.text = "一体どうしちゃったのかしら・・・。";
                    BtnTap.SetActive(false);
                    UpScreenCloseBtn.SetActive(true);
                }
            }
            else if (PageNumber == 10&&!serifu1_flg)
            {
                // The !serifu1_flg guard keeps these lines from running while the recall sequence
                // is active, because both blocks increment SerifuCnt and would skip lines.
                SerifuCnt++;

                if (SerifuCnt == 1)
                {
                    Serifu.text = "いや・・・きっと行ってるに違いないわ。";
                }
                else if (SerifuCnt == 2)
                {
                    Serifu.text = "ここ最近毎日行っているんだもの。";
                }
                else if (SerifuCnt == 3)
                {
                    Serifu.text = "私も書庫に行ってみようっと・・・。";
                    BtnTap.SetActive(false);
                    UpScreenCloseBtn.SetActive(true);
                }
            }
        }
        // Checked on its own, outside the LR and page chain. After Event resets SerifuCnt to 0 and
        // sets this flag, four calls show the recall lines. The fourth clears the flag and sets
        // read2_flg, so the next BackBtnAction runs Event2.
        if (serifu1_flg)
        {
            SerifuCnt++;
            if (SerifuCnt == 1)
            {
                BM.SerifuUp("SerifuUp");
                CM.CharaUpOn("Shirayuki");
                CM.CharacterFaceChange("sirayuki_surprise");
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "母のこと・・・王子様のこと・・\nそして小人たち・・・\nどうして忘れちゃったんだろう・・・";
            }
            else if (SerifuCnt == 2)
            {
                BM.SerifuUp("SerifuUp");
                CM.CharaUpOn("Shirayuki");
                CM.CharacterFaceChange("sirayuki_surprise");
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "・・・でもどうしても日記の最後が\n思い出せない・・・\n書庫・・・階段・・・";
            }
            else if (SerifuCnt == 3)
            {
                BM.SerifuUp("SerifuUp");
                CM.CharaUpOn("Shirayuki");
                CM.CharacterFaceChange("sirayuki_surprise");
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "・・・扉・・・・・・";
            }
            else if (SerifuCnt == 4)
            {
                BM.SerifuUp("SerifuUp");
                CM.CharaUpOn("Shirayuki");
                CM.CharacterFaceChange("sirayuki_komaru");
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "・・・あの扉の奥にいけば\n思い出せるかしら・・・。";
                read2_flg = true;
                serifu1_flg = false;
                BtnTap.SetActive(false);
                UpScreenCloseBtn.SetActive(true);
            }
        }
    }

    //カメラでタッチしたものがアイテムだった場合
    void UseItem(string SpriteName)
    {
        // Each tap on the axe cycles the flags through three states: neither set, then only
        // ono_upflg, then both, then back to neither. The state with only ono_useflg set matches
        // no branch.
        if (SpriteName == "st12_ono")
        {
            if (!ono_useflg && !ono_upflg)
            {
                ono_upflg = true;
            }
            else if(!ono_useflg&&ono_upflg)
            {
                ono_useflg = true;
            }
            else if (ono_useflg && ono_upflg)
            {
                ono_useflg = false;
                ono_upflg = false;
            }
        }
    }

    void GimmicAction(string GimmicName)
    {
        if (GimmicName == "BookBtn_Left")//日記左ボタン
        {
            // Subtracts the current spread's count before stepping back, so TotalPage stays the
            // sum up to the new PageNumber; for example, at spread 1 with TotalPage 3 it subtracts
            // 2, giving 1 at spread 0.
            TotalPage -= PageMng[PageNumber];
            PageNumber--;
            // At spread 0 the left arrow is disabled; stepping back onto spread 9 (Length - 2)
            // means leaving the last spread, so the right arrow is enabled again.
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
        else if (GimmicName == "BookBtn_Right")//日記右ボタン
        {
            // Mirrors the left arrow: step first, then add the new spread's count. Arriving at
            // spread 10 disables the right arrow and sets read1_flg unless the recall has already
            // run.
            PageNumber++;
            TotalPage += PageMng[PageNumber];
            if (PageNumber == 1)
            {
                MyException.Enable(BookBtnLeft_sprt);
                StartCoroutine("BookAction");
            }
            else if (PageNumber == PageMng.Length - 1)
            {
                if (!red_flg)
                {
                    read1_flg = true;
                }
                MyException.Disable(BookBtnRight_sprt);
                StartCoroutine("BookAction");
            }
            else
            {
                StartCoroutine("BookAction");
            }
        }
        //日記
        if (GimmicName == "BookPage1")//1ページ目
        {
            // Left-page tap: sets the side, resets SerifuCnt and shows the first line for the
            // current spread. BtnTap is shown so that further taps can continue through
            // SerifuChange.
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
            else if (PageNumber == 6)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "王子様も行方不明の話は知っていたみたい。それもそうよね。";
                BtnTap.SetActive(true);
            }
            else if (PageNumber == 7)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "それから数週間、警備強化のおかげでこれ以上の行方不明の被害は出なかった。";
                BtnTap.SetActive(true);
            }
            else if (PageNumber == 8)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "最近王子様の姿を見ることが少なくなったわ。";
                BtnTap.SetActive(true);
            }
            else if (PageNumber == 9)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "今日は他の国との舞踏会に呼ばれ、王子様と出席した。";
                BtnTap.SetActive(true);
            }
        }
        else if (GimmicName == "BookPage4")//4ページ目
        {
            // Right-page tap, with lines only for spreads 1, 5, 6, 7, 8 and 10. Spread 7 shows the
            // close button instead of BtnTap, making it a single line. Spread 10 sets read1_flg
            // just as arriving by the right arrow does.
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
            else if (PageNumber == 7)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "早く事件が解決するといいな・・・。";
                UpScreenCloseBtn.SetActive(true);
            }
            else if (PageNumber == 8)
            {
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "独り言を呟いたり、食事もあんまり進んでないみたい・・・。";
                BtnTap.SetActive(true);
            }
            else if (PageNumber == 10)
            {
                if (!red_flg)
                {
                    read1_flg = true;
                }
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "楽しい舞踏会も終わって今日も王子様は書庫に行くのかしら。";
                BtnTap.SetActive(true);
            }
        }
        // Clears the dialogue text and offers only the close button.
        if (GimmicName == "BedRoomBook")//寝室の本
        {
            CM.CharaNameChange("Shirayuki");
            Serifu.text = "";
            UpScreenCloseBtn.SetActive(true);
        }
        if (GimmicName == "St12_Tenkey")//テンキー
        {
            CM.CharaNameChange("Shirayuki");
            Serifu.text = "鍵が掛かってるわ・・・\nどうすれば開くのかしら・・・";
            UpScreenCloseBtn.SetActive(true);
        }
        // The four tenkey buttons map to indices 0 to 3 of BtnNum and Num_Sprt.
        if (GimmicName == "tenkey_btn1")//テンキーボタン
        {
            BtnChange(0);
        }
        else if (GimmicName == "tenkey_btn2")
        {
            BtnChange(1);
        }
        else if (GimmicName == "tenkey_btn3")
        {
            BtnChange(2);
        }
        else if (GimmicName == "tenkey_btn4")
        {
            BtnChange(3);
        }
        else if (GimmicName == "tenkey_ok")//テンキーOKボタン
        {
            NumCheck();
        }
        if (GimmicName == "St12_Memo")//メモ
        {
            CM.CharaNameChange("Shirayuki");
            Serifu.text = "何かのメモみたいね・・・\nどういう意味かしら・・・";
            UpScreenCloseBtn.SetActive(true);
        }
        
        if (GimmicName == "TikaShelfDoor")//扉のカバー
        {
            // Each tap on the cover flips whether the memo's collider takes taps.
            if (!Memo_sprt.collider.enabled)
            {
                Memo_sprt.collider.enabled = true;
            }
            else if (Memo_sprt.collider.enabled)
            {
                Memo_sprt.collider.enabled = false;
            }
        }
        if (GimmicName == "TikaDoorBase")//扉
        {
            // Checked in order: a broken door leads on to ClearObj; otherwise a set axe flag makes
            // the tap a hit; with neither, the character says the door will not move.
            if (DoorOpen_flg)
            {
                ClearObj.SendMessage("OnMouseDown");
            }
            else if (ono_upflg || ono_useflg)
            {
                AudioController.Play("st12斧で扉壊す音");
                // The hit made when kizu is 4 hides kizu_sprt entries 0 to 4, the base and both
                // case sprites, then shows the broken sprite and sets DoorOpen_flg. This loop
                // reads five entries of kizu_sprt. Earlier hits each reveal one damage sprite, and
                // kizu increments after either case.
                if (kizu == 4)
                {
                    for (int i = 0; i <= kizu; i++)
                    {
                        kizu_sprt[i].renderer.enabled = false;
                        Base_sprt.renderer.enabled = false;
                        Kase1_sprt.renderer.enabled = false;
                        Kase2_sprt.renderer.enabled = false;
                        Break_sprt.renderer.enabled = true;
                        DoorOpen_flg = true;
                    }
                }
                else
                {
                    kizu_sprt[kizu].renderer.enabled = true;
                }
                kizu++;
            }
            else
            {
                BM.SerifuUp("SerifuUp");
                CM.CharaUpOn("Shirayuki");
                CM.CharacterFaceChange("sirayuki_komaru");
                CM.CharaNameChange("Shirayuki");
                Serifu.text = "動かないわ\n菅抜きを壊す道具を探さないと・・・";
                UpScreenCloseBtn.SetActive(true);
           
            }
        }
        // Logs each tapped object's name, including names that matched no branch.
        Debug.Log(GimmicName);
    }

    /// <summary>
    /// The two checks are independent. read1_flg starts the fade and recall in Event, and read2_flg
    /// calls StartStageSet(1) before Event2. Each coroutine clears its own flag, so one back press
    /// runs each event once.
    /// </summary>
    public void BackBtnAction()
    {
        if (read1_flg) 
        {
            StartCoroutine("Event");
        }
        if (read2_flg)
        {
            BM.StartStageSet(1);
            StartCoroutine("Event2");
        }
    }

    /// <summary>
    /// Accepts an item sprite name and does nothing with it.
    /// </summary>
    public void ItemUseFlgOff(string SpriteName)
    {

    }

    /// <summary>
    /// Plays the key sound and advances one digit with wraparound: 7 becomes 8 and is reset to 0.
    /// The digit sprite is named "t_" plus the value, for example "t_3".
    /// </summary>
    void BtnChange(int Num)
    {
        AudioController.Play("テンキー音");
        BtnNum[Num]++;
        if (BtnNum[Num] == 8)
        {
            BtnNum[Num] = 0;
        }
        Num_Sprt[Num].SetSprite("t_" + BtnNum[Num]);
    }
    /// <summary>
    /// Only the first three digits are compared, against 5, 6 and 7; the fourth button's value does
    /// not matter. A wrong entry changes only the text and keeps the digits as they are.
    /// </summary>
    void NumCheck()
    {
        if (BtnNum[0] == 5 && BtnNum[1] == 6 && BtnNum[2] == 7)
        {
            AudioController.Play("箱がや戸棚の空いた音");
            Serifu.text = "正解みたいね！";
            // On success, every tenkey button and the tenkey screen stop taking taps, and
            // TargetSS_obj becomes tappable.
            for (int i = 0; i < Btn_obj.Length;i++ )
            {
                Btn_obj[i].collider.enabled = false;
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
        // For 0.1 seconds only Page_sprt[1] is visible, and the left and right pages take no taps,
        // before the layout for the new spread is applied.
        Page_sprt[0].renderer.enabled = false;
        Page_sprt[1].renderer.enabled = true;
        Page_sprt[2].renderer.enabled = false;
        Page_sprt[3].renderer.enabled = false;
        Page_sprt[0].collider.enabled = false;
        Page_sprt[3].collider.enabled = false;
        yield return new WaitForSeconds(0.1f);
        // Spread 0 shows only the left page. The last spread hides the transition sprite and shows
        // the right page. Every other spread shows and enables both pages.
        if (PageNumber == 0)
        {
            Page_sprt[0].renderer.enabled = true;
            Page_sprt[1].renderer.enabled = false;
            Page_sprt[0].collider.enabled = true;
        }
        else if (PageNumber == PageMng.Length-1)
        {
            Page_sprt[1].renderer.enabled = false;
            Page_sprt[3].renderer.enabled = true;
        }
        else if (PageNumber == PageMng.Length-1 && PageMng[PageNumber] == 2)
        {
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
        // Single-count spread: the left page shows "page_" plus TotalPage. The right page uses
        // Bg1_col, shows the plain book page, is mirrored by an x scale of -1 and takes no taps.
        // For example, spread 2 has TotalPage 1+2+1 = 4, so it shows "page_4".
        if (PageMng[PageNumber] == 1)
        {
            Page_sprt[3].Collection = Bg1_col;
            Page_sprt[0].SetSprite("page_" + TotalPage);
            Page_sprt[3].SetSprite("bedroom_book_page");
            Page_sprt[3].transform.localScale = new Vector3(-1, Page_sprt[3].transform.localScale.y, Page_sprt[3].transform.localScale.z);
            Page_sprt[3].collider.enabled = false;
        }
        else if (PageMng[PageNumber] == 2)
        {
            // Two-count spread: the right page uses Stage1_col, shows page TotalPage - 1 and is
            // set back to an x scale of 1. For example, spread 1 with TotalPage 3 shows page_3 on
            // the left and page_2 on the right; at TotalPage 17 the left sprite is left unchanged.
            Page_sprt[3].Collection = Stage1_col;
            if (TotalPage != 17)
            {
                Page_sprt[0].SetSprite("page_" + TotalPage);
            }
            Page_sprt[3].SetSprite("page_" + (TotalPage - 1));
            Page_sprt[3].transform.localScale = new Vector3(1, Page_sprt[3].transform.localScale.y, Page_sprt[3].transform.localScale.z);
            Page_sprt[3].collider.enabled = true;
        }
    }

    /// <summary>
    /// aTime grows by half of each frame's time, so the loop lasts about 2 × sec seconds while
    /// alpha is set to sec - aTime. With sec 1, alpha falls from 1 toward 0 over about two seconds.
    /// The callback runs after the loop if one is given.
    /// </summary>
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, Action cb)
    {
        float aTime = 0f;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2f;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
            yield return 0;
        }
        if (cb != null)
            cb.Invoke();
        yield return 0;
    }

    public IEnumerator Event()
    {
        // With sec 2, GoAlpha255 takes about four seconds to reach full white, and GoAlpha0 then
        // takes about two seconds to clear it. The 6.5-second wait outlasts both before the
        // dialogue appears.
        StartCoroutine(GoAlpha255(BgWhite_Sprt, 2.0f, () =>
        {
            StartCoroutine(GoAlpha0(BgWhite_Sprt, 1f, () =>
            {
            }));
        }));
        yield return new WaitForSeconds(6.5f);
        // Resets SerifuCnt and sets serifu1_flg so that the next SerifuChange calls show the
        // recall lines. Clearing read1_flg and setting red_flg keeps this event from starting
        // again.
        SerifuCnt = 0;
        BM.SerifuUp("SerifuUp");
        CM.CharaUpOn("Shirayuki");
        CM.CharacterFaceChange("sirayuki_surprise");
        CM.CharaNameChange("Shirayuki");
        Serifu.text = "・・・・・・思い出したわ";
        serifu1_flg = true;
        read1_flg = false;
        red_flg = true;
        BtnTap.SetActive(true);
    }

    public IEnumerator Event2()
    {
        // Shows the door line after half a second, clears read2_flg so that later back presses
        // skip this event, and enables the UI arrows that were disabled in Start.
        yield return new WaitForSeconds(0.5f);
        BM.SerifuUp("SerifuUp");
        CM.CharaUpOn("Shirayuki");
        CM.CharacterFaceChange("sirayuki_komaru");
        CM.CharaNameChange("Shirayuki");
        Serifu.text = "動かないわ\n菅抜きを壊す道具を探さないと・・・";
        read2_flg = false;
        MyException.Enable(UIBtnRight);
        MyException.Enable(UIBtnLeft);
        UpScreenCloseBtn.SetActive(true);
    }

    /// <summary>
    /// Same timing as GoAlpha0, about 2 × sec seconds, but alpha is aTime / sec, rising from 0 to
    /// 1.
    /// </summary>
    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, Action cb)
    {
        float aTime = 0f;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2f;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
            yield return 0;
        }
        if (cb != null)
            cb.Invoke();
        yield return 0;
    }
}
