/*
 * Switches an object's visibility and its collider together, so a hidden object also stops being
 * hit by taps and raycasts; the tk2dSprite overloads forward to the GameObject versions.
 */
using UnityEngine;

//表示とコライダーをまとめてオン・オフする
public class MyException
{
	public static void Enable(GameObject obj)
	{
		obj.renderer.enabled = true;
		obj.collider.enabled = true;
	}

	public static void Disable(GameObject obj)
	{
		obj.renderer.enabled = false;
		obj.collider.enabled = false;
	}

	public static void Enable(tk2dSprite sprite)
	{
		Enable(sprite.gameObject);
	}

	public static void Disable(tk2dSprite sprite)
	{
		Disable(sprite.gameObject);
	}

	//NGUIのスプライトはレンダラーを持たないので、ウィジェット自体をオン・オフ
	public static void Enable(UISprite sprite)
	{
		sprite.enabled = true;
		sprite.collider.enabled = true;
	}

	public static void Disable(UISprite sprite)
	{
		sprite.enabled = false;
		sprite.collider.enabled = false;
	}
}
