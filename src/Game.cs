/*
 * Holds callback fields for game events. SetPlayerInfoCallBack stores a callback that takes an int
 * and a float, and GameStart only writes the player's current gold from PlayerInfo to the log.
 */
using System;
using UnityEngine;
/// <summary>
/// 游戏机制类
/// </summary>
public class Game
{
	private Action gameOverBack;
	private Action restartCallBack;
	private Action openSkillCallBack;
	private Action<int, float> playerUpdate;

	internal void SetPlayerInfoCallBack(Action<int, float> playerUpdate)
	{
		this.playerUpdate = playerUpdate;
	}
	//状态机开始结束
	public void GameStart()
	{
		Debug.Log(PlayerInfo.Instance().Golds + "                                    ---------");
	}

    //胜利
    public void GameComplete()
	{
	}
}
