/*
 * Runs one stage of a Unity scene: a picture book whose spreads are turned with left and right
 * buttons, and whose pages start a short run of dialogue lines when tapped. It also handles the
 * st7_tawasi item used on the Yogore sprite, and an eight-button barrel puzzle that removes the
 * Futa sprite and exposes a memo. GimmicAction is the single dispatcher keyed by gimmick name.
 * Page turns update PageNumber and TotalPage and then start the BookAction coroutine to redraw the
 * book. Tapping a page sets LR and resets SerifuCnt, so later SerifuChange calls step through that
 * page's lines, while BtnCount carries puzzle progress between presses.
 */
using System;
using UnityEngine;
using System.Collections;

public class ManagerSt7 : MonoBehaviour {

	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;

	public GameObject ClearObj;
	public GameObject UpScreenCloseBtn;
	public GameObject BtnTap;
	
	public UILabel Serifu;
	int SerifuCnt = 0;

	/// <summary>
	/// Index into PageMng, kept between 0 and PageMng.Length-1 (5) because the book buttons are
	/// disabled at both ends.
	/// </summary>
	int PageNumber = 0;
	/// <summary>
	/// How many numbered page sprites each spread covers; only spreads 1 and 5 use two, which is
	/// why BookPage4 has text only on those spreads.
	/// </summary>
	int[] PageMng = { 1, 2, 1, 1, 1, 2};
    /// <summary>
    /// Number of the highest page sprite on the current spread, kept as the running sum of PageMng
    /// up to PageNumber: spread 0 gives 1, spread 1 gives 1+2=3, spread 5 gives 8.
    /// </summary>
    int TotalPage = 1;

	/// <summary>
	/// True after BookPage1 is tapped and false after BookPage4; it picks which set of lines
	/// SerifuChange walks.
	/// </summary>
	public bool LR;

	
	public tk2dSpriteCollectionData Bg1_col;
	public tk2dSpriteCollectionData Stage1_col;
	
	public tk2dSprite[] Page_sprt;
	public tk2dSprite BookBtnLeft_sprt;
	public tk2dSprite BookBtnRight_sprt;

	/// <summary>
	/// These three flags are shared by UseItem, the door gimmicks and st7_yogore; tawasi_getflg
	/// stays true once Item1 is taken.
	/// </summary>
	public bool tawasi_useflg = false;
	public bool tawasi_upflg = false;
	public bool tawasi_getflg = false;

	public tk2dSprite Tawasi_sprt;
	public tk2dSprite Yogore_sprt;
	public tk2dSprite Futa_sprt;

	public tk2dSprite[] BarrelSw_sprt;
	public GameObject Memo_obj;
	/// <summary>
	/// Number of correct barrel buttons pressed in sequence so far; 0 to 3, reset on a wrong press
	/// or on success.
	/// </summary>
	public int BtnCount = 0;


	// Use this for initialization
	void Start () {
		// The book starts at spread 0, so there is nothing to turn back to.
		MyException.Disable (BookBtnLeft_sprt);
        StartCoroutine("_Start");

    }

    IEnumerator _Start()
    {
        yield return new WaitForSeconds(0.5f);
    }

    //セリフを出さなきゃいけないギミックに対して
    public void SerifuChange()
    {
        // Each tap raises SerifuCnt and shows the matching line; on the final line the tap button
        // is hidden and the close button shown. Later calls still raise the count but change no
        // text.
        if (LR)
        {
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
        }
        else if (!LR)
        {
            // Spreads 0, 2, 3 and 4 have no lines on this side, so taps there only leave the text
            // as it was.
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
        }
    }

