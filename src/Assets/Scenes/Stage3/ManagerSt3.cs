/*
 * Drives one stage scene: an opening dialogue line is shown, SerifuChange steps through further
 * lines, and GimmicAction and UseItem react to tapped gimmicks and used items by name. A small
 * book is paged with left and right buttons. GimmicAction updates PageNumber and TotalPage and
 * then starts BookAction, which redraws the page sprites from those two values. Using the handle
 * item moves a pair of flags that a later tap on the drawer checks and clears. Two fade coroutines
 * animate a sprite's alpha and then run an optional callback.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt3 : MonoBehaviour
{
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
		/// Index into PageMng of the spread shown; starts at 0, the first spread.
		/// </summary>
		int PageNumber;
		/// <summary>
		/// Set true by a tap on BookPage1 and false by BookPage4; it chooses which page's lines
		/// SerifuChange steps through.
		/// </summary>
		public bool LR;

		public tk2dSpriteCollectionData Bg1_col;
		public tk2dSpriteCollectionData Stage1_col;

		public tk2dSprite[] Page_sprt;
		public tk2dSprite BookBtnLeft_sprt;
		public tk2dSprite BookBtnRight_sprt;

		/// <summary>
		/// Kind of each spread: 1 draws a numbered page beside a mirrored plain page, 2 draws two
		/// numbered pages.
		/// </summary>
		int[] PageMng = new int[] { 1, 2 };
		/// <summary>
		/// Running page sprite number: it adds a spread's PageMng value when moving onto it and
		/// subtracts it when leaving. Example: from spread 0 (TotalPage 1), Right makes PageNumber
		/// 1 and TotalPage 1+2=3, so BookAction shows page_3 and page_2; Left subtracts 2 and
		/// returns to 1.
		/// </summary>
		int TotalPage = 1;

		/// <summary>
		/// Lets the closing line in SerifuChange run only on the first call.
		/// </summary>
		public bool serifu1_flg = true;

		/// <summary>
		/// handle_upflg and handle_useflg form a cycle that UseItem advances; either being true
		/// lets a tap on st3_syokotana open the drawer.
		/// </summary>
		public bool handle_useflg;
		public bool handle_upflg;

		public tk2dSprite St3Tana_sprt;
		
		public GameObject SyokoTana_obj;

		
		//-----------------
		// スタート処理
		//-----------------
		void Start ()
		{
				//進むボタン無効
				MyException.Disable (BookBtnLeft_sprt);

				// スタートコルーチン実行
				StartCoroutine ("_Start");
		}
		/// <summary>
		/// Waits half a second, then raises the dialogue with the character's face, name and an
		/// opening line, and shows BtnTap.
		/// </summary>
		IEnumerator _Start ()
		{
				// スタート開始までの待ち時間
				yield return new WaitForSeconds (0.5f);

				//白雪を起こす
				BM.SerifuUp ("SerifuUp");
				CM.CharaUpOn ("Shirayuki");
				CM.CharacterFaceChange ("sirayuki_smile");
				CM.CharaNameChange ("Shirayuki");
				Serifu.text = "無くなった日記のページが\n見つかってよかったわ！\n糸と針で修復してっと・・・できた！";
				BtnTap.SetActive (true);
		}

		/// <summary>
		/// Advances the dialogue only when PageNumber is the spread of the page picked by LR; the
		/// third line hides BtnTap and shows the close button, and later calls only raise
		/// SerifuCnt.
		/// </summary>
		public void SerifuChange ()
		{
				if (LR) {
						if (PageNumber == 0) {
								SerifuCnt++;

								if (SerifuCnt == 1) {
										Serifu.text = "私が生きていることに継母は腹を立てなんども殺しにきたが、小人たちのおかげで奇跡的に生き延びる事ができたの。";
								}
								else if (SerifuCnt == 2) {
										Serifu.text = "だけどある日、老婆に化けた継母が私に毒リンゴを食べさせた。";
								} else if (SerifuCnt == 3) {
										Serifu.text = "・・・食べた後のことは覚えていないけれど目を覚ましたらそこには王子様がいたわ。";
										BtnTap.SetActive (false);
										UpScreenCloseBtn.SetActive (true);
								}
						}
				} else if (!LR) {
						if (PageNumber == 1) {
								SerifuCnt++;

								if (SerifuCnt == 1) {
										Serifu.text = "私も王子様も一目惚れして王子様は私を王妃として迎えてくれた。";
								}
								else if (SerifuCnt == 2) {
										Serifu.text = "私はびっくりして言葉が出なかったわ。";
								} else if (SerifuCnt == 3) {
										Serifu.text = "そして数週間後に結婚式をあげる予定を立てたの。式の準備で明日からは大忙しだわ！";
										BtnTap.SetActive (false);
										UpScreenCloseBtn.SetActive (true);
								}
						}
				}
				
				
				
				
				// Runs after the page branch, so on the first call its face and line replace any
				// text set above; clearing the flag keeps it from running again.
				if (serifu1_flg) {
						CM.CharacterFaceChange ("sirayuki_komaru");
						Serifu.text = "・・・・・・うーん、\nでもまだ沢山破られているみたい・・・\nどこにあるのかしら・・・？";
						BtnTap.SetActive (false);
						UpScreenCloseBtn.SetActive (true);
						serifu1_flg = false;
				}
		}


		//--------------------------------------------
		// アイテムを使用した時に動く関数
		//--------------------------------------------
		private void UseItem (string SpriteName)
		{
				//ハンドルに使用した時*************
				if (SpriteName == "st3_syokotana_handle") {
						// Cycle: neither set becomes up only, up only becomes both, and both
						// becomes neither. Example: three uses in a row return to both false.
						if (!handle_useflg && !handle_upflg) {
								handle_upflg = true;
						} else if (!handle_useflg && handle_upflg) {
								handle_useflg = true;
						} else if (handle_useflg && handle_upflg) {
								handle_useflg = false;
								handle_upflg = false;
						}
				}
		}

		//--------------------------------------------
		// ギミックをタップした時に動く関数
		//--------------------------------------------
		private void GimmicAction (string GimmicName)
		{
				//本ボタン
				if (GimmicName == "BookBtn_Left") {
						// Subtracts the value of the spread being left before PageNumber drops,
						// the reverse of the Right branch, which raises PageNumber before adding;
						// this keeps TotalPage matched to the spread shown.
						TotalPage -= PageMng [PageNumber];
						PageNumber--;
						if (PageNumber == 0) {
								MyException.Enable (BookBtnRight_sprt);
								MyException.Disable (BookBtnLeft_sprt);
								StartCoroutine ("BookAction");
						} else if (PageNumber == PageMng.Length - 2) {
								StartCoroutine ("BookAction");
						} else {
								StartCoroutine ("BookAction");
						}
				} else if (GimmicName == "BookBtn_Right") {
						PageNumber++;
						TotalPage += PageMng [PageNumber];
						if (PageNumber == 1) {
								MyException.Disable (BookBtnRight_sprt);
								MyException.Enable (BookBtnLeft_sprt);
								StartCoroutine ("BookAction");
						} else if (PageNumber == PageMng.Length - 1) {
								MyException.Disable (BookBtnRight_sprt);
								StartCoroutine ("BookAction");
						} else {
								StartCoroutine ("BookAction");
						}
				}

				// Page taps reset SerifuCnt so SerifuChange starts over; the first line is set
				// only when the tapped page belongs to the spread shown.
				if (GimmicName == "BookPage1") {
						LR = true;
						SerifuCnt = 0;

						//左ページをタッチした時
						if (PageNumber == 0) {
								CM.CharaNameChange ("Shirayuki");
								Serifu.text = "継母は私に嫉妬し猟師を使い私は森へと置き去りにされた。";
								BtnTap.SetActive (true);
						}
				} else if (GimmicName == "BookPage4") {
						LR = false;
						SerifuCnt = 0;

						//右ページをタッチした時
						if (PageNumber == 1) {
								CM.CharaNameChange ("Shirayuki");
								Serifu.text = "小人が王子様が助けてくれたんだって私に教えてくれたわ。";
								BtnTap.SetActive (true);
						}
				}

				//ベッドのテーブルの本*************
				if (GimmicName == "BedRoomBook") {
						CM.CharaNameChange ("Shirayuki");
						Serifu.text = string.Empty;
						UpScreenCloseBtn.SetActive (true);
				}

				//食事テーブルの引き出し*************
				if (GimmicName == "st3_syokotana") {
						// A handle in either state opens the drawer: the item view is hidden, the
						// closed-drawer sprite stops drawing and taking taps, the SyokoTana_obj
						// collider takes over, and both handle flags clear.
						if (handle_upflg || handle_useflg) {
								IM.UseItemViewDisable ("st3_syokotana_handle");
								St3Tana_sprt.collider.enabled = false;
								St3Tana_sprt.renderer.enabled = false;
								SyokoTana_obj.collider.enabled = true;
								handle_upflg = false;
								handle_useflg = false;
						}
				} else if (GimmicName == "memo_up") {
						// SendMessage calls OnMouseDown on ClearObj's components, reusing that
						// object's tap handling.
						ClearObj.SendMessage ("OnMouseDown");
				}

				// Runs on every st3_syokotana tap, whether or not the handle was active.
				if (GimmicName == "st3_syokotana") {
						Serifu.text = "メモがあるわ！";
				}

				Debug.Log (GimmicName);
		}


		//-----------------
		// 閉じるボタン
		//-----------------
		public void BackBtnAction ()
		{
		}

		public void ItemUseFlgOff (string SpriteName)
		{
		}

		//-----------------
		// ページ入れ替え
		//-----------------
		public IEnumerator BookAction ()
		{
				// Between flips only Page_sprt[1] is drawn and the colliders of pages 0 and 3 are
				// off for 0.1 seconds; then the branch for PageNumber restores the spread.
				Page_sprt [0].renderer.enabled = false;
				Page_sprt [1].renderer.enabled = true;
				Page_sprt [2].renderer.enabled = false;
				Page_sprt [3].renderer.enabled = false;
		
				Page_sprt [0].collider.enabled = false;
				Page_sprt [3].collider.enabled = false;
		
				yield return new WaitForSeconds (0.1f);

				// With two spreads, PageNumber 0 takes this branch and 1 takes the next.
				if (PageNumber == 0) {
						Page_sprt [0].renderer.enabled = true;
						Page_sprt [1].renderer.enabled = false;
				
						Page_sprt [0].collider.enabled = true;
				} else if (PageNumber == PageMng.Length - 1) {
						Page_sprt [1].renderer.enabled = false;
						Page_sprt [2].renderer.enabled = true;
						Page_sprt [3].renderer.enabled = true;
				
						Page_sprt [3].collider.enabled = true;
				} else if (PageNumber == PageMng.Length - 1 && PageMng [PageNumber] == 2) {
						Page_sprt [2].renderer.enabled = true;
						Page_sprt [3].renderer.enabled = true;
				
						Page_sprt [3].collider.enabled = true;
				} else {
						Page_sprt [0].renderer.enabled = true;
						Page_sprt [1].renderer.enabled = false;
						Page_sprt [3].renderer.enabled = true;
				
						Page_sprt [0].collider.enabled = true;
						Page_sprt [3].collider.enabled = true;
				}
		
				//表示するスプライトが突き合わせであるかどうか
				if (PageMng [PageNumber] == 1) {
						Page_sprt [3].Collection = Bg1_col;
						Page_sprt [0].SetSprite ("page_" + TotalPage);
						Page_sprt [3].SetSprite ("bedroom_book_page");
						Page_sprt [3].transform.localScale = new Vector3 (-1, Page_sprt [3].transform.localScale.y, Page_sprt [3].transform.localScale.z);
				} else if (PageMng [PageNumber] == 2) {
						Page_sprt [3].Collection = Stage1_col;
						Page_sprt [0].SetSprite ("page_" + TotalPage);
						Page_sprt [3].SetSprite ("page_" + (TotalPage - 1));
						Page_sprt [3].transform.localScale = new Vector3 (1, Page_sprt [3].transform.localScale.y, Page_sprt [3].transform.localScale.z);
				}
		}



		//-----------------
		// フェードアウト
		//-----------------
		public IEnumerator GoAlpha0 (tk2dSprite sprite, float sec, System.Action cb)
		{

				// aTime grows by half the frame time, so the fade lasts about twice sec; with sec
				// 1 the alpha falls from 1 toward 0 over about 2 seconds. cb, if given, runs once
				// after the loop.
				float aTime = 0;
				while (aTime < sec) {
						aTime += Time.deltaTime / 2;
						sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
						yield return 0;
				}	
				if (cb != null)
						cb ();
				yield return 0;
		}
		
		//-----------------
		// フェードイン
		//-----------------
		public IEnumerator GoAlpha255 (tk2dSprite sprite, float sec, System.Action cb)
		{
				// Alpha is aTime/sec, rising from 0 to 1 over about twice sec seconds because
				// aTime grows by half the frame time; cb, if given, runs afterwards.
				float aTime = 0;
				while (aTime < sec) {
						aTime += Time.deltaTime / 2;
						sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
						yield return 0;
				}	
				if (cb != null)
						cb ();
				yield return 0;
		}
}
