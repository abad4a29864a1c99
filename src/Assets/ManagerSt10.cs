/*
 * Runs one story stage as a picture book plus a small garden and lamp puzzle. Page-turn requests
 * move PageNumber and TotalPage, and the BookAction coroutine then redraws the book sprites from
 * them. Tapping a page sets LR and resets SerifuCnt, and each later SerifuChange call shows the
 * next line for that page and side. On the puzzle side, two wood pieces must be moved in order to
 * free the key, and the key flags set in UseItem decide whether the lamp opens or forwards a click
 * to ClearObj.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ManagerSt10 : MonoBehaviour {

	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;

	public GameObject ClearObj;
	public GameObject UpScreenCloseBtn,BtnTap;

	public UILabel Serifu;
	int SerifuCnt;
	/// <summary>
	/// Number of printed pages on each spread, indexed by PageNumber (9 spreads, so 0..8); 1 means
	/// a single page, and 2 means a left and right page.
	/// </summary>
	int[] PageMng = new int[]{1,2,1,1,1,2,2,2,2};
	/// <summary>
	/// Running sum of PageMng[0..PageNumber], which gives the printed number of the rightmost page
	/// on the current spread. At spread 0 it is 1; at spread 1 it is 1+2=3; at spread 2 it is
	/// 3+1=4.
	/// </summary>
	int TotalPage = 1;
	int PageNumber = 0;
	/// <summary>
	/// True after a tap on BookPage1 and false after a tap on BookPage4. It picks which set of
	/// lines SerifuChange continues.
	/// </summary>
	public bool LR;

	//本処理用
	public tk2dSpriteCollectionData Bg1_col,Stage1_col;
	public tk2dSprite[] Page_sprt;
	public tk2dSprite BookBtnLeft_sprt,BookBtnRight_sprt,Wood1_sprt,Wood2_sprt,Key_sprt,KeyHold_sprt;
	/// <summary>
	/// Key state used by UseItem and the lamp: up only means the key has been picked once, and use
	/// plus up means it has been picked twice. openflg is set once the lamp has been opened.
	/// </summary>
	public bool key_useflg,key_upflg,key_openflg;

	void Start () {
		// The book opens on spread 0, so there is no earlier spread to turn back to.
		MyException.Disable(BookBtnLeft_sprt);
		StartCoroutine("_Start");
	}

	IEnumerator _Start () {

		yield return new WaitForSeconds(0.5f);
	}

	#region Serifu
	public void SerifuChange()
	{
		if(LR)
		{
			if(PageNumber == 0)
			{
				SerifuCnt++;
				if(SerifuCnt == 1)
				{
					Serifu.text = "私が生きていることに継母は腹を立てなんども殺しにきたが、小人たちのおかげで奇跡的に生き延びる事ができたの。";
				}else if(SerifuCnt == 2)
				{
					Serifu.text = "だけどある日、老婆に化けた継母が私に毒リンゴを食べさせた。";
				}else if(SerifuCnt == 3)
				{
					Serifu.text = "・・・食べた後のことは覚えていないけれど目を覚ましたらそこには王子様がいたわ。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 1)
			{
				SerifuCnt++;
				if(SerifuCnt == 1)
				{
					Serifu.text = "これから難しいことも覚えていかなきゃならないけれど・・・王子様や家来の人たちもいるしきっと大丈夫よね！";
				}else if(SerifuCnt == 2)
				{
					Serifu.text = "明日はいよいよ結婚式。そして私が王妃になる日。";
				}else if(SerifuCnt == 3)
				{
					Serifu.text = "胸がドキドキしてるわ・・・！";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 2)
			{
				SerifuCnt++;
				if(SerifuCnt == 1)
				{
					Serifu.text = "もちろん小人たちも招かれていて私を見つけた途端、涙を流しちゃったの。";
				}else if(SerifuCnt == 2)
				{
					Serifu.text = "わたしもつられて泣いちゃったけどすっごく嬉しかったわ。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 3)
			{
				SerifuCnt++;
				if(SerifuCnt == 1)
				{
					Serifu.text = "もう継母に追われることもなくこうやってお城でまたこうやって暮らせるなんて・・・";
				}else if(SerifuCnt == 2)
				{
					Serifu.text = "王子様も優しく、小人たちの居場所まで与えてくれたわ。";
				}else if(SerifuCnt == 3)
				{
					Serifu.text = "こんなに優しい王子様に出会えて・・・本当によかった・・・。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 4)
			{
				SerifuCnt++;
				if(SerifuCnt == 1)
				{
					Serifu.text = "いろんな人達と触れ合ったり、子供達とお話ししたりしたわ。";
				}else if(SerifuCnt == 2)
				{
					Serifu.text = "子供達とお話していたらある噂を教えてくれたの。";
				}else if(SerifuCnt == 3)
				{
					Serifu.text = "近所の女の人が行方不明になってるんだって・・・。";
				}else if(SerifuCnt == 4)
				{
					Serifu.text = "子供が言っている噂だから私は気にしなかったわ。だってそんな話お城の方でも聞かなかったんだもの。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 5)
			{
				SerifuCnt++;
				if(SerifuCnt == 1)
				{
					Serifu.text = "昨日出会った子供達とまたお話してみたらまた女の人が行方不明になったって・・・。";
				}else if(SerifuCnt == 2)
				{
					Serifu.text = "街の警備に聞いてみると、最近、女性が行方不明になっているのは本当だった・・・。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 6)
			{
				SerifuCnt++;
				if(SerifuCnt == 1)
				{
					Serifu.text = "今日は町の警備を強化するように指示をしていたわ。";
				}else if(SerifuCnt == 2)
				{
					Serifu.text = "それから警備の人たちがいろんな情報を集め日が沈む頃に私たちに報告があった。";
				}else if(SerifuCnt == 3)
				{
					Serifu.text = "行方不明になった女性二人は、若く私と同じくらいで";
				}else if(SerifuCnt == 4)
				{
					Serifu.text = "最後に見た人の証言だと二人は最後お城付近に用があったということだった。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 7)
			{
				SerifuCnt++;
				if(SerifuCnt == 1)
				{
					Serifu.text = "だけどまだ二人は見つかっていないみたい。一体どこに消えてしまったのかしら・・・。";
				}else if(SerifuCnt == 2)
				{
					Serifu.text = "それとなんだか王子様が機嫌が悪くなることが多くなったわ。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}
		}else if(!LR)
		{
			if(PageNumber == 1)
			{
				SerifuCnt++;
				if(SerifuCnt == 1)
				{
					Serifu.text = "私も王子様も一目惚れして王子様は私を王妃として迎えてくれた。";
				}else if(SerifuCnt == 2)
				{
					Serifu.text = "私はびっくりして言葉が出なかったわ。";
				}else if(SerifuCnt == 3)
				{
					Serifu.text = "そして数週間後に結婚式をあげる予定を立てたの。式の準備で明日からは大忙しだわ！";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 5)
			{
				SerifuCnt++;
				if(SerifuCnt == 1)
				{
					Serifu.text = "いろんなお店が並んでいて、今日一日で見られないところも沢山あったわ。";
				}else if(SerifuCnt == 2)
				{
					Serifu.text = "明日も城下町に出向くことになったんだけど明日は家来の人達と城下町に行く予定なの。";
				}else if(SerifuCnt == 3)
				{
					Serifu.text = "王子様と一緒にいけないのは残念・・・。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 6)
			{
				SerifuCnt++;
				if(SerifuCnt == 1)
				{
					Serifu.text = "王子様に明日から町の警備を強化するように伝えよう。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}else if(PageNumber == 8)
			{
				SerifuCnt++;
				if(SerifuCnt == 1)
				{
					Serifu.text = "お医者様に見てもらったけども・・・特に異常も無いって・・・";
				}else if(SerifuCnt == 2)
				{
					Serifu.text = "一体どうしちゃったのかしら・・・。";
					BtnTap.SetActive(false);
					UpScreenCloseBtn.SetActive(true);
				}
			}
		}
	}
	#endregion

	#region UseItem

	void UseItem(string SpriteName)
	{
		// Each pick of the key item steps it through a cycle: none to up, up to use, and use plus
		// up back to none. If use is true while up is false, nothing changes.
		if(SpriteName == "st2_key")
		{
			if(!key_useflg && !key_upflg)
			{
				key_upflg = true;
			}else if(!key_useflg && key_upflg)
			{
				key_useflg = true;

			}else if(key_useflg && key_upflg)
			{
				key_useflg = false;
				key_upflg = false;
			}
		}
	}

	#endregion

	#region Action

	void GimmicAction(string GimmicName)
	{
		// The total is reduced by the current spread's count before the index moves back, which
		// keeps TotalPage equal to the sum up to the new index. Only the enabled or disabled state
		// of the book buttons keeps PageNumber inside 0..8, because this method has no bounds
		// check.
		if(GimmicName == "BookBtn_Left")
		{
			TotalPage -= PageMng[PageNumber];
			PageNumber --;

			if(PageNumber == 0)
			{
				MyException.Disable(BookBtnLeft_sprt);
				MyException.Enable(BookBtnRight_sprt);
				StartCoroutine("BookAction");
			}else if(PageNumber == PageMng.Length - 2)
			{
				MyException.Enable(BookBtnRight_sprt);
				StartCoroutine("BookAction");
			}else{
				StartCoroutine("BookAction");
			}


		}else if(GimmicName == "BookBtn_Right")
		{
			// Here the order is reversed from the left button: the index moves first, then the new
			// spread's count is added. For example, going from 0 to 1 adds PageMng[1]=2, which
			// gives TotalPage 3.
			PageNumber ++;
			TotalPage += PageMng[PageNumber];
			if(PageNumber == 1)
			{
				MyException.Enable(BookBtnLeft_sprt);
				StartCoroutine("BookAction");
			}else if(PageNumber == PageMng.Length - 1)
			{
				MyException.Disable(BookBtnRight_sprt);
				StartCoroutine("BookAction");
			}else{
				StartCoroutine("BookAction");
			}
		}

		if(GimmicName == "BookPage1")
		{
			// Starts a new line sequence for this page. Spreads without a case here keep the old
			// text, yet later SerifuChange calls still use LR = true.
			LR = true;
			SerifuCnt = 0;

			if (PageNumber == 0) {
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "継母は私に嫉妬し猟師を使い私は森へと置き去りにされた。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 1)
			{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "数週間、結婚式の準備で大忙しだったわ。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 2)
			{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "今日、結婚式をあげたわ。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 3)
			{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "なんて幸せな日々。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 4)
			{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "王妃になった私は王子様と共に城下町に出向いたの。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 5)
			{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "今日は家来の人たちと城下町に出かけたの。でも昨日とは違ってなんだか変だったわ。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 6)
			{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "王子様も行方不明の話は知っていたみたい。それもそうよね。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 7)
			{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "それから数週間、警備強化のおかげでこれ以上の行方不明の被害は出なかった。";
				BtnTap.SetActive(true);
			}

		}else if(GimmicName == "BookPage4")
		{
			LR = false;
			SerifuCnt = 0;

			if(PageNumber == 1)
			{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "小人が王子様が助けてくれたんだって私に教えてくれたわ。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 5)
			{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "子供達と話終わって王子様と城下町を見て歩いたわ。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 6)
			{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "犯人はまだ見つかってないみたい・・・。";
				BtnTap.SetActive(true);
			}else if(PageNumber == 7)
			{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "早く事件が解決するといいな・・・。";
				// On spread 7 the close button appears at once, with no tap-through lines.
				UpScreenCloseBtn.SetActive(true);
			}else if(PageNumber == 8)
			{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "独り言を呟いたり、食事もあんまり進んでないみたい・・・。";
				BtnTap.SetActive(true);
			}
		}

		if(GimmicName == "BedRoomBook")
		{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "";
				UpScreenCloseBtn.SetActive(true);
		}

		if(GimmicName == "St10_Memo")
		{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "何かのメモみたいね・・・\nどういう意味かしら・・・";
				UpScreenCloseBtn.SetActive(true);
		}else if(GimmicName == "GardenMonookiWood1")
		{
			StartCoroutine("St10_WoodMove1");
		}else if(GimmicName == "GardenMonookiWood2")
		{
			StartCoroutine("St10_WoodMove2");
			// The second wood piece can be used only once; its collider comes back only through a
			// fresh St10_WoodMove1 completion.
			Wood2_sprt.collider.enabled = false;
		}else if(GimmicName == "Item1")
		{
			// Stops the key from being taken again after its first pickup.
			Key_sprt.collider.enabled = false;
		}

		if(GimmicName == "st10_lamp_close")
		{
			// The first tap with the key picked at least once opens the lamp and uses up the key.
			// Later taps pass the click on to ClearObj as OnMouseDown instead.
			if(!key_openflg)
			{
				if(key_upflg || key_useflg)
				{
					KeyHold_sprt.SetSprite("st10_lamp_open");
					IM.UseItemViewDisable("st2_key");
					key_upflg = false;
					key_useflg = false;
					key_openflg = true;
					Debug.Log(key_useflg);
				}

			}else{
			this.ClearObj.SendMessage("OnMouseDown");
			}
		}

		Debug.Log (GimmicName);

	}

	public void BackBtnAction()
	{

	}

	public void ItemUseFlgOff(string SpriteName)
	{
	}

	
	#endregion

	#region IEnumerator

	/// <summary>
	/// Draws a brief turning frame by showing only page sprite 1 for 0.1 seconds, then restores the
	/// layout for the current spread. Spread 0 shows only sprite 0; the last spread shows sprites 2
	/// and 3; all others show 0 and 3. After that, PageMng picks the contents of sprite 3.
	/// </summary>
	public IEnumerator BookAction()
	{
		Page_sprt[0].renderer.enabled = false;
		Page_sprt[1].renderer.enabled = true;
		Page_sprt[2].renderer.enabled = false;
		Page_sprt[3].renderer.enabled = false;


		Page_sprt[0].collider.enabled = false;
		Page_sprt[3].collider.enabled = false;

		yield return new WaitForSeconds(0.1f);

		if(PageNumber == 0)
		{
			Page_sprt[0].renderer.enabled = true;
			Page_sprt[1].renderer.enabled = false;
			Page_sprt[0].collider.enabled = true;

		}else if(PageNumber == PageMng.Length -1)
		{
			Page_sprt[1].renderer.enabled = false;
			Page_sprt[2].renderer.enabled = true;
			Page_sprt[3].renderer.enabled = true;
		}else if(PageNumber == PageMng.Length -1 && PageMng[PageNumber] == 2)
		{
			Page_sprt[2].renderer.enabled = true;
			Page_sprt[3].renderer.enabled = true;
			Page_sprt[3].collider.enabled = true;
		}else{
			Page_sprt[0].renderer.enabled = true;
			Page_sprt[1].renderer.enabled = false;
			Page_sprt[3].renderer.enabled = true;
			Page_sprt[0].collider.enabled = true;
			Page_sprt[3].collider.enabled = true;
		}

		// On a one-page spread, sprite 3 shows the mirrored bedroom_book_page art, and its
		// collider is turned off. On a two-page spread, it shows the page before TotalPage and can
		// be tapped. For example, on spread 1 (TotalPage 3), sprite 0 shows page_3 and sprite 3
		// shows page_2.
		if(PageMng[PageNumber] == 1)
		{
			Page_sprt[3].Collection = Bg1_col;
			Page_sprt[0].SetSprite("page_" + TotalPage);
			Page_sprt[3].SetSprite("bedroom_book_page");
			Page_sprt[3].transform.localScale = new Vector3(-1,Page_sprt[3].transform.localScale.y,Page_sprt[3].transform.localScale.z);

			Page_sprt[3].collider.enabled = false;
		}else if(PageMng[PageNumber] == 2)
		{
			Page_sprt[3].Collection = Stage1_col;
			Page_sprt[0].SetSprite("page_" + TotalPage.ToString() );
			Page_sprt[3].SetSprite("page_" + (TotalPage - 1).ToString() );
			Page_sprt[3].transform.localScale = new Vector3(1,Page_sprt[3].transform.localScale.y,Page_sprt[3].transform.localScale.z);
			Page_sprt[3].collider.enabled = true;

		}



	}

	/// <summary>
	/// Waits 0.5 seconds, then slides the first wood piece over 0.5 seconds. Only when the slide
	/// ends does the second piece become tappable, which enforces the order wood 1, then wood 2.
	/// </summary>
	IEnumerator St10_WoodMove1()
	{
		yield return new WaitForSeconds(0.5f);
		Go.to(Wood1_sprt.transform, 0.5f, new GoTweenConfig()
		      .localPosition(new Vector3(-100,-72,Wood1_sprt.transform.localPosition.z))
		      .onComplete(c => {
			Wood1_sprt.collider.enabled = false;
			Wood2_sprt.collider.enabled = true;
		  }));
	}

	/// <summary>
	/// After the second piece finishes sliding, the key collider is enabled, so the key can be
	/// picked up only after both moves.
	/// </summary>
	IEnumerator St10_WoodMove2()
	{
		yield return new WaitForSeconds(0.5f);
		Go.to(Wood2_sprt.transform, 0.5f, new GoTweenConfig()
		      .localPosition(new Vector3(150,-20,Wood2_sprt.transform.localPosition.z))
		      .onComplete(c => {
			Key_sprt.collider.enabled = true;
		}));
	}

	/// <summary>
	/// Time advances at half speed, so the fade lasts 2 × sec seconds. Alpha is sec − aTime, which
	/// runs from sec down to about 0; it starts fully opaque only when sec is 1. The callback, if
	/// given, runs after the loop ends.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, Action cb)
	{
		var aTime = 0f;
		while(aTime < sec)
		{
			aTime += Time.deltaTime / 2;

			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,sec - aTime);
			yield return 0;
		}

		if(cb != null)
		{
			cb();
		}

		yield return 0;
	}

	/// <summary>
	/// Alpha is aTime / sec, which rises from 0 to about 1 over 2 × sec seconds for any sec,
	/// because time advances at half speed. The callback runs once the fade is complete.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, Action cb)
	{
		var aTime = 0f;
		while(aTime < sec)
		{
			aTime += Time.deltaTime / 2;

			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime / sec );
			yield return 0;
		}

		if(cb != null)
		{
			cb();
		}

		yield return 0;
	}




	#endregion
}
