/*
 * Sets up the pre-match versus screen and its upgrade buttons. Awake picks the enemy index by game
 * mode and spawns both fighters through UFEBridgeScript. It then spawns two extra tagged
 * characters, Player3 and Player4, slides them in with iTween, and fills the name labels and the
 * health and gauge sliders. The button handlers either leave the screen or open the warm-up menu,
 * which finds all four tagged characters by tag. The upgrade buttons spend coins to raise player
 * 1's stored health or gauge and keep the sliders in step with those values.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersusMenuListener : MonoBehaviour
{
	
	public Text player1Name;
	public Text player2Name;
	
	public GameObject instruction;
	public Text instructionText;
	
	public CharacterInfoEditor.CharacterInfo myInfo;
	
	public Slider ownhealth;
	public Slider enemyHealth;
	
	public Slider ownGauge;
	public Slider enemyGauge;
	
	//****************************************************Life Cycle***********************************************************//
	
	void Awake() 
	{
		player1Name.text = GameConstants.getTempPlayerName();
		
		UFEBridgeScript.instance.setCameraToInitialPosition();
		UFEBridgeScript.state = UFEBridgeScript.MenuState.VERSUS_MENU;
		
		if (UFE.gameMode == GameMode.KnockoutMode)
		{
			// The knockout screen has chosen enemyIndex already.
		}
		else if(UFE.gameMode == GameMode.MapMode)
		{
			// In map mode the enemy follows the level number modulo 15, with three results
			// remapped. For example, level 28 gives 13, which becomes 27; level 29 gives 14, which
			// becomes 28; level 15 gives 0, which becomes 5.
			UFEBridgeScript.instance.enemyIndex = (GameConstants.MapLevelNo) % 15 ;
			
			if(UFEBridgeScript.instance.enemyIndex == 13)
			{
				UFEBridgeScript.instance.enemyIndex = 27;
			}
			else if(UFEBridgeScript.instance.enemyIndex == 14)
			{
				UFEBridgeScript.instance.enemyIndex = 28;
			}
			else if(UFEBridgeScript.instance.enemyIndex == 0)
			{
				UFEBridgeScript.instance.enemyIndex = 5;
			}
			Debug.Log("Enemy Index:"+UFEBridgeScript.instance.enemyIndex);
			
		}
		else
		{
			UFEBridgeScript.instance.enemyIndex = 1;
		}
		UFE.config.player1Character = null;
		UFE.config.player2Character = null;
		
		UFEBridgeScript.instance.selectMyPlayer();
		UFEBridgeScript.instance.InstantiateEnemy();
		
		player2Name.text = UFEBridgeScript.instance.enemyName;
		
		int secondPlayer = GameConstants.getCurrentPlayer2() - 12;//-12 because in the Resource folder this character start from 0 but in the menu screen the profiel loaction is 13 
		
		int firstPlayer = GameConstants.getCurrentPlayer() - 12;
		// The int overload of Random.Range excludes its upper bound, so the first pick is 1 to 4.
		// Each retry picks 8 to 11, until the value differs from the enemy and from both stored
		// player profiles after their -12 shift.
		UFEBridgeScript.instance.enemy2Index = Random.Range(1, 5);
		while(UFEBridgeScript.instance.enemy2Index == UFEBridgeScript.instance.enemyIndex ||
		       UFEBridgeScript.instance.enemy2Index == secondPlayer ||
		       UFEBridgeScript.instance.enemy2Index == firstPlayer  )
		{
			UFEBridgeScript.instance.enemy2Index = Random.Range(8, 12);
		}
		
		Debug.Log("..........3rd PLayer " + UFEBridgeScript.instance.enemy2Index+firstPlayer);
		// Player3 is built from the second stored profile, not from enemy2Index. Only Player4 uses
		// the randomly chosen index.
		GameObject player3 = Instantiate( Resources.Load( "Players/" + secondPlayer)) as GameObject;
		player3.transform.localRotation = Quaternion.Euler(0f , 180f , 0f);
		player3.transform.localScale = new Vector3(2.5f , 2.5f , 2.5f);
		player3.tag = "Player3";
		
		Animator animator3 = player3.GetComponent<Animator>();
		animator3.runtimeAnimatorController = Resources.Load("Players/Karatte")as RuntimeAnimatorController;
		// This overrides the 180° rotation set just above. The character enters from x = -8 and
		// iTween slides it to -3.5 over one second. Player4 mirrors this from +8 to +3.5.
		player3.transform.localRotation = Quaternion.Euler(0f , 160f , 0f);
		player3.transform.localPosition = new Vector3(-8f , 1f , -1.5f);
		iTween.MoveTo(player3 , iTween.Hash("x" , -3.5f , "time" , 1f));
		
		animator3.Play("Idle");
		
		GameObject player4 = Instantiate( Resources.Load( "Players/" + UFEBridgeScript.instance.enemy2Index)) as GameObject;
		player4.transform.localRotation = Quaternion.Euler(0f , 180f , 0f);
		player4.transform.localScale = new Vector3(2.5f , 2.5f , 2.5f);
		
		player4.tag = "Player4";
		
		Animator animator4 = player4.GetComponent<Animator>();
		animator4.runtimeAnimatorController = Resources.Load("Players/Karatte")as RuntimeAnimatorController;
		
		player4.transform.localRotation = Quaternion.Euler(0f , -160f , 0f);
		player4.transform.localPosition = new Vector3(8f , 1f , -1.5f);
		iTween.MoveTo(player4 , iTween.Hash("x" , 3.5f , "time" , 1f));
		
		animator4.Play("Idle");
		
		UFE.config.player1Character.lifePoints = GameConstants.getHealth(GameConstants.getCurrentPlayer());
		UFE.config.player1Character.maxGaugePoints = GameConstants.getStamina(GameConstants.getCurrentPlayer());
		
		if(UFE.gameMode == GameMode.KnockoutMode)
		{
			
			
		}
		else if(UFE.gameMode == GameMode.MapMode)
		{
			
		}
		else
		{
			instructionText.text = "VERSUS MENU";
		}
		
		myInfo = UFE.config.player1Character;
		
		// The sliders are scaled against fixed ceilings of 5000 life and 2000 gauge. For example,
		// 2500 life shows as 0.5.
		ownhealth.value = myInfo.lifePoints / 5000f;
		ownGauge.value = myInfo.maxGaugePoints / 2000f;
		
		
		if (UFE.gameMode == GameMode.MapMode)
		{
			// Enemy life grows with progress. Map level 10 gives 1000 + 1200 = 2200, shown as
			// 0.44. Knockout match 0 gives 1000 + 300 = 1300.
			UFE.config.characters[ UFEBridgeScript.instance.enemyIndex ].lifePoints = 1000+(120*GameConstants.MapLevelNo);		
		}
		else if(UFE.gameMode == GameMode.KnockoutMode)
		{
			UFE.config.characters[UFEBridgeScript.instance.enemyIndex].lifePoints = 1000+(300*(UFEGameConstants.getKnockoutMatchNumber()+1));
		}
		
		
		enemyHealth.value = UFE.config.characters[ UFEBridgeScript.instance.enemyIndex ].lifePoints / 5000f;
		enemyGauge.value = UFE.config.characters[ UFEBridgeScript.instance.enemyIndex ].maxGaugePoints / 2000f;
	}
	
	//*****************************Button Events******************************//
	
	public void backButtonClicked()
	{
		Debug.Log("/////////////////////backButtonClicked");
		// Each mode goes back to its own screen and removes all four tagged characters. In every
		// case, including other modes, the menu's own root object is then destroyed.
		if (UFE.gameMode == GameMode.VersusMode)
		{
			UFEBridgeScript.instance.mainMenuCalled();
			
			Destroy(GameObject.FindGameObjectWithTag("Player1"));
			Destroy(GameObject.FindGameObjectWithTag("Player2"));
			Destroy(GameObject.FindGameObjectWithTag("Player3"));
			Destroy(GameObject.FindGameObjectWithTag("Player4"));
			
		}
		else if (UFE.gameMode == GameMode.KnockoutMode)
		{
			UFEBridgeScript.instance.GoToKnockoutModeScreen();
			Destroy(GameObject.FindGameObjectWithTag("Player1"));
			Destroy(GameObject.FindGameObjectWithTag("Player2"));
			Destroy(GameObject.FindGameObjectWithTag("Player3"));
			Destroy(GameObject.FindGameObjectWithTag("Player4"));
		}
		else if (UFE.gameMode == GameMode.MapMode)
		{
			UFEBridgeScript.instance.GoToMapModeScreen();
			Destroy(GameObject.FindGameObjectWithTag("Player1"));
			Destroy(GameObject.FindGameObjectWithTag("Player2"));
			Destroy(GameObject.FindGameObjectWithTag("Player3"));
			Destroy(GameObject.FindGameObjectWithTag("Player4"));
			
		}
		
		Destroy(transform.root.gameObject);
	}
	
	public void nextMatchButtonClicked()
	{
		// The characters are kept alive here because the warm-up menu looks them up by tag and
		// destroys them itself.
		Instantiate( Resources.Load ("SubMenus/WarmUpPlayersMenu"));
		Destroy(transform.root.gameObject);
		
	}
	
	public void changeEnemyIndexUp()
	{
		UFEBridgeScript.instance.enemyChangeIndexUp();
		
		player2Name.text = UFEBridgeScript.instance.enemyName;
		
	}
	
	public void changeEnemyIndexDown()
	{
		UFEBridgeScript.instance.enemyChangeIndexDown();
		player2Name.text = UFEBridgeScript.instance.enemyName;
	}
	
	
	private void randomEnemyCountry()
	{
		int random = Random.Range(1, ControllerScript.getArrayOfTeams().Length);
		
		
	}

	//*****************************Button Events******************************//
   
	public void addHealth()
	{
		// A full slider means the 5000 ceiling has been reached. The click then does nothing.
		if(ownhealth.value >= 1) //maxHealth
		{
			
		}
		else
		{
			// Each purchase costs 50 coins for +100 life. The cap is checked before adding, so
			// 4900 can still rise to exactly 5000. The new value is saved for the current player,
			// and the header's coin display is refreshed.
			if(GameConstants.getCoins() >= 50 && UFE.config.player1Character.lifePoints < 5000)
			{
				UFE.config.player1Character.lifePoints += 100;
				GameConstants.setHealth(GameConstants.getCurrentPlayer() , UFE.config.player1Character.lifePoints);
				GameConstants.updateCoins ( GameConstants.getCoins() - 50 );
				
				GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
				// Redrawn from myInfo, which Awake set to player1Character.
				ownhealth.value = myInfo.lifePoints / 5000f;
			}
			else
			{
				// If the check fails, the coins dialog opens, and requiredCoins is set to 50 minus
				// the current balance.
				Instantiate( Resources.Load ("SubMenus/CoinsAlertDialog") );
				CoinsAlertDialog.requiredCoins = 50 - GameConstants.getCoins();
			}
		}
	}
	
	public void addPower()
	{
		if(ownGauge.value >= 1)
		{
			
		}
		else
		{
			// Each purchase costs 100 coins for +20 gauge, capped at 2000 in the same
			// check-then-add way as health.
			if(GameConstants.getCoins() >= 100 && UFE.config.player1Character.maxGaugePoints < 2000)
			{
				UFE.config.player1Character.maxGaugePoints += 20;
				
				GameConstants.setStamina(GameConstants.getCurrentPlayer() , UFE.config.player1Character.maxGaugePoints);
				GameConstants.updateCoins(GameConstants.getCoins() - 100 );
				GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
				ownGauge.value = myInfo.maxGaugePoints / 2000f;
			}
			else
			{
				Instantiate(Resources.Load ("SubMenus/CoinsAlertDialog"));
				CoinsAlertDialog.requiredCoins = 100 - GameConstants.getCoins();
				
			}
		}
	}
}