	void UseItem(string SpriteName){
		// Cycles the item state per use: neither flag, then up only, then up and use, then back to
		// neither. The use-only combination is never reached from these steps and stays unchanged.
		if(SpriteName == "st7_tawasi"){
			if(!tawasi_useflg && !tawasi_upflg){
				tawasi_upflg = true;
			}else if(!tawasi_useflg && tawasi_upflg){
				tawasi_useflg = true;
			}else if(tawasi_useflg && tawasi_upflg){
				tawasi_useflg = false;
				tawasi_upflg = false;
			}
		}
	}
	void GimmicAction(string GimmicName){
		
		if(GimmicName == "BookBtn_Left"){
			
			// The current spread's page count is subtracted before the index moves, mirroring the
			// right button. For example, going from spread 1 back to 0 gives 3-2=1.
			TotalPage -= PageMng[PageNumber];
			PageNumber--;

			if(PageNumber == 0){
				MyException.Disable(BookBtnLeft_sprt);
				MyException.Enable(BookBtnRight_sprt);
				StartCoroutine ("BookAction");
			}else if(PageNumber == PageMng.Length-2){
				MyException.Enable(BookBtnRight_sprt);
				StartCoroutine ("BookAction");
			}else{
				StartCoroutine ("BookAction");
			}
			
			
		}else if(GimmicName == "BookBtn_Right"){
			
			// The index moves first and the new spread's count is then added, so TotalPage names
			// the highest page now visible.
			PageNumber++;
			TotalPage += PageMng[PageNumber];
			
			if(PageNumber == 1){
				MyException.Enable(BookBtnLeft_sprt);
				StartCoroutine ("BookAction");
			}else if(PageNumber == PageMng.Length-1){
				MyException.Disable(BookBtnRight_sprt);
				StartCoroutine ("BookAction");
			}else{
				StartCoroutine ("BookAction");
			}
			
		}
		if(GimmicName == "BookPage1"){
			LR = true;
			// Resetting the count makes the next SerifuChange start at this page's second line,
			// since the first line is set here.
			SerifuCnt = 0;
			
			if(PageNumber == 0)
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
		}
		else if(GimmicName == "BookPage4"){
			LR = false;
			SerifuCnt = 0;
			
			if(PageNumber == 1)
			{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "小人が王子様が助けてくれたんだって私に教えてくれたわ。";
				BtnTap.SetActive(true);
			}
			else if(PageNumber == 5)
			{
				CM.CharaNameChange("Shirayuki");
				Serifu.text = "子供達と話終わって王子様と城下町を見て歩いたわ。";
				BtnTap.SetActive(true);
			}
		}

		// An empty line with only the close button shown.
		if(GimmicName == "BedRoomBook"){
			CM.CharaNameChange("Shirayuki");
			Serifu.text = "";
			UpScreenCloseBtn.SetActive(true);
		}

		if(GimmicName == "DoorLeftClose"){
			// Until the item is picked up, its collider follows the door, clickable only while the
			// door is closed.
			if(!tawasi_getflg){
				Tawasi_sprt.collider.enabled = true;
			}
		}else if(GimmicName == "DoorLeftOpen"){
			if(!tawasi_getflg){
				Tawasi_sprt.collider.enabled = false;
			}
			
		}
		if(GimmicName == "KamadoNabe"){
			CM.CharaNameChange("Shirayuki");
			Serifu.text = "何かあるかしら・・・";
			UpScreenCloseBtn.SetActive(true);
		}
		if(GimmicName == "Item1"){
			tawasi_getflg = true;
		}
		
		if(GimmicName == "st7_yogore"){
			// Either item state counts as holding it. Cleaning plays the sound, blocks further
			// clicks, fades the sprite and removes the item from view.
			if(tawasi_upflg || tawasi_useflg){
				AudioController.Play ("st7鍋ごしごし");
				Yogore_sprt.collider.enabled = false;
				// With sec 1 and half-speed time, the fade takes about two seconds.
				StartCoroutine(GoAlpha0(Yogore_sprt, 1f, ()=>{}));
				IM.UseItemViewDisable ("st7_tawasi");
				tawasi_upflg = false;
				tawasi_useflg = false;
			}
		}

		// Button names are one-based while BtnAction takes the zero-based index into
		// BarrelSw_sprt.
		if(GimmicName == "st7_btn_1"){
			BtnAction (0);
		}else if(GimmicName == "st7_btn_2"){
			BtnAction (1);
		}else if(GimmicName == "st7_btn_3"){
			BtnAction (2);
		}else if(GimmicName == "st7_btn_4"){
			BtnAction (3);
		}else if(GimmicName == "st7_btn_5"){
			BtnAction (4);
		}else if(GimmicName == "st7_btn_6"){
			BtnAction (5);
		}else if(GimmicName == "st7_btn_7"){
			BtnAction (6);
		}else if(GimmicName == "st7_btn_8"){
			BtnAction (7);
		}
		if(GimmicName == "Barrel"){
			// The hidden Futa renderer marks a solved puzzle, since BtnAction only hides it on
			// success.
			if(!Futa_sprt.renderer.enabled){
				Serifu.text = "メモがあるわ！"; 
				UpScreenCloseBtn.SetActive(true);
			}else{
				Serifu.text = "この樽･･･何か変だわ";
				UpScreenCloseBtn.SetActive(true);
			}
		}
		if(GimmicName == "memo_up"){
			ClearObj.SendMessage ("OnMouseDown");
		}


		Debug.Log (GimmicName);
	}

