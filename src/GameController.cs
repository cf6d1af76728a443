using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


/// <summary>
/// Drives the game state machine, the scrolling road, difficulty switching, game-over bookkeeping,
/// coins, ads and social features.
/// </summary>
public class GameController : MonoBehaviour {
/// <summary>
/// 
///  Locationhack:  for setting new Speed or Spawnpoints take a look in the Update()-Method at switch(GameState), there you will find further infomations
/// 
/// </summary>
	public enum GameStates {StartMenu, Ingame, GameOverMenu, TabToStart };
    /// <summary>
    /// Static state is shared with MonkeyController, Item and GameStateHelper, and it survives
    /// scene reloads.
    /// </summary>
    public static GameStates GameState;
	public static bool PAUSE;
	public static bool CONFIG;
	public static bool GAMEOVER;
	public static int ActivItem = 1;
	public static int DeathCounter;
	public static int AbsolutDeathCounter;
	public static int CARCOLOR;
	public static int CARMODEL = 1;
	public static int ENVIRONMENT = 2;
	public static int Points;
	/// <summary>
	/// Speed.z is negative (the world moves toward the camera); -55 is the fastest it may get.
	/// </summary>
	private float minZSpeed = -55f; //max Speed
	public MonkeyController Player;
	public Animator MenuAnims;
	public Transform MoveObject;
	public GameObject nextTreeTrunk;
	public Transform nextAnkor;
	public GameObject LastTreeTrunk;
	public Transform lastAnkor;
	private GameObject tempTreeTrunk;
	public Transform[] goBough;
	public Text txtPoints;
	public Text txtHighscore;
	public Text txtCurrentScore;
	public Text txtCoins;
	public Text txtNewCoinsGameOver; // new coins which were earned in the last round
	public GameObject txtNewHS; 
	public GameObject goGameOver;
	public GameObject goStart;
	
	private Vector3 Speed;
	private Vector3 leftSpawnBough; //left spawnpoint
	private Vector3 rightSpawnBough; //right spawnpoint
	private Quaternion rotAmount; //right rotation (monkey was used and is changed to the tree trunk)
	private Quaternion rotAmount0; //left rotation (monkey was used and is changed to the tree trunk)
	private Transform tempBough;
	private Transform lastTempBough;
	private int actBoughNr;
	//the background is made out of sprites
	public SpriteRenderer spriteRen;
	public Sprite[] backgrounds;
	public SoundManager SM;
	private bool gotPoint;
	public Button btnSound;
	public Sprite[] SoundSprites;
    public SpriteRenderer[] Ground;
    public SpriteRenderer[] Background;
    public SpriteRenderer Ubergang;
    public SpriteRenderer[] Boughs;
    public SpriteRenderer[] Trunks;
	public Text txtMultiplikator; //shows the cost multiplicator
	public int multiplikator;
	public GameObject goEinstellungen;
	public ScoreCounter ShopBananaScoreCounter;
	public Shop mShop;
	public Button btnRewardedAd;
	public Text txtewardedAd;

	public GameObject [] easy;
	public GameObject [] medium;
	public GameObject [] hard;

