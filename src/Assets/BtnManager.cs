/*
 * Handles touch input for one escape-room scene: each frame the first touch's starting point is
 * raycast from the main camera, and the hit object's name decides what happens. Names route to
 * room movement, close-up views of gimmick objects, item pickup, the menu and small prop
 * animations. The current room lives in StageStat.Stage and is copied into StagetState after every
 * change; StageMove then swaps background positions so the current room sits at the center slot.
 * UpScreenNameString acts as a lock: the close-up openers only act while it is empty, and the back
 * methods empty it again. Awake caches scene objects by name before ActiveFalse, run shortly after
 * Start, hides several of them.
 */
using UnityEngine;
using System.Collections;
using System;

public class BtnManager : MonoBehaviour
{
	/// <summary>
	/// Backgrounds Bg1 to Bg8, indexed by stage state 0 to 7; StageMove indexes this array with
	/// StagetState and the previous state, so every state must stay within 0 to 7.
	/// </summary>
	private GameObject[] StageSet = new GameObject[8];
	private GameObject Manager;
	private GameObject ItemManager;
	private GameObject Door;
	private UICamera UiCamera;

	public string subject;
	private string StorURL;

	public GameObject ReviewPopUpObj;
	private int ReviewDispNum;

	//ステージ状況
	public int StagetState;
	/// <summary>
	/// State before the latest move, handed to StageMove so the outgoing background can be moved
	/// off the center slot.
	/// </summary>
	public int PrevStageState;

	private tk2dSprite[] ItemUseFocus = new tk2dSprite[3];
	private tk2dSprite[] UseItemSprite = new tk2dSprite[3];

	/// <summary>
	/// Set to 1 in Awake; modes 1, 2 and 3 all use single selection in UseItemFrame, and any other
	/// value goes to MultipleItemSelect.
	/// </summary>
	private int ItemSelectMode;
	/// <summary>
	/// Per-slot flag for the three use-item boxes, indexed by frame number minus one, and paired
	/// with ItemUp of the same index.
	/// </summary>
	private bool[] ItemPush = new bool[3];

	//各ステージの中央の位置
	private Vector3 TempCenterPos;

	public string UpScreenNameString;
	private tk2dSprite BgNameSprite;
	/// <summary>
	/// Every movement method skips its state change while this is true; the move sound still plays.
	/// </summary>
	private bool ScaleUp;
	private bool NumberInput;

	/// <summary>
	/// 1 selects the upper-floor cycle of states 0, 1, 2, 3 and 5, and 0 selects the lower floor
	/// with states 6 and 7; DownMove, UpMove and StartStageSet switch it.
	/// </summary>
	private int FloorNum = 1;

	private bool GoBtnPush;

	//ステージがスライド状態かどうか
	private bool slide_on_flag;

	/// <summary>
	/// Set when a pressed slot's item has been opened in close-up, which moves SingleItemSelect on
	/// to its third branch.
	/// </summary>
	private bool[] ItemUp = new bool[3];

	private ItemManager IM;

	private GameObject UpscreenCloseBtn; 

	private string BackBtnStr;

	private CharacterManager CM;

	private GameObject stage_gimmic;
	/// <summary>
	/// Children of the "Gimmic" object; a tapped child with a matching name is moved to the center
	/// for a close-up.
	/// </summary>
	private GameObject[] stage_gimmic_obj;
	private Vector3[] StagePos;
	/// <summary>
	/// World positions of the gimmick children at load, used to put each one back when its close-up
	/// closes.
	/// </summary>
	private Vector3[] gimmic_pos;

	private int child_num;

	//ステージ番号
	private int StageNum;

	private AdManager AM;

	private UISprite[] UiBtn = new UISprite[3];
	
	private GameObject Menu;
	private tk2dSprite MenuBtn;
	private GameObject MenuCloseBtn;

	private GameObject BtnClose;

	private tk2dSprite StageNumSprite;
	private tk2dSprite StageNameSprite;
	private UILabel SerifuLabel;

	public GameObject BtnTapObj;
	public GameObject SerifuCloseBtn;

	private GameObject[] KitchenTanaObj = new GameObject[2];

	private GameObject TikaShelfDoorObj;
	private bool TikaShelfDoorFlg;

	private GameObject PillowObj;
	private bool PillowFlg;

	private GameObject BarrelFutaUpObj;

	private GameObject SyokoBookUpObj;
	private GameObject SyokoBookPageObj;

	public string email = "None";

