/*
 * Runs a stage with a collectible, a knife puzzle, a three-digit keypad and a four-page book, all
 * routed by gimmick name through GimmicAction. The collectible's state persists in PlayerPrefs
 * under "Kobito2": Start hides it once the value is "OK", opening the barrel shows it only before
 * that, and KobitoGet saves it. UseItem cycles the knife's Up and Use flags, which DaikonCutAction
 * reads before swapping the radish objects. BtnChange and NumCheck share BtnNum, and the book
 * coroutine moves PageCnt through pages 0 to 3.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt17 : MonoBehaviour {
		public BtnManager BM;
		public UiManager UM;
		public ItemManager IM;
		public CharacterManager CM;
		public GameObject ClearObj;
		public GameObject UpScreenCloseBtn;
		public GameObject BtnTap;
		public UILabel Serifu;
		int SerifuCnt = 0;

		public GameObject KobitoSSObj;

		public tk2dSprite[] BookPageSprite;
		int PageCnt = 0;
		public tk2dSprite[] BookBtnSprite;

		/// <summary>
		/// Knife selection flags, set by UseItem and cleared when the radish is cut.
		/// </summary>
		bool KnifeUseFlg = false;
		bool KnifeUpFlg = false;


		public GameObject[] BtnObj;
		public tk2dSprite[] NumSprite;
		public GameObject TenkeySSObj;
		public GameObject DeskRightObj;

		public GameObject[] DaikonObj;
		public GameObject[] DaikonCutObj;
		public GameObject[] HoutyouObj;

		public GameObject Item1Obj;

		void Start () {
				// A collectible saved in an earlier session stays hidden from the start.
				if(PlayerPrefs.GetString("Kobito2") == "OK"){
						KobitoSSObj.SetActive(false);
				}

				MyException.Disable (BookBtnSprite[0]);
		}

		/// <summary>
		/// A call with "st17_houtyou" advances one step: neither flag, then KnifeUpFlg only, then
		/// both, then neither.
		/// </summary>
		void UseItem(string SpriteName){
				if(SpriteName == "st17_houtyou"){
						if(!KnifeUseFlg && !KnifeUpFlg){
								KnifeUpFlg = true;
						}
						else if(!KnifeUseFlg && KnifeUpFlg){
								KnifeUseFlg = true;
						}
						else if(KnifeUseFlg && KnifeUpFlg){
								KnifeUseFlg = false;
								KnifeUpFlg = false;
						}
				}
		}

		void GimmicAction(string GimmicName){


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

				if(GimmicName == "Btn1"){
					BtnChange(0);
				}
				if(GimmicName == "Btn2"){
					BtnChange(1);
				}
				if(GimmicName == "Btn3"){
					BtnChange(2);
				}

				if(GimmicName == "TenkeySS"){
					Serifu.text = "どうすれば良いのかしら？";
				}

				if(GimmicName == "OkBtn"){
					NumCheck();
				}

				if(GimmicName == "DaikonUp"){
						DaikonCutAction();
				}

				if(GimmicName == "ManaitaSS"){
						Serifu.text = "大根が置いてあるわ";
				}

				// The PlayerPrefs check keeps the collectible from reappearing once it has been
				// taken.
				if(GimmicName == "BarrelFutaUp" && PlayerPrefs.GetString("Kobito2") != "OK"){
						KobitoSSObj.SetActive(true);
				}

				if(GimmicName == "KobitoSS"){
						KobitoGet();
				}

				if(GimmicName == "Item1"){
						Item1Obj.SetActive(false);
				}

		}

		/// <summary>
		/// Steps back out of the barrel view, hides the collectible and saves "OK", which is what
		/// lets Start and the barrel check hide it on later loads. CharacterManager is then told a
		/// collection was made.
		/// </summary>
		void KobitoGet(){
				BM.BackBtnOnMouseDown("Barrel");
				KobitoSSObj.SetActive(false);
				PlayerPrefs.SetString("Kobito2", "OK");
				CM.CollectionOn();
		}

		void DaikonCutAction(){
				// Either flag counts as holding the knife. Without it, tapping the radish does
				// nothing.
				if(KnifeUseFlg || KnifeUpFlg){
						KnifeUseFlg = false;
						KnifeUpFlg = false;
						IM.UseItemViewDisable("st17_houtyou");
						// Exactly two entries of each array are switched, so DaikonObj,
						// DaikonCutObj and HoutyouObj each need at least two elements.
						for(int a = 0; a < 2; a ++){
								MyException.Disable(DaikonObj[a]);
								MyException.Enable(DaikonCutObj[a]);
								MyException.Enable(HoutyouObj[a]);
						}


				}
		}

		/// <summary>
		/// Three digits, each from 0 to 9.
		/// </summary>
		int[] BtnNum = new int[3];

		/// <summary>
		/// Example: digit 9 becomes 10, wraps to 0, and the sprite is set to "n_0". No sound plays
		/// here.
		/// </summary>
		void BtnChange(int Num){
			BtnNum[Num]++;
			if(BtnNum[Num] == 10){
				BtnNum[Num] = 0;
			}
			NumSprite[Num].SetSprite("n_" + BtnNum[Num]);
			}

		void NumCheck(){
			// Only 5, 2, 3 passes. Success turns off the keypad and OK button colliders and turns
			// on DeskRightObj's collider.
			if(BtnNum[0] == 5 && BtnNum[1] == 2 && BtnNum[2] == 3){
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
				if(PageCnt == 3){
						Serifu.text = "小人たちが家に帰ってきて\n娘はびっくりしました\n事情を話し娘は家事や掃除など\nするという代わりに家に置いてもらう約束をしました";
				}
		}


		/// <summary>
		/// Both book button colliders are off for the 0.2 second wait, so overlapping page changes
		/// cannot start. Example back from page 3: PageCnt becomes 2, sprite 2 hides, both buttons
		/// are re-enabled, sprite 0 shows "t_page_4", and sprite 3 shows "t_page_5" and becomes
		/// visible again.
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



						if(PageCnt == 0){
							BookPageSprite[0].SetSprite("t_page_1");
							MyException.Disable(BookBtnSprite[0]);
							MyException.Enable(BookBtnSprite[1]);
						}

						
						if(PageCnt == 2){
							BookPageSprite[2].renderer.enabled = false;

							MyException.Enable(BookBtnSprite[0]);
							MyException.Enable(BookBtnSprite[1]);
						}

								BookPageSprite[1].renderer.enabled = false;

	
						if(PageCnt == 0){
							BookPageSprite[3].SetSprite("t_page_0");
						}

						if(PageCnt == 1){
							BookPageSprite[0].SetSprite("t_page_2");
							BookPageSprite[3].SetSprite("t_page_3");
						}

						if(PageCnt == 2){
							BookPageSprite[0].SetSprite("t_page_4");
							BookPageSprite[3].SetSprite("t_page_5");
							BookPageSprite[3].renderer.enabled = true;
						}



				}
				else if(Num == 2){
						// Example forward from page 2: PageCnt becomes 3. After the wait the right
						// button is disabled, sprite 2 shows, sprite 3 hides, and sprite 0 shows
						// "t_page_6".
						PageCnt++;
						BookPageSprite[0].renderer.enabled = true;


						if(PageCnt == 1){
							BookPageSprite[0].SetSprite("t_page_2");

							MyException.Enable(BookBtnSprite[0]);
							MyException.Enable(BookBtnSprite[1]);
						}
		
						
						if(PageCnt == 2){
							BookPageSprite[0].SetSprite("t_page_4");
						}					
						BookPageSprite[1].renderer.enabled = true;
						BookBtnSprite[0].collider.enabled = false;
						BookBtnSprite[1].collider.enabled = false;
								yield return new WaitForSeconds(0.2f);
						BookBtnSprite[0].collider.enabled = true;
						BookBtnSprite[1].collider.enabled = true;
						
						if(PageCnt == 3){
							MyException.Enable(BookBtnSprite[0]);
							MyException.Disable(BookBtnSprite[1]);

							BookPageSprite[2].renderer.enabled = true;
							BookPageSprite[3].renderer.enabled = false;
						}
								BookPageSprite[1].renderer.enabled = false;


						if(PageCnt == 1){
							BookPageSprite[3].SetSprite("t_page_3");
						}

						if(PageCnt == 2){
							BookPageSprite[3].SetSprite("t_page_5");
						}

						if(PageCnt == 3){
							BookPageSprite[0].SetSprite("t_page_6");
						}



						
				}

		}

		public void BackBtnAction(){

		}

		public void ItemUseFlgOff(string SpriteName){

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
