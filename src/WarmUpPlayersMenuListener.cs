/*
 * Plays a two-stage warm-up cutscene on the four tagged characters left over from the versus
 * screen. Start resets shared GameConstants flags and places the characters. It then points
 * CutSceneCamera at player1's head bone and starts warm-up animations for player1 and player3.
 * Five seconds later, WarmupPlayer2 swaps the name panel and camera to player2 and animates
 * player2 and player4. After five more seconds, StartGame hands off to the fight or the story
 * opening, restores the gameplay camera, and destroys the menu and all four characters. Share
 * exposes the latest instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WarmUpPlayersMenuListener : MonoBehaviour 
{
	
	public GameObject player1;
	public GameObject player2;
	public GameObject player3;
	public GameObject player4;
    public Text player1Name;
    public Text player2Name;

    private Camera mainCamera;
    public static WarmUpPlayersMenuListener Share;

    void Awake()
    {
        Share = this; 
    }
	void Start () 
	{
		GameConstants.PLayer1True = false;
		GameConstants.PlayerSwitch = false;
		GameConstants.PLayer1Back = true;
		
		GameConstants.Enemy1True = false;
		GameConstants.EnemySwitch = false;
		GameConstants.SwitchCheck = true;
		
		GameConstants.ExceptPlayerSwitch = false;
	
		player1 = GameObject.FindGameObjectWithTag("Player1");
		player2 = GameObject.FindGameObjectWithTag("Player2");
		
		player3 = GameObject.FindGameObjectWithTag("Player3");
		player4 = GameObject.FindGameObjectWithTag("Player4");
		
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		
		UFEBridgeScript.instance.HeaderMenu.SetActive( false );
		
		player1.transform.localScale = Vector3.one * 3;
		player1.transform.localPosition = new Vector3(-7 , 0f , -7);
		player1.transform.localRotation = Quaternion.Euler(0f , 90 , 0f);
        // Sets the field of view to 45 again after 0.4 seconds, in case anything changed it during
        // the first frames.
        StartCoroutine("Delay");
		
		player2.transform.localScale = Vector3.one * 3;
		player2.transform.localPosition = new Vector3(7 , 0f , -7);
		player2.transform.localRotation = Quaternion.Euler(0f , 180 , 0f);

        player1Name.text = GameConstants.getTempPlayerName();
        player1Name.gameObject.transform.parent.gameObject.SetActive( true );
        player2Name.gameObject.transform.parent.gameObject.SetActive( false );

		// A depth-first search under player1 for the head-top bone, which becomes the camera
		// target.
		Transform bone = SearchHierarchyForBone (player1.transform , "mixamorig:HeadTop_End");
		
		if (bone != null)
		{
			mainCamera.GetComponent < CutSceneCamera >().target = bone;
			// Renaming the bone means a later search by that name under player1 will no longer
			// find it.
			bone.name = "used";
		}
		else
		{
			Debug.Log("bone not found.  ");
		}
		
		mainCamera.GetComponent<CutSceneCamera>().enabled = true;
        mainCamera.fieldOfView = 45;
		mainCamera.nearClipPlane = 0.01f;
		        
		Animator animator1 = player1.GetComponent<Animator>();
		if(animator1 == null)
		{
			animator1 = player1.AddComponent<Animator>();
		}
		// The int overload gives Blend values of 0 to 4 for the two main fighters. The side
		// characters get 5 to 11, which selects a different part of the blend.
		animator1.SetFloat("Blend" , Random.Range(0 , 5));
		animator1.Play("WarmupAnimation");
		
		
		Animator animator3 = player3.GetComponent<Animator>();
		if(animator3 == null)
		{
			animator3 = player3.AddComponent<Animator>();
		}
		animator3.runtimeAnimatorController = Resources.Load ("MC_Controller")as RuntimeAnimatorController;
		player3.transform.localScale = Vector3.one * 3;
		player3.transform.localPosition = new Vector3(-10 , 0f , -10);
		player3.transform.localRotation = Quaternion.Euler(0f , 90 , 0f);
		
		animator3.SetFloat("Blend" , Random.Range(5 , 12));
		animator3.Play("WarmupAnimation");

		// Starts the five-second timer that drives the second stage. StartGame is scheduled the
		// same way from there.
		Invoke("WarmupPlayer2" , 5f);
			
	}

    public IEnumerator Delay()
    {
        yield return new WaitForSeconds( .4f );
        mainCamera.fieldOfView = 45;
    }

	private void WarmupPlayer2()
	{

        player1Name.gameObject.transform.parent.gameObject.SetActive( false );
        player2Name.gameObject.transform.parent.gameObject.SetActive( true );

        player2Name.text = UFEBridgeScript.instance.enemyName;
		Transform bone = SearchHierarchyForBone (player2.transform , "mixamorig:HeadTop_End");
		if (bone != null)
		{
			mainCamera.GetComponent<CutSceneCamera>().target = bone;
		}
		else
		{
			Debug.Log(" bones not found. ");
		}
		
		Animator animator2 = player2.GetComponent<Animator>();
		if(animator2 == null)
		{
			animator2 = player2.AddComponent<Animator>();
		}
		animator2.SetFloat("Blend" , Random.Range(0 , 5));
		animator2.Play("WarmupAnimation");
		
		
		Animator animator4 = player4.GetComponent<Animator>();
		if(animator4 == null)
		{
			animator4 = player4.AddComponent<Animator>();
		}
		animator4.runtimeAnimatorController = Resources.Load ("MC_Controller")as RuntimeAnimatorController;
		player4.transform.localScale = Vector3.one * 3;
		player4.transform.localPosition = new Vector3(10 , 0f , -3);
		player4.transform.localRotation = Quaternion.Euler(0f , 180 , 0f);
		
		animator4.SetFloat("Blend" , Random.Range(5 , 12));
		animator4.Play("WarmupAnimation");
		
		Invoke("StartGame" , 5f);
	}

	void Update () 
	{
		
	}

	
	public void StartGame () 
	{	
		// When banners are set to show in matches, the banner is hidden before play. The ad state
		// is then switched to OnPlaying if the UI object exists.
		if (AdConstants.shouldBannerShowInMatch == 1) 
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent < AdController >().HideBannerAd();
		}
		
		GameObject adController = GameObject.FindGameObjectWithTag("UI");
		if(adController != null)
		{
			AdConstants.currentState = AdConstants.States.OnPlaying;
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
		}
		if(UFE.gameMode != GameMode.StoryMode)
		{
			UFEBridgeScript.instance.selectEnemy();
			UFEBridgeScript.instance.fightMenuCalled();
		}
		else
		{
			UFE.StartStoryModeOpeningScreen();
		}
		
		// Reverts the cutscene camera settings to the narrow field of view and far near-plane used
		// in play.
		mainCamera.GetComponent<CutSceneCamera>().enabled = false;
		mainCamera.fieldOfView = 20;
		mainCamera.nearClipPlane = 10;
		
		// Destroy is deferred to the end of the frame, so the character destroys below still run.
		Destroy(transform.root.gameObject);
		
		Destroy(player1);
		Destroy(player2);
		Destroy(player3);
		Destroy(player4);
	}
		
	/// <summary>
	/// A pre-order depth-first search that returns the first transform whose name matches, checking
	/// the start node itself too. It returns null if none matches.
	/// </summary>
	private Transform SearchHierarchyForBone(Transform current , string name)
	{
       
		if (current.name == name )
		{
			return current;
		}
		 
		for (int i = 0 ; i < current.childCount ; i++)
		{
            Transform found =  SearchHierarchyForBone( current.GetChild(i) , name );

			if ( found != null )
			{
				return found;
			}
		}
		return null;
	}
}
