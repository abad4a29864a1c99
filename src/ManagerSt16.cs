/*
 * Runs a stage whose gimmicks need two items. GimmicAction maps gimmick names to a dusting memo, a
 * two-part key lock, a three-page book, and the clear object. UseItem cycles each item's Up and
 * Use flags, and MemoAction and KeyOpen read those flags, clear them and tell IM to hide the
 * item's in-use view. KeyChange flips the KeyFlg entries that KeyOpen compares against one
 * pattern, so the lock depends on how many times each part was tapped. ItemUseFlgOff resets an
 * item's flags from outside, and the book coroutine steps PageCnt across pages 0 to 2.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt16 : MonoBehaviour {
		public BtnManager BM;
		public UiManager UM;
		public ItemManager IM;
		public CharacterManager CM;
		public GameObject ClearObj;
		public GameObject UpScreenCloseBtn;
		public GameObject BtnTap;
		public UILabel Serifu;
		int SerifuCnt = 0;

		public tk2dSprite[] BookPageSprite;
		int PageCnt = 0;
		public tk2dSprite[] BookBtnSprite;

		/// <summary>
		/// Key and duster selection flags, set by UseItem and cleared on use or by ItemUseFlgOff.
		/// </summary>
		bool KeyUseFlg = false;
		bool KeyUpFlg = false;
		bool HatakiUseFlg = false;
		bool HatakiUpFlg = false;

		public tk2dSprite[] KeyChangeSprite;
		/// <summary>
		/// Index 0 is the "naka" part and index 1 the "oku" part. Each tap toggles one entry.
		/// </summary>
		bool[] KeyFlg = new bool[2];

		public GameObject KeySSObj;

		public GameObject MonookiObj;
		public Animation MemoAnime;

		void Start () {
				MyException.Disable (BookBtnSprite[0]);
		}

		/// <summary>
		/// Each item runs the same three-step cycle (neither flag, Up only, both, then neither),
		/// with its own separate flags.
		/// </summary>
		void UseItem(string SpriteName){
				if(SpriteName == "st16_key"){
						if(!KeyUseFlg && !KeyUpFlg){
								KeyUpFlg = true;
						}
						else if(!KeyUseFlg && KeyUpFlg){
								KeyUseFlg = true;
						}
						else if(KeyUseFlg && KeyUpFlg){
								KeyUseFlg = false;
								KeyUpFlg = false;
						}
				}

				if(SpriteName == "st16_hataki"){
						if(!HatakiUseFlg && !HatakiUpFlg){
								HatakiUpFlg = true;
						}
						else if(!HatakiUseFlg && HatakiUpFlg){
								HatakiUseFlg = true;
						}
						else if(HatakiUseFlg && HatakiUpFlg){
								HatakiUseFlg = false;
								HatakiUpFlg = false;
						}
				}
		}

		void GimmicAction(string GimmicName){

				if(GimmicName == "Memo"){
						MemoAction();
				}


				if(GimmicName == "book_btn_left"){
						StartCoroutine(BookPageChange(1));
				}

				if(GimmicName == "book_btn_right"){
						StartCoroutine(BookPageChange(2));
				}

				if(GimmicName == "BookPage4"){
						BookRead();
				}

				if(GimmicName == "KeyNaka"){
						KeyChange(0);
				}

				if(GimmicName == "KeyOku"){
						KeyChange(1);
				}

				if(GimmicName == "KeyUp"){
						KeyOpen();
				}

				if(GimmicName == "KeySS"){
						Serifu.text = "鍵がかかっているみたい・・・";
				}

				if(GimmicName == "MemoOk"){
						ClearObj.SendMessage("OnMouseDown");
				}
		}

		/// <summary>
		/// With the duster raised or selected, the memo animation plays and its object is renamed
		/// "MemoOk", the name GimmicAction forwards to ClearObj. Otherwise only a line of dialogue
		/// appears.
		/// </summary>
		void MemoAction(){
				if(HatakiUseFlg || HatakiUpFlg){
						IM.UseItemViewDisable("st16_hataki");
						HatakiUseFlg = false;
						HatakiUpFlg = false;
						MemoAnime.Play();
						MemoAnime.gameObject.transform.name = "MemoOk";
				}

				else{
						BM.UpScreen("SerifuUp");
						Serifu.text = "高くて手が届かない・・・";
				}
		}

		void KeyOpen(){
				// Opening needs the key raised or selected and KeyFlg equal to (true, false). For
				// example, one tap on KeyNaka and zero or two on KeyOku opens it. A wrong pattern
				// keeps the key's flags set.
				if(KeyUseFlg || KeyUpFlg){
						if(KeyFlg[0] && !KeyFlg[1]){
								KeyUseFlg = false;
								KeyUpFlg = false;
								IM.UseItemViewDisable("st16_key");
								Serifu.text = "ドアが開いたみたい！";
								// Success swaps which collider responds: the locked door prompt
								// stops reacting and MonookiObj starts.
								KeySSObj.collider.enabled = false;
								MonookiObj.collider.enabled = true;
						}

						else{
								Serifu.text = "鍵穴が合わないみたい・・・";
						}

				}


				
				
		}



		/// <summary>
		/// Each tap flips the entry and shows suffix _1 when it becomes true and _2 when it becomes
		/// false.
		/// </summary>
		void KeyChange(int Num){
				if(Num == 0){
						if(!KeyFlg[Num]){
								KeyChangeSprite[Num].SetSprite("st16_key_naka_1");
								KeyFlg[Num] = true;
						}
						else if(KeyFlg[Num]){
								KeyChangeSprite[Num].SetSprite("st16_key_naka_2");
								KeyFlg[Num] = false;
						}
				}

				if(Num == 1){
						if(!KeyFlg[Num]){
								KeyChangeSprite[Num].SetSprite("st16_key_oku_1");
								KeyFlg[Num] = true;
						}
						else if(KeyFlg[Num]){
								KeyChangeSprite[Num].SetSprite("st16_key_oku_2");
								KeyFlg[Num] = false;
						}		
				}
		}

		

		void BookRead(){
				if(PageCnt == 0){
						Serifu.text = "ある国に娘が\n猟師に連れられ\n森へと向かいました";
				}
				if(PageCnt == 1){
						Serifu.text = "娘は猟師に追いかけられ\n森の奥へと\n逃げ込みました";
				}
				if(PageCnt == 2){
						Serifu.text = "娘は森の奥で家を\n見つけました\n走り疲れてしまった娘は\nベッドで眠ってしまいました";
				}
		}


		/// <summary>
		/// Both book button colliders are off during the 0.2 second wait, so a tap cannot start a
		/// second page change before this one finishes.
		/// </summary>
		IEnumerator BookPageChange(int Num){
				if(Num == 1){
						PageCnt--;
						
							BookPageSprite[0].renderer.enabled = true;
							BookPageSprite[1].renderer.enabled = true;
							BookBtnSprite[0].collider.enabled = false;
							BookBtnSprite[1].collider.enabled = false;

						yield return new WaitForSeconds(0.2f);
						BookBtnSprite[0].collider.enabled = true;
						BookBtnSprite[1].collider.enabled = true;


						// Back at page 0, sprite 0 shows "t_page_1" and sprite 3 shows "t_page_0",
						// and the left button is passed to Disable because no earlier page exists.
						if(PageCnt == 0){
							BookPageSprite[0].SetSprite("t_page_1");
							MyException.Disable(BookBtnSprite[0]);
							MyException.Enable(BookBtnSprite[1]);
						}

						
						if(PageCnt == 1){
							BookPageSprite[2].renderer.enabled = false;
						}

								BookPageSprite[1].renderer.enabled = false;
								
						
						if(PageCnt == 0){
							BookPageSprite[3].SetSprite("t_page_0");
						}

						if(PageCnt == 1){
							BookPageSprite[0].SetSprite("t_page_2");
							BookPageSprite[3].renderer.enabled = true;
							BookPageSprite[3].SetSprite("t_page_3");

							MyException.Enable(BookBtnSprite[0]);
							MyException.Enable(BookBtnSprite[1]);
						}



				}
				else if(Num == 2){
						// Example: from page 1, PageCnt becomes 2. Sprites 0 to 2 show, sprite 3
						// hides, the right button is disabled, and after the wait sprite 0 shows
						// "t_page_4".
						PageCnt++;
						BookPageSprite[0].renderer.enabled = true;


						if(PageCnt == 1){
							BookPageSprite[0].SetSprite("t_page_2");

							MyException.Enable(BookBtnSprite[0]);
							MyException.Enable(BookBtnSprite[1]);
						}							
		
						BookPageSprite[1].renderer.enabled = true;
						
						if(PageCnt == 2){
							MyException.Enable(BookBtnSprite[0]);
							MyException.Disable(BookBtnSprite[1]);

							BookPageSprite[2].renderer.enabled = true;
							BookPageSprite[3].renderer.enabled = false;
						}

						BookBtnSprite[0].collider.enabled = false;
						BookBtnSprite[1].collider.enabled = false;
								yield return new WaitForSeconds(0.2f);

						BookBtnSprite[0].collider.enabled = true;
						BookBtnSprite[1].collider.enabled = true;
								BookPageSprite[1].renderer.enabled = false;

						if(PageCnt == 1){
							BookPageSprite[3].SetSprite("t_page_3");
						}

						if(PageCnt == 2){
							BookPageSprite[0].SetSprite("t_page_4");
						}




						
				}

		}

		public void BackBtnAction(){

		}

		/// <summary>
		/// Clears both flags for the named item, so its next UseItem call starts again from the
		/// first step.
		/// </summary>
		public void ItemUseFlgOff(string SpriteName){

				if(SpriteName == "st16_key"){
						KeyUseFlg = false;
						KeyUpFlg = false;
				}
				if(SpriteName == "st16_hataki"){
						HatakiUseFlg = false;
						HatakiUpFlg = false;
				}

		}



		/// <summary>
		/// Alpha falls from sec toward 0 while aTime advances by half of each frame's deltaTime.
		/// With sec = 1 this takes about 2 seconds, then cb runs if given.
		/// </summary>
		public IEnumerator GoAlpha0(tk2dSprite sprite,float sec , System.Action cb) {
				float aTime = 0;

				while (aTime < sec){
						aTime += Time.deltaTime/2;

						sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b,sec - aTime);

						yield return 0;
				}

				if (cb != null){
						cb();
				}

				yield return 0;
		}
		/// <summary>
		/// Alpha rises as aTime / sec from 0 to 1 over about twice sec in real time, then cb runs
		/// if given.
		/// </summary>
		public IEnumerator GoAlpha255(tk2dSprite sprite,float sec , System.Action cb) {
				float aTime = 0;

				while (aTime < sec){
						aTime += Time.deltaTime/2;

						sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b,aTime/sec);

						yield return 0;
				}

				if (cb != null){
						cb();
				}

				yield return 0;
		}
}
