/*
 * Game-wide values: the map level and the switch flags are plain statics, while the player name,
 * the two current player ids, per-player health and stamina, and coins go through PlayerPrefs. The
 * health and stamina keys end in the player id, so player 13's health is kept under Health13.
 * Unset values fall back to ids 13 and 14, 1000 health and stamina, and 0 coins.
 */
using UnityEngine;

public class GameConstants
{
	public static int MapLevelNo;

	public static bool PLayer1True;
	public static bool PlayerSwitch;
	public static bool PLayer1Back;
	public static bool Enemy1True;
	public static bool EnemySwitch;
	public static bool SwitchCheck;
	public static bool ExceptPlayerSwitch;

	public static string getTempPlayerName()
	{
		return PlayerPrefs.GetString("PlayerName", "Player");
	}

	public static int getCurrentPlayer()
	{
		return PlayerPrefs.GetInt("CurrentPlayer", 13);
	}

	public static int getCurrentPlayer2()
	{
		return PlayerPrefs.GetInt("CurrentPlayer2", 14);
	}

	public static int getHealth(int player)
	{
		return PlayerPrefs.GetInt("Health" + player, 1000);
	}

	public static void setHealth(int player, int health)
	{
		PlayerPrefs.SetInt("Health" + player, health);
	}

	public static int getStamina(int player)
	{
		return PlayerPrefs.GetInt("Stamina" + player, 1000);
	}

	public static void setStamina(int player, int stamina)
	{
		PlayerPrefs.SetInt("Stamina" + player, stamina);
	}

	public static int getCoins()
	{
		return PlayerPrefs.GetInt("Coins", 0);
	}

	public static void updateCoins(int coins)
	{
		PlayerPrefs.SetInt("Coins", coins);
	}
}
