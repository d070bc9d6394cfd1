// Stand-in for UFE, the fighting engine, which is not rebuilt here: the game mode, the config with the fighters
// (names from Resources/Characters.txt), and its screens and match start, which only log what they would show.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public enum GameMode
{
	VersusMode,
	StoryMode,
	KnockoutMode,
	MapMode
}

public static class CharacterInfoEditor
{
	public class CharacterInfo
	{
		public string characterName;
		public int lifePoints = 1000;
		public int maxGaugePoints = 1000;
	}
}

public class UFEConfig
{
	public CharacterInfoEditor.CharacterInfo player1Character;
	public CharacterInfoEditor.CharacterInfo player2Character;
	public CharacterInfoEditor.CharacterInfo[] characters = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources/Characters.txt"))
		.Select(name => new CharacterInfoEditor.CharacterInfo { characterName = name }).ToArray();
}

public static class UFE
{
	public static GameMode gameMode;
	public static UFEConfig config;

	public static void StartStoryModeOpeningScreen()
	{
		Debug.Log("UFE: story mode opening screen");
	}

	public static void StartGame()
	{
		Debug.Log("UFE: match starts: " + config.player1Character.characterName + " (life " + config.player1Character.lifePoints + ") vs "
			+ config.player2Character.characterName + " (life " + config.player2Character.lifePoints + ")");
	}
}