	public ServerImage servImg;
	private int actRoad;
	private int newCoins; //new coins that were earned
	public GameObject rateUs; //rate us Banner
	private BackgroundMusic BGM;


	
	// Use this for initialization
	void Start ()
	{

		GameState = GameStates.StartMenu;  //set Game State to StartMenu
		
		txtPoints.text = "0";
		Points = 0;
		PAUSE = true;
		GoogleAds.Instance.showBVAd(false);

        // A first launch has no saved model, so CARMODEL falls back to 1, the first car.
        ActivItem = PlayerPrefs.GetInt("Sprite", 0);
        CARMODEL = PlayerPrefs.GetInt("CarModel", 1);
        CARCOLOR = PlayerPrefs.GetInt("CarColor", 0);
        ENVIRONMENT = PlayerPrefs.GetInt("Environment", 0);
        BGM = GameObject.Find("bgBackgroundmusic").GetComponent<BackgroundMusic>();

        Shop.COINS=PlayerPrefs.GetInt("Bananas", 0);
		txtCoins.text = "" + Shop.COINS;
		ScoreCounter sc =txtCoins.gameObject.GetComponent<ScoreCounter>();
		sc.score=Shop.COINS;
        UpdateCar();


		leftSpawnBough = new Vector3(-349.32f,299,0f);
		rightSpawnBough = new Vector3(-344.66F,299,0);
		rotAmount.eulerAngles =  new Vector3(0,180,0);
		rotAmount0.eulerAngles = Vector3.zero;
		actBoughNr = 0;
		Speed = new Vector3(0,0,0);
		newCoins =0;


		if(SoundManager.SoundOn){
			btnSound.image.sprite = SoundSprites[0];
		}
		else{
			btnSound.image.sprite = SoundSprites[1];
		}
		easy[0].SetActive(true);
		medium[0].SetActive(false);
		hard[0].SetActive(false);
		easy[1].SetActive(true);
		medium[1].SetActive(false);
		hard[1].SetActive(false);
		// Play Games is activated only once; after a successful sign-in this block is skipped on
		// scene reloads.
		if(!Social.localUser.authenticated){
			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
			PlayGamesPlatform.InitializeInstance(config);	
			PlayGamesPlatform.DebugLogEnabled = true;
			PlayGamesPlatform.Activate();
		}

		//load imagedata from server
		if(!ServerImage.DONE)
			servImg.checkForNew();
	}

	
	void Update ()
	{
		switch (GameState)
		{
			case GameStates.StartMenu:

			// Only the first finger's Began phase counts, so holding a finger down does not
			// retrigger the start.
			if(Input.touchCount > 0){
				Touch t = Input.GetTouch(0);
				if(t.phase == TouchPhase.Began){
					Vector2 touch = t.position;
					//a touch is ok if its below the 80% of the screen height
					if (touch.y < Screen.height * 0.8f)
						{
							Camera.main.GetComponent<Animator> ().SetTrigger ("MoveCamToStartPos");
							Player.carAnim.SetTrigger("TurnOn");
							// The state stays StartMenu here; the switch to Ingame is expected to
							// come later, through GameStateHelper.
							PAUSE = false;
							goStart.SetActive(false);
							MenuAnims.SetBool("Playing", true);
							MenuAnims.SetBool("Replay", false);
							
						}
				}
				
			}
				break;

			case GameStates.TabToStart:
				if (Input.GetMouseButtonDown (0))
				{
					Vector3 touch = Input.mousePosition;
					//a touch is ok if its below the 80% of the screen height
					if (touch.y < Screen.height * 0.8f)
					{
						PAUSE = false;
						goStart.SetActive(false);
						MenuAnims.SetBool("Playing", true);
						MenuAnims.SetBool("Replay", false);
						GameState = GameStates.Ingame;
					}
			       
				}
				break;

			case GameStates.Ingame:

			//  Locationhack: New Speed-Value! e.g. change the 55 (as maxSpeed) and 4/2(to realize a smooth change of the speed)
			if(Speed.z <= minZSpeed)
			{
				Speed.z = minZSpeed;
			}
			else if(Speed.z>-10)
			{
				Speed.Set(0,0, Speed.z-4*Time.deltaTime);
			}
			else
			{
				Speed.Set(0,0, Speed.z-2*Time.deltaTime);
			}


				// The road moves rather than the car; it is scaled by deltaTime twice, once in the
				// Speed change and once here.
				MoveObject.Translate(Speed*Time.deltaTime);

				// Once the rear segment's anchor passes z 18 it is behind the camera, so that
				// segment is moved in front of the other one.
				if(lastAnkor.position.z < 18)
				{
					//translate last GameObjectTreeTrunk infront to the nextTreeTrunk
					LastTreeTrunk.transform.position = nextAnkor.position;

					//nextanker ist nun das letzte.. deswegen austauschen
					tempTreeTrunk = LastTreeTrunk;
					// The trunk and anchor references are swapped so that "last" always means the
					// segment that has to be recycled next.
					LastTreeTrunk =  nextTreeTrunk;
					nextTreeTrunk = tempTreeTrunk; 
					//nextAnker ist nun der letze
					Transform tempAnker = lastAnkor;
					lastAnkor = nextAnkor;
					nextAnkor = tempAnker;

                    Transform childs;
                    // Locationhack: activate the levels  "easy" "medium" and "hard" with smoth transition through the area-transition for easy-to-medium and medium-to-hard, if the level isn't activated! watch de deactivation by reaching the score
                    if(Points>20)
					{
						childs =hard[actRoad].transform;
						hard[actRoad].SetActive( true);
						medium[actRoad].SetActive(false);
						easy[actRoad].SetActive (false);
					}
					else if(Points>10)
					{
						childs =medium[actRoad].transform;
						hard[actRoad].SetActive( false);
						medium[actRoad].SetActive(true);
						easy[actRoad].SetActive (false);
						
					}

					else 
                    {
						childs = easy[actRoad].transform;
						hard[actRoad].SetActive( false);
						medium[actRoad].SetActive(false);
						easy[actRoad].SetActive (true);
					}
                    //change the level where the sort should happen
					if(actRoad==0)
					{
						actRoad=1;
					}
					else
					{
						actRoad=0;
					}
					
					// Each child must have a Sort component, or GetComponent returns null and the
					// call throws.
					foreach(Transform mchild in childs)
					{
						mchild.GetComponent<Sort>().SortObjects(true);
						
					}

				}
				break;
			case GameStates.GameOverMenu:
                        break;
		
			default:
				break;
		}
	
	}

