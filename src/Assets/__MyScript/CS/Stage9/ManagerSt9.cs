/*
 * Runs stage 9's picture book and its puzzles. The book's spreads are flipped with the left and
 * right buttons, and tapping a page starts that page's dialogue in Serifu, which each tap then
 * moves forward. There is also a storage-room memo shown in an up-screen and a four-digit safe
 * keypad. GimmicAction takes a gimmick name as a string and sends it to page turning, dialogue
 * start, memo display, keypad digit changes or the code check. PageNumber, TotalPage and PageMng
 * are shared with the BookAction coroutine, while LR and SerifuCnt decide which branch
 * SerifuChange steps through.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt9 : MonoBehaviour {
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	public GameObject ClearObj,UpScreenCloseBtn,BtnTap;
	public UILabel Serifu; 
	private int SerifuCnt;
	/// <summary>
	/// There is one entry per spread, so PageNumber 0 to 7 indexes it, and each value is how many
	/// page images that spread uses.
	/// </summary>
	private int[] PageMng = new int[]{1,2,1,1,1,2,2,2};	//1または２使用するページ数を入力
	private int PageNumber;
	/// <summary>
	/// Holds the sum of PageMng[0..PageNumber], so it starts at PageMng[0] = 1; after one right
	/// turn it becomes 1 + PageMng[1] = 3.
	/// </summary>
	private int TotalPage=1;
	/// <summary>
	/// Set to true by the "BookPage1" gimmick and to false by "BookPage4", and SerifuChange uses it
	/// to pick which set of follow-up lines to show.
	/// </summary>
	public bool LR;
	public tk2dSpriteCollectionData Bg1_col,Stage1_col;
	public tk2dSprite[] Page_sprt;
	public tk2dSprite BookBtnLeft_sprt,BookBtnRight_sprt;
	/// <summary>
	/// Set while the storage memo up-screen is open, so that BackBtnAction knows to restore the
	/// storage view once.
	/// </summary>
	public bool memo_up;
	public tk2dSprite Memo2_sprt;//ベットルーム机の引き出し手前置いてある白い紙
	public GameObject[] Btn_Obj;//金庫テンキーのBtn
	public tk2dSprite[] Num_Sprt;//金庫テンキーの数字
	public tk2dSprite TenkeyOk_sprt;
	public bool open_box;
	/// <summary>
	/// Holds the current digit (0 to 9) of each of the four keypad slots, all starting at 0.
	/// </summary>
	private int[] BtnNum = new int[4];
	
		
	void Start () {
		// The book opens on spread 0, so there is nothing to turn back to yet.
		MyException.Disable(BookBtnLeft_sprt);
		StartCoroutine("_Start");
	}
	IEnumerator _Start () {
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// Each call increments SerifuCnt and shows the next line for the current PageNumber and LR.
	/// The final line hides BtnTap and shows the close button. Further calls still increment
	/// SerifuCnt but match no branch, so the text stays as it is.
	/// </summary>
	public void SerifuChange(){
		if(LR){
			if(PageNumber == 0){
				SerifuCnt ++;
				if(SerifuCnt == 1){
					Serifu.text = "私が生きていることに継母は腹を立てなんども殺しにきたが、小人たちのおかげで奇跡的に生き延びる事ができたの。";
				}else if(SerifuCnt == 2){
					Serifu.text = "だけどある日、老婆に化けた継母が私に毒リンゴを食べさせた。";
				}else if(SerifuCnt == 3){
					Serifu.text = "・・・食べた後のことは覚えていないけれど目を覚ましたらそこには王子様がいたわ。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 1){
				SerifuCnt ++;
				if(SerifuCnt == 1){
					Serifu.text = "これから難しいことも覚えていかなきゃならないけれど・・・王子様や家来の人たちもいるしきっと大丈夫よね！";	
				}else if(SerifuCnt == 2){
					Serifu.text = "明日はいよいよ結婚式。そして私が王妃になる日。";
				}else if(SerifuCnt == 3){
					Serifu.text = "胸がドキドキしてるわ・・・！";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 2){
				SerifuCnt ++;
				if(SerifuCnt == 1){
					Serifu.text = "もちろん小人たちも招かれていて私を見つけた途端、涙を流しちゃったの。";
				}else if(SerifuCnt == 2){
					Serifu.text = "わたしもつられて泣いちゃったけどすっごく嬉しかったわ。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 3){
				SerifuCnt ++;
				if(SerifuCnt == 1){
					Serifu.text = "もう継母に追われることもなくこうやってお城でまたこうやって暮らせるなんて・・・";
				}else if(SerifuCnt == 2){
					Serifu.text = "王子様も優しく、小人たちの居場所まで与えてくれたわ。";
				}else if(SerifuCnt == 3){
					Serifu.text = "こんなに優しい王子様に出会えて・・・本当によかった・・・。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 4){
				SerifuCnt ++;
				if(SerifuCnt == 1){
					Serifu.text = "いろんな人達と触れ合ったり、子供達とお話ししたりしたわ。";
				}else if(SerifuCnt == 2){
					Serifu.text = "子供達とお話していたらある噂を教えてくれたの。";
				}else if(SerifuCnt == 3){
					Serifu.text = "近所の女の人が行方不明になってるんだって・・・。";
				}else if(SerifuCnt == 4){
					Serifu.text = "子供が言っている噂だから私は気にしなかったわ。だってそんな話お城の方でも聞かなかったんだもの。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 5){
				SerifuCnt ++;
				if(SerifuCnt == 1){
					Serifu.text = "昨日出会った子供達とまたお話してみたらまた女の人が行方不明になったって・・・。";
				}else if(SerifuCnt == 2){
					Serifu.text = "街の警備に聞いてみると、最近、女性が行方不明になっているのは本当だった・・・。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 6){
				SerifuCnt ++;
				if(SerifuCnt == 1){
					Serifu.text = "今日は町の警備を強化するように指示をしていたわ。";
				}else if(SerifuCnt == 2){
					Serifu.text = "それから警備の人たちがいろんな情報を集め日が沈む頃に私たちに報告があった。";
				}else if(SerifuCnt == 3){
					Serifu.text = "行方不明になった女性二人は、若く私と同じくらいで";
				}else if(SerifuCnt == 4){
					Serifu.text = "最後に見た人の証言だと二人は最後お城付近に用があったということだった。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}
		}else if(!LR){
			// In this branch only spreads 1, 5 and 6 have follow-up lines, so taps on other
			// spreads leave the text unchanged.
			if(PageNumber == 1){
				SerifuCnt ++;
				if(SerifuCnt == 1){
					Serifu.text = "私も王子様も一目惚れして王子様は私を王妃として迎えてくれた。";	
				}else if(SerifuCnt == 2){
					Serifu.text = "私はびっくりして言葉が出なかったわ。";
				}else if(SerifuCnt == 3){
					Serifu.text = "そして数週間後に結婚式をあげる予定を立てたの。式の準備で明日からは大忙しだわ！";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 5){
				SerifuCnt ++;
				if(SerifuCnt == 1){
					Serifu.text = "いろんなお店が並んでいて、今日一日で見られないところも沢山あったわ。";
				}else if(SerifuCnt == 2){
					Serifu.text = "明日も城下町に出向くことになったんだけど明日は家来の人達と城下町に行く予定なの。";
				}else if(SerifuCnt == 3){
					Serifu.text = "王子様と一緒にいけないのは残念・・・。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 6){
				SerifuCnt ++;
				if(SerifuCnt == 1){
					// This is a single-line follow-up, so the first tap already ends the dialogue.
					Serifu.text = "王子様に明日から町の警備を強化するように伝えよう。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}
		}
	}
	void UseItem(string SpriteName){
	}
	
	void GimmicAction(string GimmicName)
	{
		// The current spread's page count is subtracted before PageNumber drops, which keeps
		// TotalPage equal to the sum up to the new spread. For example, from spread 1 (TotalPage
		// 3) this gives 3 - 2 = 1 at spread 0.
		if(GimmicName == "BookBtn_Left"){
			TotalPage -=PageMng[PageNumber];
			PageNumber --;
			if(PageNumber == 0){
				MyException.Disable(BookBtnLeft_sprt);
				MyException.Enable(BookBtnRight_sprt);
				StartCoroutine("BookAction");
			}else{
				// PageMng.Length-2 is 6, so stepping back from the last spread turns the right
				// button on again.
				if(PageNumber == PageMng.Length-2){
					MyException.Enable(BookBtnRight_sprt);
					StartCoroutine("BookAction");
				}else{
					StartCoroutine("BookAction");
				}
			}
		}else if(GimmicName == "BookBtn_Right"){
			// PageNumber is incremented first so that the new spread's count is the one added.
			PageNumber ++;
			TotalPage +=PageMng[PageNumber];
			if(PageNumber == 1){
				MyException.Enable(BookBtnLeft_sprt);
				StartCoroutine("BookAction");
			}else{
				// On the last spread (7) the right button is disabled.
				if(PageNumber == PageMng.Length-1){
					MyException.Disable(BookBtnRight_sprt);
					StartCoroutine("BookAction");
				}else{
					StartCoroutine("BookAction");
				}
			}
		}

		if(GimmicName == "BookPage1"){
			LR = true;
			// Resetting SerifuCnt makes the next SerifuChange call start from that page's first
			// follow-up line.
			SerifuCnt = 0;
			if(PageNumber == 0){
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "継母は私に嫉妬し猟師を使い私は森へと置き去りにされた。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 1){
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "数週間、結婚式の準備で大忙しだったわ。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 2){
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "今日、結婚式をあげたわ。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 3){
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "なんて幸せな日々。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 4){
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "王妃になった私は王子様と共に城下町に出向いたの。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 5){
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "今日は家来の人たちと城下町に出かけたの。でも昨日とは違ってなんだか変だったわ。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 6){
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "王子様も行方不明の話は知っていたみたい。それもそうよね。";
				BtnTap.SetActive(true);
			}
		}else if(GimmicName == "BookPage4"){
			LR = false;
			SerifuCnt = 0;
			if(PageNumber == 1){
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "小人が王子様が助けてくれたんだって私に教えてくれたわ。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 5){
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "子供達と話終わって王子様と城下町を見て歩いたわ。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 6){
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "犯人はまだ見つかってないみたい・・・。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 7){
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "早く事件が解決するといいな・・・。";
				UpScreenCloseBtn.SetActive(true);
			}
		}
		
		if(GimmicName == "BedRoomBook"){
			CM.CharaNameChange("Shirayuki");
			Serifu.text = string.Empty;
			UpScreenCloseBtn.SetActive(true);
		}
		//ベットルーム机の引き出し手前置いてある白い紙
		if(GimmicName == "DoorLeftClose"){
			Memo2_sprt.collider.enabled = true;
		}else if(GimmicName == "DoorLeftOpen"){
			Memo2_sprt.collider.enabled = false;
		}else if(GimmicName == "St9_Memo2"){
			CM.CharaNameChange("Shirayuki");
			Serifu.text = "何かのメモみたいね・・・\nどういう意味かしら・・・";
			UpScreenCloseBtn.SetActive(true);
		}
		//物置メモ
		if(GimmicName == "St9_Memo"){
			// Calls BackBtnOnMouseDown with the storage view first and then opens the memo
			// up-screen. Setting memo_up lets BackBtnAction bring back the storage view
			// afterwards.
			BM.BackBtnOnMouseDown("GardenMonooki");
			AudioController.Stop("閉じる音");
			BM.UpScreen("St9_Memo");
			CM.CharaNameChange("Shirayuki");
			Serifu.text = "何かのメモみたいね・・・\nどういう意味かしら・・・";
			UpScreenCloseBtn.SetActive(true);
			memo_up = true;
		}else if(GimmicName == "memo_up"){
			// Forwards a click to ClearObj through SendMessage("OnMouseDown").
			ClearObj.SendMessage("OnMouseDown");
		}
		
		//金庫テンキー
		if(GimmicName == "St9_Tenkey" ){
			// Before the correct code is entered this only shows a locked message; afterwards it
			// opens the box up-screen.
			if(!open_box){
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "鍵が掛かってるわ・・・\nどうすれば開くのかしら・・・";
				UpScreenCloseBtn.SetActive(true);
			}else if(open_box){
				BM.BackBtnOnMouseDown("St9_Tenkey");
				BM.UpScreen("St9_BoxUp");
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "メモがあるわ！";
				UpScreenCloseBtn.SetActive(true);
			}
		}
		//金庫テンキーのボタン
		if(GimmicName == "tenkey_btn1"){
			BtnChange(0);
		}else if(GimmicName == "tenkey_btn2"){
			BtnChange(1);
		}else if(GimmicName == "tenkey_btn3"){
			BtnChange(2);
		}else if(GimmicName == "tenkey_btn4"){
			BtnChange(3);
		}else if(GimmicName == "tenkey_ok"){
			NumCheck();
		}
		
		Debug.Log(GimmicName);
	}
	
	public void BackBtnAction(){
		// Acts only while memo_up is set and clears it, so later back presses do nothing here.
		if(memo_up){
			Serifu.text = "物置ね！\n何かないかしら？";
			BM.UpScreen("GardenMonooki");
			AudioController.Stop("アップ画面");
			memo_up = false;
		}
	}
	
	public void ItemUseFlgOff(string SpriteName){
	}
		
	//金庫テンキー　Num番目の数字を一つ進める
	void BtnChange(int Num){
		AudioController.Play("テンキー音");
		BtnNum[Num]++;
		// Digits wrap around, so tapping a slot that shows 9 gives 0 and the sprite "n_0".
		if(BtnNum[Num] == 10){BtnNum[Num] = 0;}
		Num_Sprt[Num].SetSprite("n_" + BtnNum[Num]);
	}
	//金庫テンキー判定
	void NumCheck(){
		// The code is accepted only when the slots read 3, 7, 0, 0 in that order.
		if(BtnNum[0] == 3 && BtnNum[1] == 7 && BtnNum[2] == 0 && BtnNum[3] == 0){
			AudioController.Play("箱がや戸棚の空いた音");
			Serifu.text = "正解みたいね！";
			// Every keypad button's collider and the OK collider are turned off, so the digits
			// can't be changed after the box opens.
			for(int a = 0;a < Btn_Obj.Length;a++){
				Btn_Obj[a].collider.enabled = false;
			}
			open_box = true;
			BM.BackBtnOnMouseDown("St9_Tenkey");
			BM.UpScreen("St9_BoxUp");
			TenkeyOk_sprt.collider.enabled = false;
		}else{
			Serifu.text = "違うみたいだわ・・・";
		}
	}
	//本のページめくり
	public IEnumerator BookAction(){
		// During the 0.1 s turn only Page_sprt[1] is shown, and the colliders of [0] and [3] are
		// off so pages can't be tapped mid-turn.
		Page_sprt[0].renderer.enabled = false;
		Page_sprt[1].renderer.enabled = true;
		Page_sprt[2].renderer.enabled = false;
		Page_sprt[3].renderer.enabled = false;
		Page_sprt[0].collider.enabled = false;
		Page_sprt[3].collider.enabled = false;
		yield return new WaitForSeconds(0.1f);
		// Spread 0 shows only [0] and spread 7 shows [2] and [3]. At spread 7 the [0] collider
		// stays off, and [3]'s collider is enabled by the block below because PageMng[7] is 2.
		if(PageNumber == 0){
			Page_sprt[0].renderer.enabled = true;
			Page_sprt[1].renderer.enabled = false;
			Page_sprt[0].collider.enabled = true;
		}else if(PageNumber == PageMng.Length-1){
			Page_sprt[1].renderer.enabled = false;
			Page_sprt[2].renderer.enabled = true;
			Page_sprt[3].renderer.enabled = true;
		}else{
			Page_sprt[0].renderer.enabled = true;
			Page_sprt[1].renderer.enabled = false;
			Page_sprt[3].renderer.enabled = true;
			Page_sprt[0].collider.enabled = true;
			Page_sprt[3].collider.enabled = true;
		}
		//ページ一枚の時と二枚分の時の画像処理	
		if(PageMng[PageNumber] == 1){
			Page_sprt[3].Collection = Bg1_col;
			Page_sprt[0].SetSprite("page_" + TotalPage);
			Page_sprt[3].SetSprite("bedroom_book_page");
			Page_sprt[3].transform.localScale = new Vector3(-1,Page_sprt[3].transform.localScale.y ,Page_sprt[3].transform.localScale.z);
			Page_sprt[3].collider.enabled = false;
		}else if(PageMng[PageNumber] == 2){
			Page_sprt[3].Collection = Stage1_col;
			Page_sprt[0].SetSprite("page_" + TotalPage);
			Page_sprt[3].SetSprite("page_" + (TotalPage-1));
			Page_sprt[3].transform.localScale = new Vector3(1,Page_sprt[3].transform.localScale.y ,Page_sprt[3].transform.localScale.z);
			Page_sprt[3].collider.enabled = true;
		}
	}
	/// <summary>
	/// aTime grows by half of each frame's time, so the fade lasts about 2 × sec seconds. Alpha is
	/// sec minus aTime, so with sec = 1 it falls from 1 to 0. The callback runs only after the loop
	/// ends.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite,float sec,System.Action cb){
		float aTime = 0f;
		while(aTime < sec){
			aTime += Time.deltaTime/2f;
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b ,sec - aTime);
			yield return 0;
		}
		if(cb != null)cb();//callBack必要に応じて呼び出す
		yield return 0;
	}
	/// <summary>
	/// Alpha is aTime/sec, rising from 0 over about 2 × sec seconds. Its last value is at least 1,
	/// because alpha is set after aTime reaches sec and before the loop test ends it.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite,float sec,System.Action cb){
		float aTime = 0f;
		while(aTime < sec){
			aTime += Time.deltaTime/2f;
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b ,aTime / sec);
			yield return 0;
		}
		if(cb != null)cb();//callBack必要に応じて呼び出す
		yield return 0;
	}
}
