/*
 * Keeps three item slots. Stage items named Item1, Item2, ... are collected once in Awake. Picking
 * one up hides it and shows its sprite in the first empty slot, and tapping a slot tells BM which
 * slot was chosen and Manager which sprite to use. A slot counts as empty while its renderer is
 * disabled.
 */
using UnityEngine;
using System.Collections.Generic;

//アイテム管理　拾ったアイテムをアイテム枠（UseItem1〜3）に入れ、使ったら枠から外す
public class ItemManager : MonoBehaviour
{
	public BtnManager BM;

	private GameObject Manager;

	//シーンのアイテム（Item1, Item2 ...）と最初のスプライト名　拾った後も番号で取り出せる
	private List<GameObject> ItemObj = new List<GameObject>();
	private List<string> ItemName = new List<string>();

	private tk2dSprite[] UseItemSprite = new tk2dSprite[3];

	void Awake()
	{
		Manager = GameObject.Find("Manager");

		// Stops at the first missing number: with Item1, Item2 and Item4, only the first two are
		// kept. Sprite names are stored now because Find cannot reach an item once it is
		// deactivated.
		for(int i = 1;GameObject.Find("Item"+i) != null;i++)
		{
			ItemObj.Add(GameObject.Find("Item"+i));
			ItemName.Add(ItemObj[i-1].GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		}

		for(int i = 0;i<UseItemSprite.Length;i++)
		{
			UseItemSprite[i] = GameObject.Find("UseItem"+(i+1)).GetComponent<tk2dSprite>();
		}
	}

	void Update()
	{
		if(Input.touchCount != 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

			RaycastHit hit;

			if(Physics.Raycast(ray,out hit,Mathf.Infinity))
			{
				//アイテム枠をタップ　枠の選択と、ステージのアイテム使用へ
				for(int i = 0;i<UseItemSprite.Length;i++)
				{
					if(hit.transform == UseItemSprite[i].transform)
					{
						BM.SendMessage("UseItemFrame",i+1);
						Manager.SendMessage("UseItem",UseItemSprite[i].GetCurrentSpriteDef().name);
					}
				}
			}
		}
	}

	//アイテムを拾う　空いている最初の枠に入れる
	public void ItemGet(int ItemNum)
	{
		// ItemNum is 1-based; with all three slots full the item is still hidden but lands in no
		// slot.
		ItemObj[ItemNum-1].SetActive(false);

		BM.SendMessage("ItemGetCheck");

		for(int i = 0;i<UseItemSprite.Length;i++)
		{
			if(!UseItemSprite[i].renderer.enabled)
			{
				UseItemSprite[i].SetSprite(ItemName[ItemNum-1]);
				UseItemSprite[i].renderer.enabled = true;
				UseItemSprite[i].collider.enabled = true;
				break;
			}
		}
	}

	//使ったアイテムを枠から外す
	public void UseItemViewDisable(string SpriteName)
	{
		for(int i = 0;i<UseItemSprite.Length;i++)
		{
			if(UseItemSprite[i].renderer.enabled && UseItemSprite[i].GetCurrentSpriteDef().name == SpriteName)
			{
				UseItemSprite[i].renderer.enabled = false;
				UseItemSprite[i].collider.enabled = false;

				BM.SendMessage("FrameChange",i+1);
				break;
			}
		}
	}
}
