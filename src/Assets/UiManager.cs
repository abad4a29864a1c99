using UnityEngine;

//各ステージのマネージャーが持つUIマネージャー
public class UiManager : MonoBehaviour
{
}
