/*
 * Drives stage selection. Start unlocks each stage that has a PlayerPrefs key, plus the stage
 * after it. Update raycasts a single new touch to load a stage, return to the title or switch
 * between two stage pages.
 */
using UnityEngine;

public class StageSelect : MonoBehaviour {

	public GameObject[] StageObj;

	public GameObject[] StageClear;

	int TagetStageNum;

	public GameObject[] DirBtn;

	public GameObject[] Stage;

	// Use this for initialization
	void Start () {
		
		// StageObj and StageClear need at least 24 entries. A key for stage n unlocks indexes n-1
		// and n, so StageNo3 enables colliders on StageObj[2] and StageObj[3].
		for (int i = 0; i < 24; i++){
			
			if(PlayerPrefs.HasKey("StageNo"+(i+1))){
				StageClear[i].SetActive(true);
				StageObj[i].collider.enabled = true;
				
				if(i != 23){
					StageObj[i+1].collider.enabled = true;
				}
			}
			
		}
		
		if(PlayerPrefs.HasKey("StageNo12")){
			DirBtn[0].SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.touchCount != 0 && Input.touchCount <= 1){//マルチタッチに対する回避処理
			
			if (Input.GetTouch(0).phase == TouchPhase.Began) { 
				
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position); 
				RaycastHit hit; 
				
				if (Physics.Raycast(ray , out hit, Mathf.Infinity)){ 
					
					foreach(GameObject BtnObj in StageObj){
					
						if(hit.transform == BtnObj.transform)
						{
							AudioController.Play("ボタン系");
									
							// The touched name, after its first five characters, must be an
							// integer, which int.Parse turns into the scene suffix.
							TagetStageNum = int.Parse(hit.transform.name.Substring(5));
							Application.LoadLevel("st"+TagetStageNum);
							
						}
					}
					
					if(hit.transform.name == "btn_home")
					{
						AudioController.Play("ボタン系");
						Application.LoadLevel("Title");
					}
										
					if(hit.transform.name == "btn_right")
					{
						Stage[0].SetActive(true);
						Stage[1].SetActive(false);
						DirBtn[0].SetActive(false);
						DirBtn[1].SetActive(true);
					}
					
					if(hit.transform.name == "btn_left")
					{
						Stage[0].SetActive(false);
						Stage[1].SetActive(true);
						DirBtn[0].SetActive(true);
						DirBtn[1].SetActive(false);
					}
					
				} 
				
			} 
		}
			
	}
}