	void Awake()
	{
		AM = GameObject.Find("Ad").GetComponent<AdManager>();

		// Everything after the first two characters of the loaded scene name is parsed as the
		// stage number, e.g. a name ending "xx12" gives 12; a non-numeric tail makes int.Parse
		// throw.
		StageNum = int.Parse(Application.loadedLevelName.Substring(2));

		Manager = GameObject.Find("Manager");

		ItemManager = GameObject.Find("ItemManager");

		IM = GameObject.Find("ItemManager").GetComponent<ItemManager>();

		Door = GameObject.Find("Door");

		CM = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();

		// GameObject.Find returns only active objects, so everything looked up here must be active
		// when Awake runs; ActiveFalse hides several of them only afterwards.
		StageSet[0] = GameObject.Find("Bg1");
		StageSet[1] = GameObject.Find("Bg2");
		StageSet[2] = GameObject.Find("Bg3");
		StageSet[3] = GameObject.Find("Bg4");
		StageSet[4] = GameObject.Find("Bg5");
		StageSet[5] = GameObject.Find("Bg6");
		StageSet[6] = GameObject.Find("Bg7");
		StageSet[7] = GameObject.Find("Bg8");

		UiCamera = GameObject.Find("Camera").GetComponent<UICamera>();

		stage_gimmic = GameObject.Find ("Gimmic");

		UpscreenCloseBtn = GameObject.Find ("UpscreenCloseBtn");

		MenuCloseBtn = GameObject.Find ("btn_close");

		UiBtn[0] = GameObject.Find ("BtnLeft").GetComponent<UISprite>();

		UiBtn[1] = GameObject.Find ("BtnRight").GetComponent<UISprite>();

		UiBtn[2] = GameObject.Find ("BtnIn").GetComponent<UISprite>();




		child_num = stage_gimmic.transform.childCount;

		stage_gimmic_obj = new GameObject[child_num];
		gimmic_pos = new Vector3[child_num];

		for (int i = 0; i < child_num; i++) 
		{
			stage_gimmic_obj[i] = stage_gimmic.transform.GetChild(i).gameObject;
			gimmic_pos[i] = stage_gimmic_obj[i].transform.position;
		}

		//ステージ全体の位置
		StagePos = new Vector3[StageSet.Length];
		for(int i = 0;i < StageSet.Length; i++)
		{
			StagePos[i] = StageSet[i].transform.localPosition;
		}

		// Bg1's load-time position serves as the center slot that StageMove places the current
		// background in.
		TempCenterPos = StageSet[0].transform.localPosition;

		ItemSelectMode = 1;

		// Every load starts in state 0; PreStageSet can later move stage 1 to state 7.
		StageStat.Stage.SetStageState(0);

		StagetState = StageStat.Stage.GetStageState();
		
		for(int i = 0;i<ItemUseFocus.Length;i++)
		{
			// Boxes and item icons are found as UseItemBox1 to UseItemBox3 and UseItem1 to
			// UseItem3, so slot i matches names ending in i+1.
			ItemUseFocus[i] = GameObject.Find("UseItemBox"+(i+1)).GetComponent<tk2dSprite>();
			
			UseItemSprite[i] = GameObject.Find("UseItem"+(i+1)).GetComponent<tk2dSprite>();
		}

		Menu = GameObject.Find("Menu");
		MenuBtn = GameObject.Find("BtnMenu").GetComponent<tk2dSprite>();

		BtnClose = GameObject.Find("btn_close");

		StageNameSprite = GameObject.Find("StageName").GetComponent<tk2dSprite>();

		StageNumSprite = GameObject.Find("MenuStNum").GetComponent<tk2dSprite>();
		// The sprite name is "n_" plus the stage number, e.g. "n_1" for stage 1.
		StageNumSprite.SetSprite("n_"+StageNum);

		SerifuLabel = GameObject.Find("Serifu").GetComponent<UILabel>();

		BtnTapObj = GameObject.Find("BtnTap");

		SerifuCloseBtn = GameObject.Find ("SerifuCloseBtn");
		
		KitchenTanaObj[0] = GameObject.Find("DoorLeftClose");
		KitchenTanaObj[1] = GameObject.Find("DoorLeftOpen");

		TikaShelfDoorObj = GameObject.Find("TikaShelfDoor");

		PillowObj = GameObject.Find("Pillow");

		BarrelFutaUpObj = GameObject.Find("BarrelFutaUp");

		SyokoBookUpObj = GameObject.Find("SyokoBookUp");
		SyokoBookPageObj = GameObject.Find("SyokoBookPage");

	}

	void Start()
	{
		// ActiveFalse runs after a 0.001 second delay rather than here, so the objects it hides
		// stay active a little longer.
		Invoke("ActiveFalse",0.001f);
	}

