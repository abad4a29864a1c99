/*
 * On a click, marks the current level, named like "st2", as cleared under the key "StageNo2" and
 * loads StageSelect.
 */
using UnityEngine;

//ClearObjに付けるステージクリア処理
public class StageClear : MonoBehaviour
{
	void OnMouseDown()
	{
		//ステージ番号（"st2" → 2）
		int StageNum = int.Parse(Application.loadedLevelName.Substring(2));

		PlayerPrefs.SetInt("StageNo" + StageNum, 1);

		Application.LoadLevel("StageSelect");
	}
}
