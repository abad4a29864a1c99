/*
 * Drives a stage scene: GimmicAction handles tapped gimmick names, UseItem cycles flags for a
 * match and a stick, and SerifuChange steps the dialogue for the book page picked by a page tap.
 * The book has three spreads; the page buttons change PageNumber and TotalPage and then start
 * BookAction to redraw. A puzzle runs through shared flags. With the match active, lighting the
 * right lamp clears Bg7Black, and lighting both left lamps clears Bg8Black and enables the stick's
 * collider. Applying the stick to the memo plays its animation, and a later memo tap forwards to
 * ClearObj.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt4 : MonoBehaviour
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

		int PageNumber;
		public bool LR;

		public tk2dSpriteCollectionData Bg1_col;
		public tk2dSpriteCollectionData Stage1_col;

		public tk2dSprite[] Page_sprt;
		public tk2dSprite BookBtnLeft_sprt;
		public tk2dSprite BookBtnRight_sprt;

		/// <summary>
		/// Fire and light sprites for each lamp, shown by GimmicAction when that lamp is lit.
		/// </summary>
		public tk2dSprite TikaLampFireR_sprt;
		public tk2dSprite TikaLampLightR_sprt;
		public tk2dSprite TikaLampFireL1_sprt;
		public tk2dSprite TikaLampLightL1_sprt;
		public tk2dSprite TikaLampFireL2_sprt;
		public tk2dSprite TikaLampLightL2_sprt;
		/// <summary>
		/// Covers whose alpha is set to 0 once their lamps are lit.
		/// </summary>
		public tk2dSprite Bg7Black_sprt;
		public tk2dSprite Bg8Black_sprt;
		public tk2dSprite Stick_sprt;
		public GameObject memo_obj;
		public UISprite UIBtnRight;
		public UISprite UIBtnLeft;
		public Animation Memo_anim;

		/// <summary>
		/// Spread kinds: 1 is a numbered page beside a mirrored plain page, 2 is two numbered
		/// pages. Example: paging right, TotalPage goes 1 → 3 → 4 (adding 2, then 1); paging left,
		/// it goes 4 → 3 → 1.
		/// </summary>
		int[] PageMng = new int[] { 1, 2, 1 };
		int TotalPage = 1;

		/// <summary>
		/// Each item has a flag pair that UseItem advances; GimmicAction treats either flag of a
		/// pair as the item being active and clears both when the item is spent.
		/// </summary>
		public bool matti_useflg;
		public bool matti_upflg;
		public bool stick_useflg;
		public bool stick_upflg;
		/// <summary>
		/// Lamp and memo states are only ever set to true in this class; memo_flg records that the
		/// stick animation has played.
		/// </summary>
		public bool LampR_flg;
		public bool LampL1_flg;
		public bool LampL2_flg;
		public bool memo_flg;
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
		/// Only waits half a second; no opening dialogue is set here.
		/// </summary>
		IEnumerator _Start ()
		{
				// スタート開始までの待ち時間
				yield return new WaitForSeconds (0.5f);
		}

		/// <summary>
		/// LR picks the left or right page and PageNumber the spread; each call raises SerifuCnt,
		/// the third line hides BtnTap and shows the close button, and later calls change nothing
		/// visible.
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
						} else if (PageNumber == 1) {
								SerifuCnt++;
								
								if (SerifuCnt == 1) {
										Serifu.text = "これから難しいことも覚えていかなきゃならないけれど・・・王子様や家来の人たちもいるしきっと大丈夫よね！";
								}
								else if (SerifuCnt == 2) {
										Serifu.text = "明日はいよいよ結婚式。そして私が王妃になる日。";
								} else if (SerifuCnt == 3) {
										Serifu.text = "胸がドキドキしてるわ・・・！";
										BtnTap.SetActive (false);
										UpScreenCloseBtn.SetActive (true);
								}
						}
				} else if (!LR) {
						// The right page has lines only on spread 1.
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

		}


		//--------------------------------------------
		// アイテムを使用した時に動く関数
		//--------------------------------------------
		private void UseItem (string SpriteName)
		{
				//マッチに使用した時*************
				if (SpriteName == "st4_matti") {
						// Both items cycle neither → up only → both → neither on successive uses.
						if (!matti_useflg && !matti_upflg) {
								matti_upflg = true;
						} else if (!matti_useflg && matti_upflg) {
								matti_useflg = true;
						} else if (matti_useflg && matti_upflg) {
								matti_useflg = false;
								matti_upflg = false;
						}
				} else if (SpriteName == "st4_wood_stick") {
						if (!stick_useflg && !stick_upflg) {
								stick_upflg = true;
						} else if (!stick_useflg && stick_upflg) {
								stick_useflg = true;
						} else if (stick_useflg && stick_upflg) {
								stick_useflg = false;
								stick_upflg = false;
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
						// Subtracts the value of the spread being left before decrementing, so
						// TotalPage returns to the value it had on the earlier spread.
						TotalPage -= PageMng [PageNumber];
						PageNumber--;
						if (PageNumber == 0) {
								MyException.Disable (BookBtnLeft_sprt);
								MyException.Enable (BookBtnRight_sprt);
								StartCoroutine ("BookAction");
						} else if (PageNumber == PageMng.Length - 2) {
								MyException.Enable (BookBtnRight_sprt);
								StartCoroutine ("BookAction");
						} else {
								StartCoroutine ("BookAction");
						}
				} else if (GimmicName == "BookBtn_Right") {
						PageNumber++;
						TotalPage += PageMng [PageNumber];
						if (PageNumber == 1) {
								MyException.Enable (BookBtnLeft_sprt);
								StartCoroutine ("BookAction");
						} else if (PageNumber == PageMng.Length - 1) {
								MyException.Disable (BookBtnRight_sprt);
								StartCoroutine ("BookAction");
						} else {
								StartCoroutine ("BookAction");
						}
				}

				if (GimmicName == "BookPage1") {
						LR = true;
						SerifuCnt = 0;

						//左ページをタッチした時
						if (PageNumber == 0) {
								CM.CharaNameChange ("Shirayuki");
								Serifu.text = "継母は私に嫉妬し猟師を使い私は森へと置き去りにされた。";
								BtnTap.SetActive (true);
						} else if (PageNumber == 1) {
								CM.CharaNameChange ("Shirayuki");
								Serifu.text = "数週間、結婚式の準備で大忙しだったわ。";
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

				//手鏡*************
				if (GimmicName == "MirrorSS") {
						CM.CharaNameChange ("Shirayuki");
						Serifu.text = "鏡に何か書いてあるわ！";
						UpScreenCloseBtn.SetActive (true);
				}

				//メモ紙*************
				if (GimmicName == "memo_up") {
						// An active stick takes priority: it is consumed, the memo animation plays
						// and memo_flg is set. Only after that does a tap with no active stick
						// spend the match flags and forward OnMouseDown to ClearObj, so the stick
						// must come first.
						if (stick_upflg || stick_useflg) {
								IM.UseItemViewDisable ("st4_wood_stick");
								Memo_anim.Play ("st4_MemoAnimation");
								memo_flg = true;
								stick_upflg = false;
								stick_useflg = false;
						} else if (memo_flg) {
								IM.UseItemViewDisable ("st4_matti");
								matti_upflg = false;
								matti_useflg = false;
								ClearObj.SendMessage ("OnMouseDown");
						}
				}

				//暖炉*************
				if (GimmicName == "SyokoTika") {
						// While the right lamp is unlit, a SyokoTika tap disables UIBtnLeft and a
						// TikaKaidan tap enables it again; after the lamp is lit, neither tap
						// touches it.
						if (!LampR_flg) {
								MyException.Disable (UIBtnLeft);
						}
				}

				//暖炉右*************
				if (GimmicName == "TikaRightLamp") {
						// Needs the match in either state; lighting shows fire and light, enables
						// UIBtnLeft, and hides Bg7Black by setting its alpha to 0 while keeping
						// its colour.
						if (matti_upflg || matti_useflg) {
								TikaLampFireR_sprt.renderer.enabled = true;
								TikaLampLightR_sprt.renderer.enabled = true;
								MyException.Enable (UIBtnLeft);
								LampR_flg = true;
								Bg7Black_sprt.color = new Color (Bg7Black_sprt.color.r, Bg7Black_sprt.color.g, Bg7Black_sprt.color.b, 0);
						}
				} else if (GimmicName == "TikaKaidan") {
						if (!LampR_flg) {
								MyException.Enable (UIBtnLeft);
						}
				}

				//暖炉左1*************
				if (GimmicName == "TikaLeftLamp1") {
						// The left lamps may be lit in either order; the lamp that completes the
						// pair finds the other flag true, uses it to enable the stick's collider,
						// and makes Bg8Black transparent.
						if (matti_upflg || matti_useflg) {
								LampTap (TikaLampFireL1_sprt, TikaLampLightL1_sprt);
								LampL1_flg = true;
								if (LampL2_flg) {
										Stick_sprt.collider.enabled = LampL2_flg;
										Bg8Black_sprt.color = new Color (Bg8Black_sprt.color.r, Bg8Black_sprt.color.g, Bg8Black_sprt.color.b, 0);
								}
						}
				} else if (GimmicName == "TikaLeftLamp2") {
						if (matti_upflg || matti_useflg) {
								LampTap (TikaLampFireL2_sprt, TikaLampLightL2_sprt);
								LampL2_flg = true;
								if (LampL1_flg) {
										Stick_sprt.collider.enabled = LampL1_flg;
										Bg8Black_sprt.color = new Color (Bg8Black_sprt.color.r, Bg8Black_sprt.color.g, Bg8Black_sprt.color.b, 0);
								}
						}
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
		// 暖炉ライトオンオフ処理
		//-----------------
		void LampTap( tk2dSprite fire, tk2dSprite light )
		{
				// Shows one lamp by enabling the renderers of its fire and light sprites.
				fire.renderer.enabled = true;
				light.renderer.enabled = true;
		}
		
		//-----------------
		// ページ入れ替え
		//-----------------
		public IEnumerator BookAction ()
		{
				// Hides the spread and disables the colliders of pages 0 and 3 for 0.1 seconds,
				// showing only Page_sprt[1], before the branch for PageNumber redraws.
				Page_sprt [0].renderer.enabled = false;
				Page_sprt [1].renderer.enabled = true;
				Page_sprt [2].renderer.enabled = false;
				Page_sprt [3].renderer.enabled = false;
		
				Page_sprt [0].collider.enabled = false;
				Page_sprt [3].collider.enabled = false;
		
				yield return new WaitForSeconds (0.1f);
		
				if (PageNumber == 0) {
						Page_sprt [0].renderer.enabled = true;
						Page_sprt [1].renderer.enabled = false;
				
						Page_sprt [0].collider.enabled = true;
				} else if (PageNumber == PageMng.Length - 1) {
						Page_sprt [1].renderer.enabled = false;
						Page_sprt [2].renderer.enabled = true;
						Page_sprt [3].renderer.enabled = true;
				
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
		
				// Alpha is sec - aTime while aTime gains half the frame time, so with sec 1 it
				// fades from 1 to about 0 over roughly 2 seconds; cb, if any, runs after.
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
				// Alpha rises as aTime/sec from 0 to 1 over about twice sec seconds; cb, if any,
				// runs after.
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