	public void UpdateCar ()
	{
		// There are exactly four car slots, and CARMODEL is 1-based; CARCOLOR must be a valid
		// index into mShop.Colors.
		for (int i = 0; i < 4; i++)
		{
			if (i == (CARMODEL-1))
			{
				mShop.Cars[i].SetActive(true);
				Transform headT = mShop.Cars[i].transform.FindChild("Body");
				var renderer = headT.GetComponent<Renderer>();
				renderer.material = mShop.Colors[CARCOLOR];
			}
			else
			{
				mShop.Cars[i].SetActive(false);
			}
		}
	}
	
	public void showLeaderboard(){
		//shows Leaderboard if user is authenticated otherwise ask him to sign in
		//and shows afterwards the leaderboard
		if(!Social.localUser.authenticated){
			Social.localUser.Authenticate((bool success) => {
				if(success){
					PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_highscore); 
				}
				
			});
		}
		else{
			PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_highscore);
		}
	}
	public void showAchievement(){
		//shows Achievement (ask user if he is authenticated)

		if(!Social.localUser.authenticated){
			Social.localUser.Authenticate((bool success) => {
				if(success){
					Social.ShowAchievementsUI();
				}
				
			});
		}
		else{
			Social.ShowAchievementsUI();
		}
	}
	
	public void postToLeaderboard(int value){
		//posts value to googleleaderboard to add to highscores
		// Locationhack:  here mostly you will insert the score counter
		Social.ReportScore(value,GPGSIds.leaderboard_highscore, (bool success) => {
		});
	}
	
	public void showGameOverScreen() 
	{
		goEinstellungen.SetActive(false);
		GameState = GameStates.GameOverMenu;
		// DeathCounter paces interstitial loading, while AbsolutDeathCounter paces the rate-us
		// prompt.
		DeathCounter++;
		AbsolutDeathCounter++;
		//show Bannerad
		GoogleAds.Instance.showBVAd(true);
		// show interstitial
		if(GoogleAds.Instance.intloaded)
		{
			GoogleAds.Instance.showIntAd();
			GameController.DeathCounter =0;
		}else if(GameController.DeathCounter >=4)
		{
			GoogleAds.Instance.loadIntAd();
			GameController.DeathCounter =0;
		}

		// The prompt appears on the ninth death and then every nine deaths, until rated or
		// dismissed.
		if(AbsolutDeathCounter > 8 && PlayerPrefs.GetInt("AppAlreadyRated",0) == 0)
		{//show rate us on deathnumber "9"
			rateUs.SetActive(true);
			GameController.AbsolutDeathCounter = 0;
		}
		txtCurrentScore.text = "" + Points;
		// A missing Highscore reads as 0, so any positive first score becomes a new highscore.
		if (Points > PlayerPrefs.GetInt("Highscore")) 
		{
			PlayerPrefs.SetInt("Highscore",Points);
			txtHighscore.text = "" + Points;
			txtNewHS.SetActive(true);
		}
		else{
			txtHighscore.text = "" + PlayerPrefs.GetInt("Highscore");
			txtNewHS.SetActive(false);
		}
		//add Coins and show on gameover screen
		newCoins = Points * 2;
		// show new coins on gameover screen
		txtNewCoinsGameOver.text=""+newCoins;
		ScoreCounter scnew =txtNewCoinsGameOver.gameObject.GetComponent<ScoreCounter>();
		scnew.score = newCoins;
		// The old counter is set to the total before adding, so the later animation counts up from
		// the previous balance.
		ScoreCounter scOld =txtCoins.gameObject.GetComponent<ScoreCounter>();
		scOld.score=Shop.COINS;
		// add to old coins 
		Shop.COINS+=newCoins;
		// save coins
		PlayerPrefs.SetInt("Bananas",Shop.COINS);
		
		GAMEOVER = true;

		MenuAnims.SetBool("GameOver", true);
		MenuAnims.SetBool("ShowShop", false);
		MenuAnims.SetBool("Playing", false);
		btnSound.gameObject.SetActive(false);
		if(Social.localUser.authenticated)
		{
			postToLeaderboard(Points);
			// Every coin and point tier reached is reported on this run.
			if(Shop.COINS >50000){
				Social.ReportProgress(GPGSIds.achievement_50000_coins,100.0f,(bool success) => {
				});
			}
			if(Shop.COINS >10000){
				Social.ReportProgress(GPGSIds.achievement_10000_coins,100.0f,(bool success) => {
				});
			}
			
			if(Points >900){
				Social.ReportProgress(GPGSIds.achievement_900_badge,100.0f,(bool success) => {
				});
			}
			if(Points>300){
				Social.ReportProgress(GPGSIds.achievement_300_badge,100.0f,(bool success) => {
				});
			}
			if(Points > 100){
				Social.ReportProgress(GPGSIds.achievement_100_badge,100.0f,(bool success) => {
				});
			}
			
			
		}

		if (Advertisement.IsReady ("rewardedVideo")) {
			btnRewardedAd.interactable = true;
			txtewardedAd.text = "GET \n FREE";
		} else {
			btnRewardedAd.interactable = false;
			// The text is shown whenever no rewarded video is ready, not only when a daily limit
			// applies.
			txtewardedAd.text = "Daily \n limit \n reached";
		}
	}

	public void OpenRateURL(bool open){
		if(open){
			
			string url = "http://update.example/2RedirectAndroid.php";
			Application.OpenURL(url);
		}
		// Both yes and no mark the app as rated, so the prompt never appears again.
		PlayerPrefs.SetInt("AppAlreadyRated",1);
		rateUs.SetActive(false);
	}
	public void StartNewCoinAnim(){
		ScoreCounter sc =txtNewCoinsGameOver.gameObject.GetComponent<ScoreCounter>();
		sc.GUIButtonCountTo(0);
		ScoreCounter scOld =txtCoins.gameObject.GetComponent<ScoreCounter>();
		scOld.GUIButtonCountTo(Shop.COINS);
	}
	public void showGameOverScreenFromShop() 
	{
		txtCoins.text = "" + Shop.COINS;

		MenuAnims.SetBool("GameOver", true);
		MenuAnims.SetBool("ShowShop", false);
		btnSound.gameObject.SetActive(false);


		if (Advertisement.IsReady ("rewardedVideo")) {
			btnRewardedAd.interactable = true;
			txtewardedAd.text = "GET \n FREE";
		} else {
			btnRewardedAd.interactable = false;
			txtewardedAd.text = "Daily \n limit \n reached";
		}
	}
	public void Replay()
	{
		GoogleAds.Instance.showBVAd(false);
		MenuAnims.SetBool("GameOver", false);
		GAMEOVER = false;
		PAUSE = true;
		goStart.SetActive(true);
		MenuAnims.SetBool("Replay", true);

		MenuAnims.SetBool("Playing", false);
		MenuAnims.SetBool("GameOver", false);
		MenuAnims.SetBool("ShowShop", false);

	}
	public void ShowShop()
	{
		GoogleAds.Instance.showBVAd(false);
		PAUSE = true;
		goStart.SetActive(true);
		MenuAnims.SetBool("Replay", false);
		MenuAnims.SetBool("GameOver", false);
		MenuAnims.SetBool("ShowShop", true);
	}
	
	public void ToggleSound()
	{

		SoundManager.SoundOn =!SoundManager.SoundOn;
		if(SoundManager.SoundOn){
			btnSound.image.sprite = SoundSprites[0];
			SM.SetVolume(0.1f);
			BGM.SetVolume(0.043f);
		}
		else{
			btnSound.image.sprite = SoundSprites[1];
			SM.SetVolume(0.0f);
			BGM.SetVolume(0.0f);
		}
	}

	public void Pause(bool val){
		if(val){
			// timeScale 0 also stops deltaTime-based movement and the ScoreCounter animation.
			Time.timeScale = 0.0f;
		}else{
			Time.timeScale = 1.0f;
		}
		CONFIG  =val;
		//if its not game start, we have to set the PAUSE values
		if(!goStart.activeSelf)
			PAUSE = val;
	}
	public void ShowRewardedAd()
	{
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}
	
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			// This local variable hides the field of the same name; the field keeps its game-over
			// value.
			int newCoins = 300;
			
			Shop.COINS+=newCoins;
			PlayerPrefs.SetInt("Bananas",Shop.COINS);
			ShopBananaScoreCounter.GUIButtonCountTo(Shop.COINS);
			mShop.UIUpdate();
			ScoreCounter sc =txtNewCoinsGameOver.gameObject.GetComponent<ScoreCounter>();
			sc.score = newCoins;
			sc.GUIButtonCountTo(0);
			ScoreCounter scOld =txtCoins.gameObject.GetComponent<ScoreCounter>();
			scOld.GUIButtonCountTo(Shop.COINS);
			break;
		case ShowResult.Skipped:
		case ShowResult.Failed:
			break;
		} 
	}
}
