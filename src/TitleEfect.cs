/*
 * Loops three title sprites with tweens: one rocks its z rotation between 1 and -1, one bobs 10
 * units up and down, and one pulses its scale between 0.8 and 1. Each method starts one tween
 * whose completion flips that sprite's EffectFlg entry and calls the method again.
 */
using UnityEngine;

public class TitleEfect : MonoBehaviour {

	public tk2dSprite[] ManSprite;
	/// <summary>
	/// Needs at least three entries, paired by index with ManSprite.
	/// </summary>
	public bool[] EffectFlg;

	// Use this for initialization
	void Start () {
	
		ManEffect1();
		ManEffect2();
		ManEffect3();
		
	}

	void ManEffect1() {
	
		if(!EffectFlg[0])
		{
			Go.to(ManSprite[0].transform, 0.5f, new GoTweenConfig()
				.rotation(new Vector3(0, 0, 1), false)
				.onComplete(c => {
					EffectFlg[0] = true;
					ManEffect1();
				}));
		}
		if(EffectFlg[0])
		{
			Go.to(ManSprite[0].transform, 0.5f, new GoTweenConfig()
				.rotation(new Vector3(0, 0, -1), false)
				.onComplete(c => {
					EffectFlg[0] = false;
					ManEffect1();
				}));
		}
	}
	
	void ManEffect2() {
	
		if(!EffectFlg[1])
		{
			// The target is taken from the position at call time, so each leg moves 10 units from
			// where the sprite stands then.
			Go.to(ManSprite[1].transform, 0.8f, new GoTweenConfig()
				.position(new Vector3(ManSprite[1].transform.position.x, ManSprite[1].transform.position.y + 10, ManSprite[1].transform.position.z), false)
				.onComplete(c => {
					EffectFlg[1] = true;
					ManEffect2();
				}));
		}
		if(EffectFlg[1])
		{
			Go.to(ManSprite[1].transform, 0.8f, new GoTweenConfig()
				.position(new Vector3(ManSprite[1].transform.position.x, ManSprite[1].transform.position.y - 10, ManSprite[1].transform.position.z), false)
				.onComplete(c => {
					EffectFlg[1] = false;
					ManEffect2();
				}));
		}
	}
	
	void ManEffect3() {
	
		if(!EffectFlg[2])
		{
			Go.to(ManSprite[2].transform, 0.5f, new GoTweenConfig()
				.scale(new Vector3(0.8f, 0.8f, 1), false)
				.onComplete(c => {
					EffectFlg[2] = true;
					ManEffect3();
				}));
		}
		if(EffectFlg[2])
		{
			Go.to(ManSprite[2].transform, 0.5f, new GoTweenConfig()
				.scale(new Vector3(1f, 1f, 1), false)
				.onComplete(c => {
					EffectFlg[2] = false;
					ManEffect3();
				}));
		}
	}
}
