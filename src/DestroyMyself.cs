using UnityEngine;

public class DestroyMyself : MonoBehaviour {

	public TitleEfect TE;

	// Use this for initialization
	void Start () {
	
		// The object is destroyed 0.2 seconds after Start, so it stays visible about that long.
		Destroy(gameObject , 0.2f);
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
