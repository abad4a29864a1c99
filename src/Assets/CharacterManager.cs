/*
 * Drives the conversation display: it shows or hides the character sprites in CharaSprite by
 * matching their GameObject names, swaps a character's expression sprite, fills the name and line
 * labels, and toggles the dialogue window and the collection pop-up. The sprites, labels and
 * windows come from public fields set on the component, so every method assumes those references
 * are assigned. SerifuChange only writes the text; the window itself is shown separately through
 * CharaFaceOn.
 */
using UnityEngine;

//キャラクター管理　立ち絵、表情、名前、会話ウィンドウ
public class CharacterManager : MonoBehaviour
{
	//立ち絵（Shirayuki, Prince, ShirayukiMirror）
	public tk2dSprite[] CharaSprite;

	//会話ウィンドウ
	public GameObject SerifuWindow;

	public UILabel CharaNameLabel;
	public UILabel SerifuLabel;

	//コレクション発見ポップアップ
	public GameObject CollectionPopUp;

	/// <summary>
	/// Every sprite whose name matches is shown, so duplicates are all affected; a name with no
	/// match changes nothing.
	/// </summary>
	public void CharaUpOn(string CharaName)
	{
		for(int i = 0;i<CharaSprite.Length;i++)
		{
			if(CharaSprite[i].name == CharaName)
			{
				CharaSprite[i].renderer.enabled = true;
			}
		}
	}

	public void CharaUpOff(string CharaName)
	{
		for(int i = 0;i<CharaSprite.Length;i++)
		{
			if(CharaSprite[i].name == CharaName)
			{
				CharaSprite[i].renderer.enabled = false;
			}
		}
	}

	public void CharaUpAllOff()
	{
		for(int i = 0;i<CharaSprite.Length;i++)
		{
			CharaSprite[i].renderer.enabled = false;
		}
	}

	//表情の変更　スプライト名の頭でキャラクターを決める
	public void CharacterFaceChange(string SpriteName)
	{
		string CharaName = string.Empty;

		// The prefix picks the owner, e.g. "prince_smile" gives "Prince", and that name is then
		// matched against the sprites; a sprite name with none of these prefixes leaves CharaName
		// empty.
		if(SpriteName.StartsWith("sirayuki_")){CharaName = "Shirayuki";}
		if(SpriteName.StartsWith("prince_")){CharaName = "Prince";}
		if(SpriteName.StartsWith("mirror_")){CharaName = "ShirayukiMirror";}

		for(int i = 0;i<CharaSprite.Length;i++)
		{
			if(CharaSprite[i].name == CharaName)
			{
				CharaSprite[i].SetSprite(SpriteName);
			}
		}
	}

	public void CharaNameChange(string CharaName)
	{
		// A name with no case leaves the label showing the previous speaker.
		switch(CharaName)
		{
		case "Shirayuki":
			CharaNameLabel.text = "白雪姫";
			break;
		case "Prince":
			CharaNameLabel.text = "王子";
			break;
		case "ShirayukiMirror":
			CharaNameLabel.text = "鏡の白雪姫";
			break;
		}
	}

	public void CharaFaceOn()
	{
		SerifuWindow.SetActive(true);
	}

	public void CharaFaceOff()
	{
		SerifuWindow.SetActive(false);
	}

	//アイテムを拡大したときのセリフ
	public void SerifuChange(string ItemName)
	{
		// An item with no case leaves both labels as they were, so the previous line stays on
		// screen.
		switch(ItemName)
		{
		case "st1_book":
			CharaNameChange("Shirayuki");
			SerifuLabel.text = "本ね！\n何か書いてあるかしら？";
			break;
		case "st2_key":
		case "st16_key":
			CharaNameChange("Shirayuki");
			SerifuLabel.text = "鍵だわ！\nどこの鍵かしら？";
			break;
		case "st3_syokotana_handle":
			CharaNameChange("Shirayuki");
			SerifuLabel.text = "取っ手ね！\nどこかに付けられそうだわ";
			break;
		case "st4_matti":
			CharaNameChange("Shirayuki");
			SerifuLabel.text = "マッチだわ！\n火をつけられそうね";
			break;
		case "st4_wood_stick":
			CharaNameChange("Shirayuki");
			SerifuLabel.text = "木の棒ね！";
			break;
		case "kitchen_1_bwol":
			CharaNameChange("Shirayuki");
			SerifuLabel.text = "ボールね！\n何か入れられそうだわ";
			break;
		case "st7_tawasi":
			CharaNameChange("Shirayuki");
			SerifuLabel.text = "たわしね！\n汚れを落とせそうだわ";
			break;
		case "st12_ono":
			CharaNameChange("Shirayuki");
			SerifuLabel.text = "斧だわ！\n何かを壊せそうね";
			break;
		case "st13_driver":
			CharaNameChange("Shirayuki");
			SerifuLabel.text = "ドライバーの先ね！";
			break;
		case "st13_driver_base":
			CharaNameChange("Shirayuki");
			SerifuLabel.text = "ドライバーの持ち手ね！";
			break;
		case "st13_driver_mainasu":
			CharaNameChange("Shirayuki");
			SerifuLabel.text = "マイナスドライバーね！";
			break;
		case "st13_driver_purasu":
			CharaNameChange("Shirayuki");
			SerifuLabel.text = "プラスドライバーね！";
			break;
		case "st16_hataki":
			CharaNameChange("Shirayuki");
			SerifuLabel.text = "はたきね！\nほこりを払えそうだわ";
			break;
		case "st17_houtyou":
			CharaNameChange("Shirayuki");
			SerifuLabel.text = "包丁だわ！\n何かを切れそうね";
			break;
		case "st18_board_water":
			CharaNameChange("Shirayuki");
			SerifuLabel.text = "ボールに水が入っているわ";
			break;
		default:
			break;
		}
	}

	public void CollectionOn()
	{
		CollectionPopUp.SetActive(true);
	}
}
