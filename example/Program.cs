// Plays Unity's part: builds the scene, opens the versus menu, clicks the buttons and runs the clock.
// Arguments: game mode, map level or knockout match, enemy index, coins, player id, player 2 id, then steps.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Main takes six positional arguments and then any number of steps; it does not check them, so too
/// few or a non-number among the first six stops the run with an exception.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		OpenVersusMenu(Enum.Parse<GameMode>(args[0]), int.Parse(args[1]), int.Parse(args[2]), int.Parse(args[3]), int.Parse(args[4]), int.Parse(args[5]));
		// One frame runs the Start methods of everything just built, so the texts and bars are
		// filled before the first printout.
		Host.Run(Time.deltaTime);
		Show("the versus menu opens");
		foreach (string step in args.Skip(6))
		{
			// A step that parses as a number advances the clock by that many seconds; for example,
			// 5 runs 150 frames at 1/30 s each.
			if (float.TryParse(step, out float seconds))
			{
				Host.Run(seconds);
			}
			else
			{
				VersusMenuListener menu = Object.FindObjectsOfType<VersusMenuListener>().First();
				// Any other step must be the exact name of a public parameterless method of
				// VersusMenuListener, which is called as a button click would call it.
				typeof(VersusMenuListener).GetMethod(step).Invoke(menu, null);
				Host.Run(Time.deltaTime);
			}
			Show("after " + step + " (clock " + Time.time.ToString("0.00") + " s)");
		}
	}

	public static void OpenVersusMenu(GameMode mode, int level, int enemyIndex, int coins, int player, int player2)
	{
		UFE.gameMode = mode;
		UFE.config = new UFEConfig();
		// The single level argument fills both the map level and the knockout match number, so it
		// serves whichever mode is chosen.
		GameConstants.MapLevelNo = level;
		UFEGameConstants.knockoutMatchNumber = level;
		// Coins and player ids go into PlayerPrefs before any listener starts, because the
		// listeners read them from there.
		GameConstants.updateCoins(coins);
		PlayerPrefs.SetInt("CurrentPlayer", player);
		PlayerPrefs.SetInt("CurrentPlayer2", player2);
		// setCameraToInitialPosition looks for the MainCamera tag and needs both the Camera and
		// the CutSceneCamera on that object.
		GameObject camera = Tagged("Main Camera", "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CutSceneCamera>();
		Tagged("UI", "UI").AddComponent<AdController>();
		GameObject header = Tagged("Header", "Header");
		header.AddComponent<HeaderMenuListener>().coinsText = header.AddComponent<Text>();
		// The bridge is added to an object already in the scene, so its Awake sets
		// UFEBridgeScript.instance at once, before the menu prefab is created.
		UFEBridgeScript bridge = new GameObject("UFEBridge").AddComponent<UFEBridgeScript>();
		bridge.HeaderMenu = header;
		bridge.enemyIndex = enemyIndex;
		Object.Instantiate(Resources.Load("SubMenus/VersusMenu"));
	}

	static GameObject Tagged(string name, string tag)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.tag = tag;
		return gameObject;
	}

	static void Show(string moment)
	{
		// First throws when the result is empty, so this needs an AdController in the scene.
		Console.WriteLine("== " + moment + ": menu state " + UFEBridgeScript.state + ", ads state " + AdConstants.currentState
			+ ", banner " + (Object.FindObjectsOfType<AdController>().First().bannerShown ? "shown" : "hidden"));
		// FindObjectsOfType sees only active objects, so hidden roots such as a deactivated header
		// are left out of these lists.
		Console.WriteLine("   in the scene: " + string.Join(", ", Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.name)));
		foreach (Text text in Object.FindObjectsOfType<Text>())
		{
			Console.WriteLine("   " + text.name + ": " + text.text);
		}
		foreach (Slider slider in Object.FindObjectsOfType<Slider>())
		{
			Console.WriteLine("   " + slider.name + " bar: " + slider.value.ToString("0.000"));
		}
		foreach (Animator fighter in Object.FindObjectsOfType<Animator>())
		{
			Console.WriteLine("   " + fighter.gameObject.tag + ": Players/" + fighter.name + " at " + fighter.transform.localPosition + " plays " + fighter.playing
				+ " with " + fighter.runtimeAnimatorController?.name);
		}
		Camera camera = Object.FindObjectsOfType<Camera>().First();
		CutSceneCamera cutScene = camera.GetComponent<CutSceneCamera>();
		Console.WriteLine("   camera at " + camera.transform.localPosition + ", field of view " + camera.fieldOfView + ", near clip " + camera.nearClipPlane
			+ (cutScene.enabled ? ", following " + (cutScene.target?.name ?? "no bone") : ""));
	}
}