	void Update()
	{
		// Only the first touch is read, and only in the frame its Began phase is reported.
		if(Input.touchCount != 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

				RaycastHit hit;
				
				// The checks below are not exclusive: every block whose name matches runs, and
				// UpScreenSerifu runs for every hit.
				if(Physics.Raycast(ray,out hit,Mathf.Infinity))
				{
					// A hit on any gimmick child opens its close-up; UpScreen ignores it while
					// another close-up is open.
					for(int i = 0;i< child_num;i++)
					{
						if(hit.transform.name == stage_gimmic_obj[i].name)
						{
							UpScreen(hit.transform.name);
						}
					}

					// Names of at least five characters starting with "Item" carry an item number
					// after the prefix, e.g. "Item12" sends 12 to ItemGet; a non-numeric tail
					// makes int.Parse throw.
					if(hit.transform.name.Length >=5 &&hit.transform.name.Substring(0,4) == "Item")
					{
						int ItemNum = int.Parse(hit.transform.name.Substring(4));
						
						ItemManager.SendMessage("ItemGet",ItemNum);
					}

					if(hit.transform.name == "BtnLeft")
					{
						LeftMove();
					}

					if(hit.transform.name == "BtnRight")
					{
						RightMove();
					}

					if(hit.transform.name == "BtnMenu")
					{
						MenuOn();
					}

					if(hit.transform.name == "btn_close")
					{
						MenuOff();
					}

					if(hit.transform.name == "UpscreenCloseBtn")
					{
						// BackBtnStr holds the name recorded by the last close-up opener, so the
						// matching gimmick is returned to its place.
						BackBtnOnMouseDown(BackBtnStr);
					}

					if(hit.transform.name == "BtnTap")
					{
					}

					if(hit.transform.name == "SyokoTika")
					{
						DownMove();
					}
					
					if(hit.transform.name == "TikaKaidan")
					{
						UpMove();
					}

					if(hit.transform.name == "HallDoor")
					{
						GetOut();
					}

					if(hit.transform.name == "BtnIn")
					{
						GetIn();
					}

					//キッチン棚
					if(hit.transform.name == "DoorLeftClose"){KitchenDoorAction(1);}
					if(hit.transform.name == "DoorLeftOpen"){KitchenDoorAction(2);}

					//地下の部屋　戸棚
					if(hit.transform.name == "TikaShelfDoor"){TikaShelfDoorAction();}

					//まくら
					if(hit.transform.name == "Pillow"){PillowAction();}

					//樽の蓋
					if(hit.transform.name == "BarrelFutaUp")
					{
						BarrelFutaUpObj.SetActive(false);
					}

					//書庫　本
					if(hit.transform.name == "SyokoBookUp")
					{
						StartCoroutine(SyokoBookPageAction());
					}

					if(hit.transform.name == "BookBtn_Left")
					{
						AudioController.Play("ページめくる");
					}

					if(hit.transform.name == "BookBtn_Right")
					{
						AudioController.Play("ページめくる");
					}

					// Buttons and items also reach this call, so GimmicAction on Manager receives
					// every tapped name.
					UpScreenSerifu(hit.transform.name);
				}
			}
		}
	}

	//書庫　本めくるコルーチン
	IEnumerator SyokoBookPageAction()
	{
		// The book's collider stays off while the page is shown for 0.2 seconds, so taps during
		// that time are not raycast hits.
		AudioController.Play("ページめくる");

		SyokoBookUpObj.collider.enabled = false;
		SyokoBookPageObj.renderer.enabled = true;

		yield return new WaitForSeconds(0.2f);

		SyokoBookUpObj.collider.enabled = true;
		SyokoBookPageObj.renderer.enabled = false;
	}

	//枕アクション　触ると枕が持ち上がる
	void PillowAction()
	{
		if(!PillowFlg)
		{
			PillowObj.collider.enabled = false;
			
			// The pillow is raised 80 local units from its current position over 0.5 seconds; its
			// collider is off during the tween, and PillowFlg flips only in onComplete, so taps
			// alternate raise and lower only after each tween ends.
			Go.to(PillowObj.transform,0.5f,new GoTweenConfig()
			       .localPosition(new Vector3(PillowObj.transform.localPosition.x,
			                                  PillowObj.transform.localPosition.y + 80.0f,
			                                  PillowObj.transform.localPosition.z),false)
			       .onComplete((c) =>
			            {
				PillowObj.collider.enabled = true;
				PillowFlg = true;
			}));

		}else if(PillowFlg)
		{
			PillowObj.collider.enabled = false;
			
			Go.to(PillowObj.transform,0.5f,new GoTweenConfig()
			      .localPosition(new Vector3(PillowObj.transform.localPosition.x,
			                                 PillowObj.transform.localPosition.y - 80.0f,
			                                 PillowObj.transform.localPosition.z),false)
			       .onComplete((c) =>
			            {
				PillowObj.collider.enabled = true;
				PillowFlg = false;
			}));
		}
	}

	//地下の部屋、戸棚扉開閉アクション
	void TikaShelfDoorAction()
	{
		if(!TikaShelfDoorFlg)
		{
			AudioController.Play("戸棚開ける");

			TikaShelfDoorObj.collider.enabled = false;

			// Same pattern as the pillow: a 100 unit slide along local x over 0.5 seconds,
			// collider off until done, flag flipped on completion, with an open or close sound.
			Go.to(TikaShelfDoorObj.transform,0.5f,new GoTweenConfig()
			      .localPosition(new Vector3(TikaShelfDoorObj.transform.localPosition.x + 100.0f,
			                                 TikaShelfDoorObj.transform.localPosition.y,
			                                 TikaShelfDoorObj.transform.localPosition.z),false)
			       .onComplete((c) =>
			            {
				TikaShelfDoorObj.collider.enabled = true;
				TikaShelfDoorFlg = true;
			}));
		}
		else if(TikaShelfDoorFlg)
		{
			AudioController.Play("戸棚閉める");

			TikaShelfDoorObj.collider.enabled = false;
			
			Go.to(TikaShelfDoorObj.transform,0.5f,new GoTweenConfig()
			      .localPosition(new Vector3(TikaShelfDoorObj.transform.localPosition.x - 100.0f,
			                                 TikaShelfDoorObj.transform.localPosition.y,
			                                 TikaShelfDoorObj.transform.localPosition.z),false)
			       .onComplete((c) =>
			            {
				TikaShelfDoorObj.collider.enabled = true;
				TikaShelfDoorFlg = false;
			}));

		}
	}

	//キッチン棚アクション

	void KitchenDoorAction(int Num)
	{
		// 1 shows the open door and hides the closed one, 2 does the reverse; any other value does
		// nothing.
		if(Num == 1)
		{
			AudioController.Play("箱がや戸棚の空いた音");

			KitchenTanaObj[0].SetActive(false);
			KitchenTanaObj[1].SetActive(true);
		}
		else if(Num == 2)
		{
			AudioController.Play("箱がや戸棚の空いた音");

			KitchenTanaObj[0].SetActive(true);
			KitchenTanaObj[1].SetActive(false);
		}
	}


	/// <summary>
	/// aTime grows by half of deltaTime per frame, so the loop lasts about 2*sec seconds; alpha is
	/// sec minus aTime, e.g. sec = 1 fades from about 1 to 0 over two seconds, then cb runs if
	/// given.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, Action cb)
	{
		var aTime = 0f;
		while(aTime< sec)
		{
			aTime += Time.deltaTime/2f;
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,(sec - aTime));
			
			yield return 0;
		}
		
		if(cb != null)
			cb();
		
		yield return 0;
	}


	/// <summary>
	/// Like GoAlpha0 but alpha is aTime/sec, rising from near 0 to 1 over about 2*sec seconds
	/// before cb runs.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, Action cb)
	{
		var aTime = 0f;
		while(aTime< sec)
		{
			aTime += Time.deltaTime/2f;
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,(aTime/sec));
			
			yield return 0;
		}
		
		if(cb != null)
			cb();
		
		yield return 0;
	}

		


	void ScaleUpStat(bool stat)
	{
	}

	/// <summary>
	/// Upper floor: 0 goes to 5, 5 to 3, 3 to 2, 2 to 1 and 1 to 0, setting the room-name sprite
	/// each time; lower floor: 7 goes to 6. State 4 has no entry, so it is kept and StageMove only
	/// recenters the same background.
	/// </summary>
	public void RightMove()
	{
		AudioController.Play("移動音");

		if(FloorNum == 0)
		{
		if(!ScaleUp)
		{
			PrevStageState = StageStat.Stage.GetStageState();

			// On the lower floor a right move always leaves the left button passed to
			// MyException.Enable and the right one to MyException.Disable, whatever the starting
			// state.
			MyException.Enable (UiBtn[0]);
			MyException.Disable (UiBtn[1]);

			if (StagetState == 7)
			{
				StageStat.Stage.SetStageState(6);
				StageNameSprite.SetSprite("room_tika");
			}
			
			StagetState = StageStat.Stage.GetStageState();
			
			StageMove(PrevStageState);
		}
		}
		else if(FloorNum == 1)//2階
		{
			if(!ScaleUp)
			{
				PrevStageState = StageStat.Stage.GetStageState();

				if(StagetState == 0)
				{
					StageStat.Stage.SetStageState(5);
					StageNameSprite.SetSprite("room_syoko");
				}
				else if(StagetState == 1)
				{
					StageStat.Stage.SetStageState(0);
					StageNameSprite.SetSprite("room_bedroom");
				}
				else if(StagetState == 2)
				{
					StageStat.Stage.SetStageState(1);
					StageNameSprite.SetSprite("room_hall");
				}
				else if (StagetState == 3)
				{
					StageStat.Stage.SetStageState(2);
					StageNameSprite.SetSprite("room_entrance");
				}
				else if (StagetState == 5)
				{
					StageStat.Stage.SetStageState(3);
					StageNameSprite.SetSprite("room_kitchen");
				}

				StagetState = StageStat.Stage.GetStageState();
								
				StageMove(PrevStageState);
			}
		}
	}
	
	/// <summary>
	/// The mirror of RightMove: upper floor runs 0 to 1, 1 to 2, 2 to 3, 3 to 5 and 5 to 0; lower
	/// floor runs 6 to 7 with the button calls reversed.
	/// </summary>
	public void LeftMove()
	{
		AudioController.Play("移動音");

		if(FloorNum == 0)
		{
		if(!ScaleUp)
		{
			PrevStageState = StageStat.Stage.GetStageState();
			
			MyException.Disable (UiBtn[0]);
			MyException.Enable (UiBtn[1]);

			if (StagetState == 6)
			{
				StageStat.Stage.SetStageState(7);
				StageNameSprite.SetSprite("room_tika");
			}
			
			StagetState = StageStat.Stage.GetStageState();

			StageMove(PrevStageState);
		}
	}
		else if(FloorNum == 1)//2階
		{
			if(!ScaleUp)
			{
				PrevStageState = StageStat.Stage.GetStageState();
				
				if(StagetState == 0)
				{
					StageStat.Stage.SetStageState(1);
					StageNameSprite.SetSprite("room_hall");
				}
				else if(StagetState == 1)
				{
					StageStat.Stage.SetStageState(2);
					StageNameSprite.SetSprite("room_entrance");
				}
				else if(StagetState == 2)
				{
					StageStat.Stage.SetStageState(3);
					StageNameSprite.SetSprite("room_kitchen");
				}
				else if(StagetState == 3)
				{
					StageStat.Stage.SetStageState(5);
					StageNameSprite.SetSprite("room_syoko");
				}
				else if(StagetState == 5)
				{
					StageStat.Stage.SetStageState(0);
					StageNameSprite.SetSprite("room_bedroom");
				}
				
				StagetState = StageStat.Stage.GetStageState();

				StageMove(PrevStageState);
				
			}
		}
	}

	/// <summary>
	/// Only from state 5 does this move down, to state 6, and switch FloorNum to 0 so the arrows
	/// use the lower-floor rules; from any other state the room is kept and just recentered.
	/// </summary>
	public void DownMove()
	{
		//下に（書庫を抜けた）
		AudioController.Play("移動音");

		if(!ScaleUp)
		{
			PrevStageState = StageStat.Stage.GetStageState();

			if(StagetState == 5)
			{
				MyException.Enable (UiBtn[0]);
				MyException.Disable (UiBtn[1]);

				StageStat.Stage.SetStageState(6);
				StageNameSprite.SetSprite("room_tika");
				
				FloorNum = 0;
			}
			
			StagetState = StageStat.Stage.GetStageState();
			
			StageMove(PrevStageState);
		}
		
	}

	/// <summary>
	/// Only from state 6 does this return to state 5 and FloorNum 1, passing both arrows to
	/// MyException.Enable.
	/// </summary>
	public void UpMove()
	{
		//上に（書庫へ）
		AudioController.Play("移動音");

		if(!ScaleUp)
		{
			PrevStageState = StageStat.Stage.GetStageState();
			
			if(StagetState == 6)
			{
				MyException.Enable (UiBtn[0]);
				MyException.Enable (UiBtn[1]);

				StageStat.Stage.SetStageState(5);
				StageNameSprite.SetSprite("room_syoko");
				
				FloorNum = 1;
			}
			
			StagetState = StageStat.Stage.GetStageState();
			
			StageMove(PrevStageState);
		}
	}

	/// <summary>
	/// Only from state 1 does this go to state 4, hiding both arrows and showing BtnIn, which is
	/// the only way GetIn is reached.
	/// </summary>
	public void GetOut()
	{
		//外に出る
		AudioController.Play("移動音");

		if(!ScaleUp)
		{
			PrevStageState = StageStat.Stage.GetStageState();
			
			if(StagetState == 1)
			{

				UiBtn[0].gameObject.SetActive(false);
				UiBtn[1].gameObject.SetActive(false);
				UiBtn[2].gameObject.SetActive(true);

				StageStat.Stage.SetStageState(4);
				StageNameSprite.SetSprite("room_garden");
			}


			
			StagetState = StageStat.Stage.GetStageState();
			
			StageMove(PrevStageState);
		}
	}

	/// <summary>
	/// Only from state 4 does this return to state 1, showing the arrows again and hiding BtnIn.
	/// </summary>
	public void GetIn()
	{
		//外から入る
		AudioController.Play("移動音");

		if(!ScaleUp)
		{
			PrevStageState = StageStat.Stage.GetStageState();
			
			if(StagetState == 4)
			{
				UiBtn[0].gameObject.SetActive(true);
				UiBtn[1].gameObject.SetActive(true);
				UiBtn[2].gameObject.SetActive(false);
				
				StageStat.Stage.SetStageState(1);
				StageNameSprite.SetSprite("room_hall");
			}
			
			
			
			StagetState = StageStat.Stage.GetStageState();
			
			StageMove(PrevStageState);
		}
	}

	
	public void PreStageSet()
	{
		StartStageSet(StageNum);
	}
	
	/// <summary>
	/// Only stage 1 has a start setup: state 7 on the lower floor. StageMove uses the stored
	/// PrevStageState, e.g. 0 after Awake, so Bg1 leaves the center for Bg8's old slot and Bg8
	/// takes the center.
	/// </summary>
	public void StartStageSet(int Num)
	{
		switch(Num)
		{
		case 1:
			StageStat.Stage.SetStageState(7);
			StageNameSprite.SetSprite("room_tika");	

			StagetState = StageStat.Stage.GetStageState();
			
			StageMove(PrevStageState);

			MyException.Disable (UiBtn[0]);
			MyException.Enable (UiBtn[1]);

			FloorNum = 0;

			break;
		default:
			break;
		}
	}	


	/// <summary>
	/// Swaps slots: the previous background takes the new one's position and the new one moves to
	/// center. E.g. prev 0 and current 1 puts Bg1 where Bg2 was and Bg2 at TempCenterPos; with prev
	/// equal to current the background is only recentered. Nothing moves while slide_on_flag is
	/// set.
	/// </summary>
	void StageMove(int prevstage)
	{
		if(!slide_on_flag)
		{
			StageSet[prevstage].transform.localPosition = StageSet[StagetState].transform.localPosition;
			StageSet[StagetState].transform.localPosition = TempCenterPos;
		}
	}

	void SelectMode(int SelectMode)
	{
		ItemSelectMode = SelectMode;
	}

	/// <summary>
	/// ItemFrame is 1 to 3 and becomes array index ItemFrame-1 in the called methods.
	/// </summary>
	void UseItemFrame(int ItemFrame)
	{
		switch(ItemSelectMode)
		{
		case 1:
			//シングル
			SingleItemSelect(ItemFrame);
			break;
		case 2:
			//シングル
			SingleItemSelect(ItemFrame);
			break;
		case 3:
			//シングル
			SingleItemSelect(ItemFrame);
			break;
		default:
			//マルチ
			MultipleItemSelect(ItemFrame);
			break;
		}
	}

	void MultipleItemSelect(int ItemFrame)
	{

	}

	/// <summary>
	/// Three taps on one slot cycle it: the first turns its box on and turns off any other lit box,
	/// telling Manager each removed item's sprite name; the second opens that item's close-up
	/// through ItemUpScreen and sets ItemUp; the third turns the box off. The second and third
	/// branches test every slot, not only the tapped one.
	/// </summary>
	void SingleItemSelect(int ItemFrame)
	{
		if(!ItemPush[ItemFrame-1])
		{
			AudioController.Play("アイテムユーズオン");

			//既にonの物をオフに
			for(int i = 0;i<ItemUseFocus.Length;i++)
			{
				//既にon状態の物があれば、それをオフに
				if(ItemUseFocus[i].GetCurrentSpriteDef().name == "item_box_on" && i != ItemFrame-1)
				{
					ItemUseFocus[i].SetSprite("item_box_off");

					ItemPush[i] = false;
					ItemUp[i] = false;

					Manager.SendMessage("ItemUseFlgOff",UseItemSprite[i].GetCurrentSpriteDef().name);
				}
			}

			ItemUseFocus[ItemFrame-1].SetSprite("item_box_on");

			ItemPush[ItemFrame-1] = true;
		}
		else
			if((ItemPush[0] && !ItemUp[0]) || (ItemPush[1] && !ItemUp[1]) || (ItemPush[2] && !ItemUp[2]))
		{

			string UseItemName = UseItemSprite[ItemFrame-1].GetCurrentSpriteDef().name;
			ItemUpScreen(UseItemName);

			//既にon状態の物をオフに
			for(int i = 0;i<ItemUseFocus.Length;i++)
			{
				//既にon状態の物があれば、それをオフに
				if(ItemUseFocus[i].GetCurrentSpriteDef().name == "item_box_on" && i != ItemFrame-1)
				{
					ItemUseFocus[i].SetSprite("item_box_off");
					
					ItemPush[i] = false;
					ItemUp[i] = false;		

					Manager.SendMessage("ItemUseFlgOff",UseItemSprite[i].GetCurrentSpriteDef().name);
				}
			}
			
			ItemUseFocus[ItemFrame-1].SetSprite("item_box_on");

			ItemUp[ItemFrame-1] = true;
			ItemPush[ItemFrame-1] = true;
		}
		else if (ItemPush[0] && ItemUp[0] || (ItemPush[1] && ItemUp[1]) || (ItemPush[2] && ItemUp[2]))
		{
			AudioController.Play("アイテムユーズオフ");

			ItemUseFocus[ItemFrame-1].SetSprite("item_box_off");

			ItemPush[ItemFrame-1] = false;
			ItemUp[ItemFrame-1] = false;

			// After switching off, every off box with a visible item has both flags cleared, so
			// all such slots start again from the first branch.
			for(int i = 0;i<ItemUseFocus.Length;i++)
			{
				//もし両方オフの場合ボタンの押し込みを解除する
				if(ItemUseFocus[i].GetCurrentSpriteDef().name == "item_box_off" && UseItemSprite[i].renderer.enabled)
				{
					ItemPush[i] = false;
					ItemUp[i] = false;
				}
			}
		}

	}

	/// <summary>
	/// Turns a lit slot off and disables its item collider, then re-enables the collider and clears
	/// the flags of every off box whose item is visible, which includes the slot just turned off
	/// when its item is shown.
	/// </summary>
	void FrameChange(int ItemFrame)
	{
		if(ItemUseFocus[ItemFrame-1].GetCurrentSpriteDef().name == "item_box_on")
		{
			ItemUseFocus[ItemFrame-1].SetSprite("item_box_off");

			ItemPush[ItemFrame-1] = false;	
			ItemUp[ItemFrame-1] = false;

			UseItemSprite[ItemFrame-1].collider.enabled = false;
		}

		for(int i = 0;i<ItemUseFocus.Length;i++)
		{
			if(ItemUseFocus[i].GetCurrentSpriteDef().name == "item_box_off" && UseItemSprite[i].renderer.enabled)
			{
				UseItemSprite[i].collider.enabled = true;

				ItemPush[i] = false;
				ItemUp[i] = false;
			}
		}

	}

	/// <summary>
	/// While any visible item's box is lit, the colliders of every visible item whose box is off
	/// are disabled.
	/// </summary>
	void ItemGetCheck()
	{
		for(int i = 0;i< ItemUseFocus.Length;i++)
		{
			//スプライトがonであり、かつ表示されていた場合
			if(ItemUseFocus[i].GetCurrentSpriteDef().name == "item_box_on" && UseItemSprite[i].renderer.enabled)
			{
				//アイテムを拾っているかも知れないので、残りのアイテム全てのコライダーをオフにしておく
				for(int j = 0;j<ItemUseFocus.Length;j++)
				{
					if(ItemUseFocus[j].GetCurrentSpriteDef().name == "item_box_off" && UseItemSprite[j].renderer.enabled)
					{
						UseItemSprite[j].collider.enabled = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Acts only while no close-up is open. It records the name in UpScreenNameString and
	/// BackBtnStr, hides the arrows (BtnIn in state 4), and moves the matching gimmick to the x and
	/// y of Bg1's load-time position while keeping its own z.
	/// </summary>
	public void UpScreen(string UpScreenName)
	{
			if(UpScreenNameString == string.Empty)
			{
				AudioController.Play("移動音");

				UpscreenCloseBtn.SetActive(true);
				UpscreenCloseBtn.collider.enabled = true;

				UpScreenNameString = UpScreenName;

				//キャラクター表示
				CM.CharaFaceOn();

				BackBtnStr = UpScreenName;

				if(StagetState == 4)
				{


					UiBtn[2].gameObject.SetActive(false);
				}
				else
				{
					UiBtn[0].gameObject.SetActive(false);
					UiBtn[1].gameObject.SetActive(false);
				}


				ScaleUpStat(false);
				
				for(int i = 0;i < stage_gimmic_obj.Length; i++)
				{
					if(UpScreenName == stage_gimmic_obj[i].name)
					{
						stage_gimmic_obj[i].transform.position = new Vector3(StagePos[0].x,
						                                                     StagePos[0].y,
						                                     gimmic_pos[i].z);
						break;
					}
				}
			}
	}

	//とある条件を満たすとセリフを表示
	public void SerifuUp(string UpScreenName)
	{
		if(UpScreenNameString == string.Empty)
		{
			AudioController.Play("移動音");
			
			UpScreenNameString = UpScreenName;
			
			//キャラクター表示
			CM.CharaFaceOn();
			
			BackBtnStr = UpScreenName;
			
			//現在のステージ状況でUIの表示、非表示を切り替える
			if(StagetState == 4)
			{
				UiBtn[2].gameObject.SetActive(false);
			}
			else
			{
				UiBtn[0].gameObject.SetActive(false);
				UiBtn[1].gameObject.SetActive(false);
			}
			
			ScaleUpStat(false);
			
			//拡大　ギミック
			for(int i = 0;i < stage_gimmic_obj.Length; i++)
			{
				if(UpScreenName == stage_gimmic_obj[i].name)
				{
					stage_gimmic_obj[i].transform.position = new Vector3(StagePos[0].x,
					                                                     StagePos[0].y,
					                                                     gimmic_pos[i].z);
					break;
				}
			}
		}
	}

	public void PreBackBtn()
	{
		BackBtnOnMouseDown(UpScreenNameString);
	}

	/// <summary>
	/// Restores the buttons for the current state, hides the close button and characters, returns
	/// the named gimmick to its saved position, and empties UpScreenNameString so a new close-up
	/// can open; a name matching no gimmick moves nothing.
	/// </summary>
	public void BackBtnOnMouseDown(string BackBtnName)
	{
		AudioController.Play("閉じる音");

		if(StagetState == 4)
		{
			UiBtn[2].gameObject.SetActive(true);
		}
		else
		{
			UiBtn[0].gameObject.SetActive(true);
			UiBtn[1].gameObject.SetActive(true);
		}

		ScaleUpStat(true);
		
		UpscreenCloseBtn.SetActive(false);

		//すべてのキャラを切る
		CM.CharaUpAllOff();

		//キャラクター非表示
		CM.CharaFaceOff();

		for(int i = 0;i < stage_gimmic_obj.Length; i++)
		{
			if(BackBtnName == stage_gimmic_obj[i].name)
			{
				stage_gimmic_obj[i].transform.position = gimmic_pos[i];
				
				break;
			}
		}

		UpScreenNameString = string.Empty;
	}

	/// <summary>
	/// Same undo as BackBtnOnMouseDown, but without the close sound.
	/// </summary>
	public void ItemGetUpBack(string BackBtnName)
	{
		if(StagetState == 4)
		{
			UiBtn[2].gameObject.SetActive(true);
		}
		else
		{
			UiBtn[0].gameObject.SetActive(true);
			UiBtn[1].gameObject.SetActive(true);
		}
		
		ScaleUpStat(true);
		
		UpscreenCloseBtn.SetActive(false);
		
		//すべてのキャラを切る
		CM.CharaUpAllOff();
		
		//キャラクター非表示
		CM.CharaFaceOff();
		
		for(int i = 0;i < stage_gimmic_obj.Length; i++)
		{
			if(BackBtnName == stage_gimmic_obj[i].name)
			{
				stage_gimmic_obj[i].transform.position = gimmic_pos[i];
				
				break;
			}
		}

		UpScreenNameString = string.Empty;
	}

	/// <summary>
	/// Item variant of UpScreen: it also passes the name to CM.SerifuChange, and an item name
	/// usually matches no gimmick, so nothing is moved.
	/// </summary>
	public void ItemUpScreen(string UpScreenName)
	{
		if(UpScreenNameString == string.Empty)
		{
			AudioController.Play("移動音");
			
			UpscreenCloseBtn.SetActive(true);
			UpscreenCloseBtn.collider.enabled = true;
			
			UpScreenNameString = UpScreenName;
			
			//キャラクター表示
			CM.CharaFaceOn();

			CM.SerifuChange(UpScreenName);
			
			BackBtnStr = UpScreenNameString;

			if(StagetState == 4)
			{
				UiBtn[2].gameObject.SetActive(false);
			}
			else
			{
				UiBtn[0].gameObject.SetActive(false);
				UiBtn[1].gameObject.SetActive(false);
			}
			
			ScaleUpStat(false);
			
			for(int i = 0;i < stage_gimmic_obj.Length; i++)
			{
				if(UpScreenName == stage_gimmic_obj[i].name)
				{
					stage_gimmic_obj[i].transform.position = new Vector3(StagePos[0].x,
					                                                     StagePos[0].y,
					                                     gimmic_pos[i].z);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Hides the navigation buttons, shows the big banner and hides the other ads before showing
	/// the menu; MenuOff reverses each step.
	/// </summary>
	void MenuOn()
	{
		AudioController.Play("メニューボタン音");

		if(StagetState == 4)
		{
			UiBtn[2].gameObject.SetActive(false);
		}
		else
		{
			UiBtn[0].gameObject.SetActive(false);
			UiBtn[1].gameObject.SetActive(false);
		}

		AM.AdShowBigBanner();
		AM.AdHideBanner();
		AM.AdHideBanner2();
		AM.AdHideIcon();

		Menu.SetActive(true);

		BtnClose.SetActive(true);

	}

	void MenuOff()
	{
		AudioController.Play("閉じる音");
		
		if(StagetState == 4)
		{
			UiBtn[2].gameObject.SetActive(true);
		}
		else
		{
			UiBtn[0].gameObject.SetActive(true);
			UiBtn[1].gameObject.SetActive(true);
		}

		AM.AdHideBigBanner();
		AM.AdShowBanner();
		AM.AdShowBanner2();
		AM.AdShowIcon();
		
		Menu.SetActive(false);
		
		BtnClose.SetActive(false);

	}


	/// <summary>
	/// Known prop names set the speaker and a line of dialogue in SerifuLabel; every name, matched
	/// or not, is then sent to Manager as GimmicAction.
	/// </summary>
	void UpScreenSerifu(string Name)
	{
		switch(Name)
		{
		case "Barrel":
			CM.CharaNameChange("Shirayuki");
			SerifuLabel.text = "樽だわ！";
			break;
		case "DeskLeft":
			CM.CharaNameChange("Shirayuki");
			SerifuLabel.text = "何かないかしら？";
			break;
		case "DeskRight":
			CM.CharaNameChange("Shirayuki");
			SerifuLabel.text = "何かないかしら？";
			break;
		case "GardenMonooki":
			CM.CharaNameChange("Shirayuki");
			SerifuLabel.text = "物置ね！\n何かないかしら？";
			break;
		case "KitchenKamado":
			CM.CharaNameChange("Shirayuki");
			SerifuLabel.text = "かまどね！\n何かないかしら？";
			break;
		case "KitchenTana":
			CM.CharaNameChange("Shirayuki");
			SerifuLabel.text = "何かないかしら？";
			break;
		case "MirrorSS":
			CM.CharaNameChange("Shirayuki");
			SerifuLabel.text = "鏡ね！\n私の顔が映っているわ・・・";
			break;
		case "TableLeft":
			CM.CharaNameChange("Shirayuki");
			SerifuLabel.text = "何かないかしら？";
			break;
		case "TableRight":
			CM.CharaNameChange("Shirayuki");
			SerifuLabel.text = "何かないかしら？";
			break;
		case "BedRoomBook":
			CM.CharaNameChange("Shirayuki");
			SerifuLabel.text = "何か書いてあるわね";
			break;
		case "SyokoBook":
			CM.CharaNameChange("Shirayuki");
			SerifuLabel.text = "本みたいね！";
			break;

		//ここまでアイテムが関係ないフレーム

		default:
			break;
		}

		Manager.SendMessage("GimmicAction",Name);


	}

	/// <summary>
	/// Hides the menu, close buttons, tap object, dialogue close button, BtnIn and the open kitchen
	/// door, so the scene shows the closed door and the upper-floor arrows at start.
	/// </summary>
	void ActiveFalse()
	{
		Menu.SetActive(false);
		UpscreenCloseBtn.SetActive(false);
		BtnClose.SetActive(false);

		BtnTapObj.SetActive(false);

		SerifuCloseBtn.SetActive(false);

		UiBtn[2].gameObject.SetActive(false);

		//キッチン棚
		KitchenTanaObj[1].SetActive(false);


	}
}
