/*
 * Drives the main menu. It tracks three views (START, STORE, LEVELS) in currentView, plus overlay
 * flags for the energy and in-app screens, and the back button closes these in priority order.
 * Start sets up default items, the XP bar, the currency labels and an energy-bar refresh every 10
 * seconds. Play spends energy, slides the levels panel away, fades the screen and loads the
 * gameplay scene after two seconds. ignoreInput blocks the back button while popups and selection
 * animations run.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour 
{
	public enum View
	{
		START,
		STORE,
		LEVELS
	}
	
	public enum LevelType
	{
		SERIAL,
		RANDOM,
		SPECIAL
	};

	public CameraFade fadeOverlay;
	
	//Outlets
	public GameObject door, player, StorePrefab, StoreScreen, StoreButton, PlayButton, energyFillButton;
	public Animator anim;
	
	public AnimateTweenUsingPositionArray BackButton, Energy, LevelsMain, RateUs, LevelUp, IAPScreen;
	
	public TextMesh connectingScreenTxt, coinCurrency, cashCurrency, energyFillText, levelNumber;
	public Transform levelBar;
	public TextMesh levelUpScreenVal, levelUpScreenReward, energyTime;
	
	public LevelButtonsInitializer levels;
	public LevelType selectedLevelType;
	public View currentView;
	private bool isEnergyView, isHealthView, isLeaderboardView;
	public bool isIAPView;
	public AudioSource energyRefillSound, energyConsumedSound, levelUpSound;
	/// <summary>
	/// Only OnBackButtonPressed checks this flag; the other handlers ignore it.
	/// </summary>
	private bool ignoreInput;
	
	public EnergyBar mEnergyBar;
	
	/// <summary>
	/// Each event starts with an empty delegate, so raising it needs no null check.
	/// </summary>
	public static event System.Action OnPlayPressed = delegate {};
	public static event System.Action OnPlayFromStore = delegate {};
	public static event System.Action OnLevel1Pressed = delegate {};
	public static event System.Action OnUpgradePressedEvent = delegate {};
	public static event System.Action OnBackPressed = delegate {};

	public static bool IsTutorialAllowed = false;
	public void SetIgnoreInput (bool flag) { ignoreInput = flag;}
	
	//Internal Care
	public Animator playerAnim;
	public bool isAttacking;
	private bool isOnConnectingScreen;
	private bool isShowingConnectingForLeaderboard;
	private bool loadingEnergy;
	
	void setDefaultLevels()
	{
		PreferenceManager.setLevelUnlocked(1);
	}
	
	/// <summary>
	/// Loops with no exit condition; Unity stops the coroutine when this object is disabled or
	/// destroyed.
	/// </summary>
	IEnumerator UpdateEnergyBar()
	{
		while (true) 
		{
			mEnergyBar.updateBar(EnergyManager.EnergyValue);
			yield return new WaitForSeconds(10f);
		}
	}
	
	void Start () 
	{
		StartCoroutine(UpdateEnergyBar());
        fadeOverlay.SetScreenOverlayColor(new Color(0, 0, 0, 0)); // reset screen
		setDefaultLevels();

		// Marks item 1 as bought and equips it when nothing is equipped (0), so there is always a
		// valid equipped item.
		PreferenceManager.setitemBought(1);

		if (PreferenceManager.getItemEquipped() == 0)
			PreferenceManager.setItemEquipped(1);
		
		Constants.level = PreferenceManager.getXP_LEVEL();
		
		LeanTween.rotateX(StoreButton, 0, 2).setEase( LeanTweenType.easeOutBounce);

		mEnergyBar.updateBar(EnergyManager.EnergyValue);



		SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:LoadingStart:LoadingEnd:MainMenuScreen");
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenuScreen");
		
		Constants.reset();
		reloadCash();
		Constants.Current_Scene = Constants.Android_Scene.MENU;

		int currentPoints = 1,allocatedPoints = 1;

		// The out parameters overwrite the starting values of 1 and give the points within the
		// current level.
		int lvl = PreferenceManager.getXP_LEVEL(out currentPoints,out allocatedPoints);

		levelNumber.text = "" + lvl;
		// The float cast avoids integer division, which would give 0 below a full bar. For example, 30
		// of 120 points gives a width of 0.25.
		levelBar.transform.localScale = new Vector3((float)currentPoints / allocatedPoints,1,1);

		InAppHandler.initialize();
		reloadCash();
		AdManager.ShowPHContent(AdManager.PH_MAINMENU);
	}
	
	void onStorePressed()
	{
		StorePrefab.GetComponent<NewStoreScript>().refreshItems();
		// Scrolls the store to the equipped item at 0.1 per item, with 0 when nothing is equipped.
		// For example, item 4 gives (4 - 1) * 0.1 = 0.3.
		StoreScreen.gameObject.GetComponentInChildren<tk2dUIScrollableArea>().SetScrollPercentWithoutEvent((PreferenceManager.getItemEquipped() - 1 == -1 ? 0 : PreferenceManager.getItemEquipped() - 1) * 0.1f);

		LeanTween.rotateX(StoreButton, 90, 1);
		currentView = View.STORE;
		BackButton.MoveToPostion(0);
		PlayButton.SetActive(false);
		LeanTween.rotateZ(StoreScreen, 0, 1).setEase(LeanTweenType.easeOutBack);
		SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenuScreen:Store");
	}

	public void ItemSelected()
	{
		ignoreInput = true;
		// Re-enables input by method name after 0.9 seconds, so the string must match
		// SelectionAnimationEnded.
		Invoke("SelectionAnimationEnded",0.9f);
	}
	void SelectionAnimationEnded()
	{
		ignoreInput = false;
	}
	//Inputs to main menu
	void OnEnable () 
	{
		// Paired with the removals in OnDisable, so the static InAppHandler events do not call a
		// disabled menu.
		InAppHandler.AdStatusRecieved += AdStatus;
		InAppHandler.CashPurchased 	  += updateCash;
	}
	
	void OnDisable()
	{
		InAppHandler.AdStatusRecieved -= AdStatus;
		InAppHandler.CashPurchased -= updateCash;
	}
	
	void Update () 
	{
	}
	
	public void reloadCash(){
		coinCurrency.text 	= "" + PreferenceManager.getPlayerCoins();
		cashCurrency.text 	= "" +  PreferenceManager.getPlayerCash();
	}
	
	void AdStatus(bool status)
	{
		print ("Ad Status = " + status);
		
		// Only a true status removes ads; false leaves the stored flag unchanged.
		if(status)
		{
			PreferenceManager.AdsRemoved = true;
			AdManager.hideAdmob();
		}
	}
	
	void updateCash(int c)
	{
		print ("Coins bought" + c);
		
		reloadCash();
	}
	
	void OnMoreGamePressed()
	{
		AdManager.ShowPHContent(AdManager.PH_MOREGAMES);
	}
	
	//Main Menu Screen
	public void OnPlayButtonPressed()
	{
		LeanTween.rotateY(door, -70, 1);
		
			//if player is playing first time.
			if(PreferenceManager.isFirstLaunch())
			{
				PreferenceManager.setFirstLaunch();
				Constants.Selected_Level = 1;
				SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu");
				loadGameplayScene();
			}
			else
			{
				SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:LevelScreen");
				currentView = View.LEVELS;
				PlayButton.SetActive(false);
				levels.refreshLevels();
				
				LevelsMain.MoveToPostion(0);
				BackButton.MoveToPostion(0, false, 0.5f);
			}			
	}
	
	void enterPlayer(){
		player.GetComponentInChildren<EnterExitDoor>().overrideMovement = false;
		player.GetComponent<Controller3DExample1>().togglePosition();
	}
	
	public void loadGameplayScene(){
		
		// Without enough energy, the energy panel opens instead of the level.
		if (EnergyManager.HasEnoughEnergyToPlay())
		{
			EnergyManager.UseEnergy();
			mEnergyBar.updateBar(EnergyManager.EnergyValue);
			
			// Scene loading starts only in the slide-out callback, after the levels panel has
			// moved away.
			LevelsMain.MoveToPostion(1, false, 0f, 
			() => {StartCoroutine(loadLevelAfterDelay());});
		}
		else
		{
			OnEnergyPressed();
		}
	}
	
	IEnumerator loadLevelAfterDelay(){
		enterPlayer();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:LevelScreen:Mission"+Constants.Selected_Level);
		fadeOverlay.StartFade(new Color(0,0,0,1), 1);
		yield return new WaitForSeconds(2);
		Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
		// The scene name must match a scene included in the build.
		Application.LoadLevel("office environment");
		
	}
	
	void OnAdCoinsPressed()
	{
		SetIgnoreInput(true);
		
		Constants.IAPEventFlowString	= "IAPScreen"; 
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);

		isIAPView = true;
		IAPScreen.MoveToPostion(0, false, 0f, () => {SetIgnoreInput(false);});
		
		AdManager.ShowPHContent(AdManager.PH_INAPPOPEN);
	}
	
	void OnAdCashPressed()
	{
		SetIgnoreInput(true);
		Constants.IAPEventFlowString	= "IAPScreen"; 
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);

		isIAPView = true;

		// onGetCash is sent by name to the in-app screen once its slide-in finishes.
		IAPScreen.MoveToPostion(0, false, 0f, () => {IAPScreen.SendMessage("onGetCash");});
		
		AdManager.ShowPHContent(AdManager.PH_INAPPOPEN);
	}
	
	//------------------------- >>> Back Button check
	public void OnBackButtonPressed()
	{
		print(currentView);
		
		if(ignoreInput) return;
		
		// Checks are ordered: the in-app screen first, then the energy panel, then the current
		// view. For example, with the energy panel open over LEVELS, the first press closes only
		// the panel and the second returns to START.
		if(isIAPView)
		{
			isIAPView = false;
			IAPScreen.MoveToPostion(1, false, 0f, () => {});

			return;
		}
		
		if(isEnergyView)
		{
			isEnergyView = false;
			Energy.MoveToPostion(1);
		}
		else if(currentView == View.START)
		{
				// Back on the start view quits the application.
				Application.Quit();
		}
		else if(currentView == View.STORE)
		{
			BackButton.MoveToPostion(1);
			currentView = View.START;
			PlayButton.SetActive(true);
			LeanTween.rotateX(StoreButton, 0, 1).setEase( LeanTweenType.easeOutBounce);
			LeanTween.rotateZ(StoreScreen, -180, 1).setEase(LeanTweenType.easeOutBack);
			// Plays the player's attack animation for one second as the store closes.
			StartCoroutine(attackCoroutine());
		}
		else if(currentView == View.LEVELS)
		{
			LeanTween.rotateY(door, 0, 1);
			currentView = View.START;
			LevelsMain.MoveToPostion(1, false, 0f, () => {});
			PlayButton.SetActive(true);
			BackButton.MoveToPostion(1);
		}
	}
	
	//------------------------- Back Button check <<<
	void OnEnergyPressed()
	{
		isEnergyView = true;
		// The refill button shows only below MAX_ENERGY; at full energy the panel shows the
		// full-energy text instead.
		energyFillButton.SetActive(EnergyManager.EnergyValue < EnergyManager.MAX_ENERGY);
		
		if(EnergyManager.EnergyValue == EnergyManager.MAX_ENERGY)
		{
			energyFillText.text = "YOUR ENERGY IS CURRENTLY FULL";
		}
		
		Energy.MoveToPostion(0);
	}
	
	void OnEnergyRefillPressed()
	{
		// A refill costs 10 coins and needs energy below full. With fewer than 10 coins, the
		// in-app panel opens instead; with enough coins at full energy, nothing happens.
		if(PreferenceManager.getPlayerCoins() >= 10 && EnergyManager.EnergyPercentage < 1f)
		{
			EnergyManager.FillEnergy();
			PreferenceManager.decrementPlayerCoins(10);
			reloadCash();
			OnEnergyRefillCanceled();
			Methods.playSound(energyRefillSound);
			
			mEnergyBar.updateBar(EnergyManager.EnergyValue);
		}
		else if(PreferenceManager.getPlayerCoins() < 10)
		{
			StorePrefab.GetComponent<NewStoreScript>().ShowInAppPanel(true);
			OnEnergyRefillCanceled();
		}
	}
	
	void OnEnergyRefillCanceled()
	{
		Energy.MoveToPostion(1);
	}
	
	void OnLevelUpContinuePressed()
	{
		SetIgnoreInput(false);
		LevelUp.MoveToPostion(1, false, 0f, () => {
		
			if(!PreferenceManager.HasRatedUs)
			{
				// Asks for a rating only at XP levels 2 and 5 and only if the player has not rated
				// yet. Input stays blocked until one of the RateUs handlers clears it.
				if(PreferenceManager.getXP_LEVEL() == 2 || PreferenceManager.getXP_LEVEL() == 5)
				{
				    RateUs.MoveToPostion(0);
					SetIgnoreInput(true);
				}
			}
			
		});
	}
	
	void ShowLevelUpScreen(int level)
	{
		SetIgnoreInput(true);
		levelUpScreenVal.text = level.ToString();
		
		LevelUp.MoveToPostion(0);
		Methods.playSound(levelUpSound);
		
	}
	
	void RateUsYES()
	{
		// YES and NO both set HasRatedUs, which stops future prompts; LATER does not, so the
		// prompt can return at the next qualifying level.
		PreferenceManager.HasRatedUs = true;
		RateUs.MoveToPostion(1);
		SetIgnoreInput(false);
		Application.OpenURL("market://details?id=com.example.game");
	}
	
	void RateUsNO()
	{
		PreferenceManager.HasRatedUs = true;
		RateUs.MoveToPostion(1);
		SetIgnoreInput(false);
	}
	
	void RateUsLATER()
	{
		RateUs.MoveToPostion(1);
		SetIgnoreInput(false);
	}
	
	
	IEnumerator attackCoroutine()
	{
		OnAttackStart();
		yield return new WaitForSeconds(1f);
		OnAttackEnd();
	}
	
	public void OnAttackStart()
	{
		isAttacking = true;
		UpdateAttackStateMachine();
	}
	
	public void OnAttackEnd()
	{
		isAttacking = false;
		UpdateAttackStateMachine();
		// Sets AttackVal back to 0 once the attack ends.
		playerAnim.SetFloat("AttackVal", 0);
	}
	
	void UpdateAttackStateMachine()
	{
		Debug.Log("playerAnim.GetFloat('AttackVal'): " + playerAnim.GetFloat("AttackVal"));
		playerAnim.SetBool("Attacking",isAttacking);			
	}
}
