/*
 * Holds the current game mode, which the two public methods switch between survival and creative.
 */
using UnityEngine;

public class GameType : MonoBehaviour {

	public enum GameMode
	{
		Survival,
		Creative
	}

	public static GameType instance;
	public GameType.GameMode gameStatus;

	public void CreateSurvival()
	{
		gameStatus = GameMode.Survival;
	}

	public void CreateCreative()
	{
		gameStatus = GameMode.Creative;
	}
	
	void Update () {
	
	}
}
