/*
 * Moves this object to the given y, keeping its x and z.
 */
using UnityEngine;

public class Toolarea : MonoBehaviour
{
	//ツールエリアを広告エリアの上端に合わせる
	void AdAreaGet(float y){
		transform.position = new Vector3(transform.position.x, y, transform.position.z);
	}
}
