/*
 * Central game controller, reached through Singleton<GameMgr>, that sets up the audio, scene,
 * settings and banner components and runs ad scheduling and the back key. Init patches the saved
 * GameDb, initialises those components, shows the home scene, and seeds the ad timers and the
 * interstitial rule table. The LoadAds coroutine then polls every five seconds to keep
 * interstitial and video ads loaded and to roll the daily video quota. Scenes record their state
 * through SetCurScene, and Update reads that state to send each Escape press to the matching
 * close, cancel or quit action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameMgr : Singleton<GameMgr> {
	/// <summary>
	/// When false, Update ignores Escape and OnApplicationPause does not open the settings panel.
	/// </summary>
	[HideInInspector]public bool canBack=true;
	public Audios Audios;
	public Scenes Scenes;
	public TimingTuning Tuner;
	public GameObject BannerGroup;
	public BannerController BannerController;
	public Settings Settings;
	public float UIScaleFactor;
	public bool IsBannerShow;
	public bool IsFirstTimeBackHomeFromRivalEnding;
	public enum GameMode { RivalMode, OGTournamentMode }
	public GameMode curGameMode;
	/// <summary>
	/// Every value has its own Escape branch in Update; a new value without a branch there makes
	/// Escape do nothing in that state.
	/// </summary>
	public enum SceneEnum { RivalModeScene, HomeScene, HomeScene_AlertShow, HomeScene_Credit, 
		HomeScene_HowToPlay, Tutorial_SkipAlert1, Tutorial_SkipAlert2, 
		RivalModeScene_GIFShareShow, RivalModeScene_ReviveShow, RivalModeScene_RuleShow, RivalModeScene_Retry } //SceneEnum 可以自行增添場景做Back使用

	public SceneEnum curSceneState = SceneEnum.HomeScene;//切換 Scene 跳到的第一個 Scene
    WaitForEndOfFrame EndFrameDelay = new WaitForEndOfFrame();
	WaitForSeconds OneSecondsDelay = new WaitForSeconds(1f);
	/// <summary>
	/// When true, ShowBannerWithCondition skips the tutorial, stage and network checks, but the
	/// remove-ads check still applies.
	/// </summary>
	bool isTestingBanner = false;
	bool isTestingRevive = false;
	public bool IsTestingRevive {
		get {
			return isTestingRevive;
		}
	}
	/// <summary>
	/// LoadAds skips video loading while this is true, and OnApplicationPause does not open
	/// settings.
	/// </summary>
	public bool isAdsShowing;
	/// <summary>
	/// Private so that instances come only through Singleton&lt;GameMgr&gt;.
	/// </summary>
	private GameMgr() { }

	// ============================================================
	// Init methods.
	// ============================================================	
	public void Init() {
		
		// Runs first so every later step in Init reads the patched GameDb.
		DBPatching();
		Audios.Init ();
		Scenes.Init ();
		// Equals width*2272/(height*1280): 1080x1920 gives about 1.0, while 1536x2048 gives about
		// 1.33, which is clamped to 1.05.
		UIScaleFactor = Screen.width / (Screen.height / 2272f) / 1280;
		if (UIScaleFactor > 1.05f) {
			UIScaleFactor = 1.05f;
		}
		Settings.Init ();
		BannerController.Init();

        // Backdoor
        TechMgr.Backdoor.onBackdoorAuthorizedDelegate += OnBackdoorAuthorizedDelegate;
        // Debug panel entries are added only once the authorized callback registered above fires.
        TechMgr.Backdoor.EnableKnob();

        // Show scenes that are initializable when the game is loaded
        Scenes.PopupAndShowScene<HomeScene>();

		// Do Ads geotargeting check
		TechMgr.Geoip.DetectCountry (delegate(bool isDetectSuccess, string iso_code, string geoname_id, GeoipData.Names names) {
			// The detected country is not used here; only the panel status text changes.
			TechMgr.Backdoor.SetStatus ("Detect Done");
		});


		// On first launch the flag is cleared and saved; analytics are posted only on later
		// launches.
		if (TechMgr.Datastore.GameDb.isVirginDb == true) {
			TechMgr.Datastore.GameDb.isVirginDb = false;
			TechMgr.Datastore.SaveGameDbToDiskIfOk (); 
		} else {
			TechMgr.Analytics.PostDataToServerIfOk ();
		}
			
        curGameMode = GameMode.RivalMode;//目前遊戲模式
		ShowBannerWithCondition ();
		// Started by name, so StopCoroutine("LoadAds") can end it.
		StartCoroutine ("LoadAds");	//載入所有廣告
		numOfAttempt = 0;
		// Both timers start now, so the first interstitial or remove-ads refresh waits a full
		// interval.
		lastInterstitialShowTime = TechMgr.Stats.AppTimeInSeconds;
		lastShowRemoveAdsTime = TechMgr.Stats.AppTimeInSeconds;
		interstitialLogicArray = OGTechUtil.ConvertStringtoIntArray (TechMgr.Remote.Config.AdInterstitialShowLogic);	
		// The config holds flat pairs of attempt threshold and seconds; with 3,60,5,30 this maps
		// 3→60 and 5→30. An odd trailing number is dropped, and a repeated threshold keeps the
		// later seconds.
		for (int i = 0; i < interstitialLogicArray.Length/2; i++) {
			interstitialLogicDic [interstitialLogicArray [2*i]] = interstitialLogicArray [2*i+1];
			Debug.Log (interstitialLogicArray [2*i] + " " + interstitialLogicArray [2*i+1]);
		}

		// Lowered by 5 on each Init and floored at 0: 10 becomes 5, then 0.
		TechMgr.Datastore.GameDb.BiasPercentagePivot -= 5;
		if (TechMgr.Datastore.GameDb.BiasPercentagePivot <= 0) {
			TechMgr.Datastore.GameDb.BiasPercentagePivot = 0;
		}

		if (TechMgr.Datastore.GameDb.isLevel5RatusShow && TechMgr.Datastore.GameDb.OutterStageOrder == 5) {
			TechMgr.Datastore.GameDb.OutterStageOrder = 6;
		}
    }

	// ============================================================
	// DB Patching
	// ============================================================	
	void DBPatching() {
		// Moves schema 1 to 2 by widening the share flags to ten entries, resetting the pivot to
		// 10 and saving.
		if(TechMgr.Datastore.GameDb.gameDbSchemaVersion == 1) {
			bool[] previousDBlog = TechMgr.Datastore.GameDb.RivalMode_GifShare;
			TechMgr.Datastore.GameDb.RivalMode_GifShare = new bool[10];
			// Copies only the first five old flags, so the old array must hold at least five.
			for(int i=0; i<5; i++) {
				TechMgr.Datastore.GameDb.RivalMode_GifShare[i] = previousDBlog[i];
			}
			TechMgr.Datastore.GameDb.gameDbSchemaVersion = 2;
			TechMgr.Datastore.GameDb.BiasPercentagePivot = 10f;
			TechMgr.Datastore.SaveGameDbToDiskIfOk();
			Debug.Log("Patch From 1 -> 2");
		}
	}

	// ============================================================
	// Backdoor callback methods
	// ============================================================
	public void OnBackdoorAuthorizedDelegate() {
		TechMgr.Backdoor.AddTitle ("[ GameMgr ]");
		TechMgr.Backdoor.AddButton ("Reset all Data & Reload", new OGBackdoorPanelScript.OnClickEvent(TechMgr.Datastore._DeleteAllDataAndInitGameMgr));
        TechMgr.Backdoor.AddButton("Test", delegate() {
        });

		TechMgr.Backdoor.AddTitle ("[ GameHack ]");
		// Each press flips isEnableGameHack.
		TechMgr.Backdoor.AddButton ("Enable Game Hack", delegate() {
			if(isEnableGameHack) {
				isEnableGameHack = false;
			} else {
				isEnableGameHack = true;
			}
		});
    }

	// ============================================================
	// Scene methods
	// ============================================================
	public void SetCurScene(SceneEnum sceneEnum) {
		// Update reads this to decide what Escape does.
		curSceneState = sceneEnum;
    }

	public IEnumerator LoadAds() {
		// Waits 3 seconds once, then repeats every 5 seconds for as long as this object runs
		// coroutines.
		yield return new WaitForSeconds (3f);
			while (true) {
			LoadAndRefreshVideo ();
			if (TechMgr.Ad.HasInterstitial () == false) {
				TechMgr.Ad.LoadInterstitial ();
			}
			// No new video is requested while an ad is showing or once today's quota is used up.
			if (isAdsShowing == false && TechMgr.Ad.HasVideo () == false) {
				if (TechMgr.Datastore.GameDb.RunOutOfVideoQuota == false) {
					TechMgr.Ad.LoadVideo ();
				}
			}
			yield return new WaitForSeconds (5f);
		}
	}

    public void ShowBannerWithCondition() {
		Debug.Log ("ShowBannerWithCondition run");
		Debug.Log (TechMgr.Remote.Config.AdBannerShowFromStageNum);
		Debug.Log ("Condition Yes " + ((!TechMgr.Datastore.GameDb.IsRemoveAds && TechMgr.Datastore.GameDb.isTutorialPass == true && TechMgr.Datastore.GameDb.OutterStageOrder > TechMgr.Remote.Config.AdBannerShowFromStageNum && Application.internetReachability != NetworkReachability.NotReachable) || isTestingBanner == true));

		if (TechMgr.Datastore.GameDb.IsRemoveAds) {
			return;
		}
		if (IsBannerShow) {
			// With the banner already up, only the remove-ads prompt is re-shown, at most once per
			// BannerRefreshInterval seconds.
			if (TechMgr.Stats.AppTimeInSeconds - lastShowRemoveAdsTime > TechMgr.Remote.Config.BannerRefreshInterval) {
				lastShowRemoveAdsTime = TechMgr.Stats.AppTimeInSeconds;
				StartCoroutine (BannerController.ShowRemoveAdsAgain ());
			}
			return;
		}
		if ((!TechMgr.Datastore.GameDb.IsRemoveAds && TechMgr.Datastore.GameDb.isTutorialPass == true && TechMgr.Datastore.GameDb.OutterStageOrder > TechMgr.Remote.Config.AdBannerShowFromStageNum && Application.internetReachability != NetworkReachability.NotReachable) || isTestingBanner == true) {
			// The condition is checked now; the banner appears 5 seconds later without rechecking
			// it.
			LeanTween.delayedCall (5f, delegate() {
			
				BannerController.Show ();

			});
		}
    }
    public void ShowInterStitialWithCondition() {
		if (TechMgr.Datastore.GameDb.IsRemoveAds) {
			return;
		}

		if (TechMgr.Datastore.GameDb.OutterStageOrder < TechMgr.Remote.Config.AdInterstitialShowFromStageNum) {
			return;
		}
        foreach(KeyValuePair<int, int> pair in interstitialLogicDic) {
			// A rule fires when attempts exceed its threshold and enough seconds have passed: with
			// 3→60, 4 attempts and 70 seconds elapsed trigger a show. The first matching rule wins
			// and the loop stops.
			if (numOfAttempt > pair.Key && TechMgr.Stats.AppTimeInSeconds - lastInterstitialShowTime > pair.Value) {
				// Range(1, 11) on ints yields 1 to 10, so 10 comes up one time in ten.
				int willShowCrossSell = UnityEngine.Random.Range (1, 11);//10%機會顯示Cross Sell
				if (willShowCrossSell != 10) {
					if (TechMgr.Ad.HasInterstitial () == true) {
						TechMgr.Datastore.GameDb.LastInterstitialShowTimeInSeconds = TechMgr.Stats.AccumAppTimeInSeconds;
						TechMgr.Ad.ShowInterstitial();
						TechMgr.Datastore.GameDb.NumOfInterstitialShow++;
					} else {
						TechMgr.CrossSell.ShowFullAd ();
						TechMgr.Datastore.GameDb.NumOfCrossSellShow += 1;
					}
				} else {
					TechMgr.CrossSell.ShowFullAd ();
					TechMgr.Datastore.GameDb.NumOfCrossSellShow += 1;
				}
				// Resetting both values makes every rule wait for new attempts and time.
				numOfAttempt = 0;
				lastInterstitialShowTime = TechMgr.Stats.AppTimeInSeconds;
				break;
			}
		}
    }

	public void LoadAndRefreshVideo() {
		// Day code year*372+month*31+day; 372 is 12*31, so later days always give larger codes.
		// Year Y, month 3, day 5 gives Y*372+98. A stored code from an earlier day clears the
		// quota.
		if (TechMgr.Datastore.GameDb.RunOutOfVideoQuotaDate < DateTime.UtcNow.Year*372+DateTime.UtcNow.Month*31+DateTime.UtcNow.Day) {
			TechMgr.Datastore.GameDb.RunOutOfVideoQuota = false;
			TechMgr.Datastore.GameDb.NumOfTodayVideoWatch = 0;
		}
		if (TechMgr.Datastore.GameDb.RunOutOfVideoQuota == true) {
			return;
		} else {
			// The quota trips only when today's count equals the limit exactly, then records
			// today's code.
			if (TechMgr.Remote.Config.AdVideoWatchLimitPerDay == TechMgr.Datastore.GameDb.NumOfTodayVideoWatch) {
				TechMgr.Datastore.GameDb.RunOutOfVideoQuota = true;
				TechMgr.Datastore.GameDb.RunOutOfVideoQuotaDate = DateTime.UtcNow.Year*372+DateTime.UtcNow.Month*31+DateTime.UtcNow.Day;
				return;
			}
		}
	}

    // Back鍵或ESC鍵偵測放在GameMgr的原因是由它去反射SceneEnum
    // 然後把目前場景切換到curSceneEnum
    private void Update()
    {
       // Back or esc key.
       if ( Input.GetKeyDown( KeyCode.Escape) && canBack) {
			// On the home scene Escape first closes settings if open, otherwise quits the app.
			if (curSceneState == SceneEnum.HomeScene) {
				if (Settings.IsSettingShow) {
					Settings.OnSettingBtnDown ();
				} else {
					Application.Quit ();
				}
			} else if (curSceneState == SceneEnum.RivalModeScene) {
				if (Settings.IsSettingShow) {
					Settings.OnSettingBtnDown ();
				} else {
					// The scene object is looked up on each press, so it must exist in the loaded
					// scene.
					RivalModeScene rivalModeScene = FindObjectOfType<RivalModeScene> ();
					rivalModeScene.OnResumeBtnClick ();
				}
			} else if (curSceneState == SceneEnum.HomeScene_AlertShow) {
				HomeScene homeScene = FindObjectOfType<HomeScene> ();
				homeScene.OnCustomAlertClick ();
			} else if (curSceneState == SceneEnum.RivalModeScene_GIFShareShow) {
				ShareGIF shareGIF = FindObjectOfType<ShareGIF> ();
				shareGIF.OnCancelBtnClick ();
			} else if (curSceneState == SceneEnum.RivalModeScene_ReviveShow) {
				Revive revive = FindObjectOfType<Revive> ();
				revive.OnNoThanksClick ();
			} else if (curSceneState == SceneEnum.RivalModeScene_RuleShow) {
				RivalModeScene rivalModeScene = FindObjectOfType<RivalModeScene> ();
				rivalModeScene.RuleAlertOKBtnClick ();
			} else if (curSceneState == SceneEnum.HomeScene_Credit) {
				Settings.OnCreditCloseBtnDown ();
			} else if (curSceneState == SceneEnum.RivalModeScene_Retry) {
				RivalModeScene rivalModeScene = FindObjectOfType<RivalModeScene> ();
				rivalModeScene.OnRetryBtnCLick ();
			} else if (curSceneState == SceneEnum.Tutorial_SkipAlert1) {
				RivalModeTutorial rivalModeTutorial = FindObjectOfType<RivalModeTutorial> ();
				rivalModeTutorial.Tutorail_OnSkipAlert1_NoBtnClick ();
			} else if (curSceneState == SceneEnum.Tutorial_SkipAlert2) {
				RivalModeTutorial rivalModeTutorial = FindObjectOfType<RivalModeTutorial> ();
				rivalModeTutorial.Tutorial_OnSkipAlert2_OKBtnClick ();
			} else if (curSceneState == SceneEnum.HomeScene_HowToPlay) {
				Settings.OnHowToPlayCloseBtnDown ();
			}
		} 
    }

	private void OnApplicationPause(bool pauseStatus) {
		// Going to background mid-match opens settings through the same call Update uses to close
		// it, unless an ad is showing.
		if (pauseStatus && canBack && curSceneState == SceneEnum.RivalModeScene && Settings.IsSettingShow == false && Singleton<GameMgr>.Instance.isAdsShowing == false) {
			Settings.OnSettingBtnDown();
		}
	}

	public bool isEnableGameHack = false;

	// ============================================================
	// Random Interstitial Show
	// ============================================================
	float lastInterstitialShowTime;
	float lastShowRemoveAdsTime;

	/// <summary>
	/// Flat threshold and seconds values from remote config, read in pairs into
	/// interstitialLogicDic.
	/// </summary>
	int[] interstitialLogicArray;
	Dictionary<int, int> interstitialLogicDic = new Dictionary<int, int> ();
	/// <summary>
	/// Compared against each rule threshold and reset to 0 whenever a full-screen ad is shown.
	/// </summary>
	public int numOfAttempt;
}
