/*
 * Drives one stage. GimmicAction receives a gimmick name and routes it to a keypad puzzle, a shelf
 * that needs a held item, a two-page picture book, or the clear object. UseItem tracks the
 * selection state of the stage's item. Keypad digits live in BtnNum and are checked only when
 * "OkBtn" arrives, while the shelf reads HandleUseFlg and HandleUpFlg, which UseItem sets. The
 * book moves PageCnt through a coroutine that shows flip sprites for 0.2 seconds, and Start passes
 * the left book button to MyException.Disable because paging begins at page 0.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt15 : MonoBehaviour {
		public BtnManager BM;
		public UiManager UM;
		public ItemManager IM;
		public CharacterManager CM;
		public GameObject ClearObj;
		public GameObject UpScreenCloseBtn;
		public GameObject BtnTap;
		public UILabel Serifu;
		int SerifuCnt = 0;

		public GameObject[] BtnObj;

		public tk2dSprite[] NumSprite;
		public GameObject TenkeySSObj;
		public GameObject DeskRightObj;

		public GameObject ShokoTanaObj;

		/// <summary>
		/// Selection state of the handle item: UseItem sets these flags, SyokoTanaAction reads and
		/// clears them.
		/// </summary>
		bool HandleUseFlg = false;
		bool HandleUpFlg = false;

		public tk2dSprite[] BookPageSprite;
		int PageCnt = 0;
		public tk2dSprite[] BookBtnSprite;

		void Start () {
				MyException.Disable (BookBtnSprite[0]);
		}

		/// <summary>
		/// Each call with "st3_syokotana_handle" advances one step: neither flag, then HandleUpFlg
		/// only, then both, then neither again. Other sprite names leave the flags unchanged.
		/// </summary>
		void UseItem(string SpriteName){
				if(SpriteName == "st3_syokotana_handle"){
						if(!HandleUseFlg && !HandleUpFlg){
								HandleUpFlg = true;
						}
						else if(!HandleUseFlg && HandleUpFlg){
								HandleUseFlg = true;
						}
						else if(HandleUseFlg && HandleUpFlg){
								HandleUseFlg = false;
								HandleUpFlg = false;
						}
				}
		}

		void GimmicAction(string GimmicName){

				if(GimmicName == "Memo"){
						ClearObj.SendMessage("OnMouseDown");
				}

				if(GimmicName == "NotSyokoTana"){
					SyokoTanaAction();
				}

				if(GimmicName == "TenkeySS"){
					Serifu.text = "どうすれば良いのかしら？";
				}

				if(GimmicName == "Btn1"){
					BtnChange(0);
				}
				if(GimmicName == "Btn2"){
					BtnChange(1);
				}
				if(GimmicName == "Btn3"){
					BtnChange(2);
				}
				if(GimmicName == "Btn4"){
					BtnChange(3);
				}

				if(GimmicName == "OkBtn"){
					NumCheck();
				}

				if(GimmicName == "Memo"){
						ClearObj.SendMessage("OnMouseDown");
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


		}

		/// <summary>
		/// One digit per keypad button, each kept between 0 and 9 by BtnChange and compared by
		/// NumCheck.
		/// </summary>
		int[] BtnNum = new int[4];

		void BookRead(){
				if(PageCnt == 0){
						Serifu.text = "ある国に娘が\n猟師に連れられ\n森へと向かいました";
				}
				if(PageCnt == 1){
						Serifu.text = "娘は猟師に追いかけられ\n森の奥へと\n逃げ込みました";
				}
		}


		/// <summary>
		/// Num 1 turns back and Num 2 turns forward. The flip sprites show for 0.2 seconds and are
		/// then hidden, and sprite 3 receives the new page image.
		/// </summary>
		IEnumerator BookPageChange(int Num){
				if(Num == 1){
						PageCnt--;
						if(PageCnt == 0){
							BookPageSprite[0].renderer.enabled = true;
							BookPageSprite[1].renderer.enabled = true;
							BookPageSprite[2].renderer.enabled = true;
							MyException.Disable(BookBtnSprite[0]);
							MyException.Enable(BookBtnSprite[1]);
						}
						yield return new WaitForSeconds(0.2f);
						if(PageCnt == 0){
								BookPageSprite[1].renderer.enabled = false;
								BookPageSprite[2].renderer.enabled = false;

								BookPageSprite[3].SetSprite("t_page_0");
						}



				}
				else if(Num == 2){
						PageCnt++;
						if(PageCnt == 1){
								BookPageSprite[0].renderer.enabled = false;
								BookPageSprite[1].renderer.enabled = true;
								BookPageSprite[2].renderer.enabled = true;
								MyException.Enable(BookBtnSprite[0]);
								MyException.Disable(BookBtnSprite[1]);
						}
								yield return new WaitForSeconds(0.2f);
						if(PageCnt == 1){
								BookPageSprite[1].renderer.enabled = false;

								BookPageSprite[3].SetSprite("t_page_2");
						}

				}

		}

		/// <summary>
		/// Example: digit 9 becomes 10, wraps to 0, and the sprite is set to "n_0".
		/// </summary>
		void BtnChange(int Num){
			AudioController.Play("テンキー音");
			BtnNum[Num]++;
			if(BtnNum[Num] == 10){
				BtnNum[Num] = 0;
			}
			NumSprite[Num].SetSprite("n_" + BtnNum[Num]);
			}

		void NumCheck(){
			// Only the sequence 5, 1, 7, 3 passes. Success turns off every keypad collider and the
			// OK button's collider, and turns on DeskRightObj's collider.
			if(BtnNum[0] == 5 && BtnNum[1] == 1 && BtnNum[2] == 7 && BtnNum[3] == 3){
				AudioController.Play("箱がや戸棚の空いた音");
				Serifu.text = "正解みたいね！";
				for(int a = 0; a < BtnObj.Length; a ++){
					BtnObj[a].collider.enabled = false;
				}
				TenkeySSObj.collider.enabled = false;
				DeskRightObj.collider.enabled = true;

				GameObject.Find("OkBtn").collider.enabled = false;
			}
			else{
				Serifu.text = "違うみたいだわ・・・";
			}
		}

		void SyokoTanaAction(){
			// Either flag counts, so the handle works whether it was only raised or fully
			// selected. Renaming the object moves it off "NotSyokoTana", the name that routes
			// here.
			if(HandleUseFlg || HandleUpFlg){
				IM.UseItemViewDisable("st3_syokotana_handle");
				HandleUseFlg = false;
				HandleUpFlg = false;
				ShokoTanaObj.renderer.enabled = false;

				ShokoTanaObj.transform.name = "SyokoTana";
			}
		}


		public void BackBtnAction(){

		}

		public void ItemUseFlgOff(string SpriteName){

		}

		/// <summary>
		/// Alpha starts at sec and falls toward 0. aTime grows by half of each frame's deltaTime,
		/// so with sec = 1 the fade runs about 2 seconds before cb is called.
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
		/// Alpha rises as aTime / sec from 0 to 1, taking about twice sec in real time, and then cb
		/// runs if one was given.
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