	public void BackBtnAction(){
	}

	public void ItemUseFlgOff(string SpriteName){
	}

	
	

	/// <summary>
	/// The correct order is index 1, 7, 0, then 2, that is st7_btn_2, st7_btn_8, st7_btn_1 and
	/// st7_btn_3. Each correct press marks the button cleared and disables it; the lid turns to
	/// -45, 45, then 0 degrees.
	/// </summary>
	void BtnAction(int Num){
		// This step has no BtnCount check, so pressing it while a sequence is in progress counts
		// it again. Its collider is off after one press, though, until a reset.
		if(Num == 1){
			BarrelSw_sprt[Num].SetSprite("st7_btn_clear");
			BarrelSw_sprt[Num].collider.enabled = false;
			Futa_sprt.transform.eulerAngles = new Vector3 (Futa_sprt.transform.eulerAngles.x, Futa_sprt.transform.eulerAngles.y, -45);
			BtnCount ++;
		}else if(Num == 7 && BtnCount == 1){
			BarrelSw_sprt[Num].SetSprite("st7_btn_clear");
			BarrelSw_sprt[Num].collider.enabled = false;
			Futa_sprt.transform.eulerAngles = new Vector3 (Futa_sprt.transform.eulerAngles.x, Futa_sprt.transform.eulerAngles.y, 45);
			BtnCount ++;
		}else if(Num == 0 && BtnCount == 2){
			BarrelSw_sprt[Num].SetSprite("st7_btn_clear");
			BarrelSw_sprt[Num].collider.enabled = false;
			Futa_sprt.transform.eulerAngles = new Vector3 (Futa_sprt.transform.eulerAngles.x, Futa_sprt.transform.eulerAngles.y, 0);
			BtnCount ++;
		}else if(Num == 2 && BtnCount == 3){
			BarrelSw_sprt[Num].SetSprite("st7_btn_clear");
			BarrelSw_sprt[Num].collider.enabled = false;
			// Success hides and disables all eight buttons, so BarrelSw_sprt needs at least eight
			// entries, and exposes the memo for clicking.
			for(int i = 0; i <= 7; i++){
				BarrelSw_sprt[i].renderer.enabled = false;
				BarrelSw_sprt[i].collider.enabled = false;
			}
			Futa_sprt.renderer.enabled = false;
			Memo_obj.collider.enabled = true;
			Serifu.text = "開いたわ！"; 
			UpScreenCloseBtn.SetActive(true);
			BtnCount = 0;
		}else{
			// Any wrong press restores every button to its uncleared look, re-enables it and
			// levels the lid, so the sequence starts over.
			for(int i = 0; i <= 7; i++){
				BarrelSw_sprt[i].SetSprite("st7_btn_not_clear");
				BarrelSw_sprt[i].collider.enabled = true;
			}
			
			Futa_sprt.transform.eulerAngles = new Vector3 (Futa_sprt.transform.eulerAngles.x, Futa_sprt.transform.eulerAngles.y, 0);
			
			BtnCount = 0;
		}
	}
	/// <summary>
	/// Shows only the Page_sprt[1] sprite and blocks clicks on the outer pages for 0.1 seconds,
	/// then lays out the spread for the new PageNumber.
	/// </summary>
	public IEnumerator BookAction(){
		Page_sprt[0].renderer.enabled = false;
		Page_sprt[1].renderer.enabled = true;
		Page_sprt[2].renderer.enabled = false;
		Page_sprt[3].renderer.enabled = false;

		Page_sprt[0].collider.enabled = false;
		Page_sprt[3].collider.enabled = false;
		yield return new WaitForSeconds (0.1f);
		// On the first spread only the first page sprite is shown and clickable.
		if(PageNumber == 0)
		{
			Page_sprt[0].renderer.enabled = true;
			Page_sprt[1].renderer.enabled = false;
			Page_sprt[0].collider.enabled = true;
		}
		else if(PageNumber == PageMng.Length-1)
		{
			Page_sprt[1].renderer.enabled = false;
			Page_sprt[2].renderer.enabled = true;
			Page_sprt[3].renderer.enabled = true;
		}
		else if(PageNumber == PageMng.Length-1 && PageMng[PageNumber] == 2)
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

		// Single-page spreads turn sprite 3 into the mirrored bedroom book page from Bg1_col with
		// no collider. Two-page spreads show the page before TotalPage there, for example page_2
		// beside page_3 on spread 1, unmirrored and clickable.
		if(PageMng[PageNumber] == 1)
		{
			Page_sprt[3].Collection = Bg1_col;
			Page_sprt[0].SetSprite ("page_"+TotalPage);
			Page_sprt[3].SetSprite ("bedroom_book_page");
			Page_sprt[3].transform.localScale = new Vector3(-1,Page_sprt[3].transform.localScale.y,Page_sprt[3].transform.localScale.z);
			Page_sprt[3].collider.enabled = false;
		}
		else if(PageMng[PageNumber] == 2)
		{
			Page_sprt[3].Collection = Stage1_col;
			Page_sprt[0].SetSprite ("page_"+TotalPage);
			Page_sprt[3].SetSprite ("page_"+(TotalPage-1));
			Page_sprt[3].transform.localScale = new Vector3(1,Page_sprt[3].transform.localScale.y,Page_sprt[3].transform.localScale.z);
			Page_sprt[3].collider.enabled = true;
		}
	}

	
	/// <summary>
	/// Alpha is set to sec minus elapsed time, with elapsed time advancing at half of real time, so
	/// with sec 1 alpha drops from 1 to about 0 over roughly two seconds. The callback runs once
	/// the loop ends, if given.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite ,float sec , Action cb  ){	
		float aTime = 0;
		while(aTime < sec){
			aTime += Time.deltaTime/2;
			sprite.color = new Color( sprite.color.r , sprite.color.g , sprite.color.b ,  sec - aTime);
			yield return 0;
		}
		if(cb != null){
			cb();
		}
		yield return 0 ;
	}
	
	/// <summary>
	/// Alpha rises as elapsed time over sec, going from 0 to 1 over about twice sec seconds because
	/// time is halved as in GoAlpha0.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite ,float sec , Action cb  ){	
		float aTime = 0;
		while(aTime < sec){
			aTime += Time.deltaTime/2;
			sprite.color = new Color(sprite.color.r , sprite.color.g , sprite.color.b ,  aTime / sec);
			yield return 0;
		}
		
		if(cb != null){
			cb();
		}
		yield return 0 ;
	
	}
}
