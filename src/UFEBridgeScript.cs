/*
 * Links the menus and the fighting engine through static state: Awake publishes the component as
 * instance, and state records which screen is open. The player side comes from the saved player id
 * and the enemy side from enemyIndex; each sets the engine config's character and then loads the
 * numbered model from Players, tagged Player1 or Player2. The enemy buttons step enemyIndex with
 * wraparound and rebuild the enemy. The screen methods set state and then create the screen
 * prefab, and fightMenuCalled sets FIGHT and starts the match.
 */
using UnityEngine;

public class UFEBridgeScript : MonoBehaviour
{
	public enum MenuState
	{
		MAIN_MENU,
		VERSUS_MENU,
		KNOCKOUT_MODE_SCREEN,
		MAP_MODE_SCREEN,
		FIGHT
	}

	public static UFEBridgeScript instance;
	public static MenuState state;

	public int enemyIndex;
	public int enemy2Index;
	public string enemyName;
	public GameObject HeaderMenu;
	public Vector3 cameraPosition = new Vector3(0f, 1f, -10f);

	void Awake()
	{
		instance = this;
	}

	public void setCameraToInitialPosition()
	{
		// Turning off the cut-scene camera keeps its LateUpdate from moving the camera away from
		// the position set here.
		Camera mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		mainCamera.GetComponent<CutSceneCamera>().enabled = false;
		mainCamera.transform.localPosition = cameraPosition;
		mainCamera.fieldOfView = 20;
		mainCamera.nearClipPlane = 10;
	}

	public void selectMyPlayer()
	{
		// Player ids are offset by 12, so the default player 13 uses fighter index 1.
		int index = GameConstants.getCurrentPlayer() - 12;
		CharacterInfoEditor.CharacterInfo character = UFE.config.characters[index];
		// A copy: the versus menu writes the saved life into it, and the enemy may be the same fighter.
		UFE.config.player1Character = new CharacterInfoEditor.CharacterInfo
		{
			characterName = character.characterName,
			lifePoints = character.lifePoints,
			maxGaugePoints = character.maxGaugePoints
		};
		ShowFighter(index, "Player1", -1.5f);
	}

	public void InstantiateEnemy()
	{
		// The previous enemy model is removed first, so that only one object carries the Player2
		// tag.
		Destroy(GameObject.FindGameObjectWithTag("Player2"));
		selectEnemy();
		enemyName = UFE.config.player2Character.characterName;
		ShowFighter(enemyIndex, "Player2", 1.5f);
	}

	public void enemyChangeIndexUp()
	{
		enemyIndex = (enemyIndex + 1) % UFE.config.characters.Length;
		InstantiateEnemy();
	}

	public void enemyChangeIndexDown()
	{
		// Adding Length before subtracting keeps the result non-negative: with 29 fighters, index
		// 0 becomes (0 + 29 - 1) % 29 = 28.
		enemyIndex = (enemyIndex + UFE.config.characters.Length - 1) % UFE.config.characters.Length;
		InstantiateEnemy();
	}

	public void selectEnemy()
	{
		// Unlike player 1, this is the config entry itself rather than a copy, so any change to
		// player2Character also changes that entry.
		UFE.config.player2Character = UFE.config.characters[enemyIndex];
	}

	public void fightMenuCalled()
	{
		state = MenuState.FIGHT;
		UFE.StartGame();
	}

	public void mainMenuCalled()
	{
		OpenScreen(MenuState.MAIN_MENU, "SubMenus/MainMenu");
	}

	public void GoToKnockoutModeScreen()
	{
		OpenScreen(MenuState.KNOCKOUT_MODE_SCREEN, "SubMenus/KnockoutModeScreen");
	}

	public void GoToMapModeScreen()
	{
		OpenScreen(MenuState.MAP_MODE_SCREEN, "SubMenus/MapModeScreen");
	}

	private void OpenScreen(MenuState screen, string prefab)
	{
		state = screen;
		Instantiate(Resources.Load(prefab));
	}

	private void ShowFighter(int index, string fighterTag, float x)
	{
		GameObject fighter = Instantiate(Resources.Load("Players/" + index)) as GameObject;
		fighter.tag = fighterTag;
		fighter.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
		fighter.transform.localPosition = new Vector3(x, 1f, -1.5f);
		Animator animator = fighter.GetComponent<Animator>();
		animator.runtimeAnimatorController = Resources.Load("Players/Karatte") as RuntimeAnimatorController;
		animator.Play("Idle");
	}
}
