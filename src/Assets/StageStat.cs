/*
 * Holds one int in a static shared instance; it reads 0 until set.
 */
using UnityEngine;

//ステージ状況（プレイヤーが今いる部屋）
public class StageStat
{
	public static StageStat Stage = new StageStat();

	private int StageState;

	public void SetStageState(int Num)
	{
		StageState = Num;
	}

	public int GetStageState()
	{
		return StageState;
	}
}
