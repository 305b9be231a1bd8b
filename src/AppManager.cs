/*
 * Persistent app controller that survives scene loads, runs the other managers' one-time setup,
 * and drives the scene flow Init → Title → Game/Setting/Archive through the static sequence value.
 * Start plays the splash and schedules OpenTitle. Update watches for a stalled Init scene and, on
 * the title, for a leftover splash object. Each Open* method updates sequence, loads its scene and
 * logs a screen view to Google Analytics; BackScene and PopScene log paths from the same value. It
 * also relays reward-video callbacks to the sound, data and income managers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class AppManager : SingletonMonoBehaviour<AppManager>
{
	private const string INIT_SCENE = "Init";
	private const string TITLE_SCENE = "Title";
	private const string GAME_SCENE = "Game";
	private const string SETTING_SCENE = "Setting";
	private const string ARCHIVE_SCENE = "Archive";

	/*Advertising関係*/
	public AdfurikunMovieRewardUtility adfuri;

	/*ロギング用*/
	public GoogleAnalyticsV3 Google;


	#region Unity3D_method

	private void Awake()
	{
		// CheckInstance comes from the singleton base; only the instance for which it returns true
		// is kept across scenes and runs the setup below.
		if (CheckInstance())
		{
			DontDestroyOnLoad(this.gameObject);

			/*各種マネージャーの初期化*/
			AchieveManager.Init();
			NotificationManager.init();
			DataManager.Init ();
			IncremeterManager.Instance.Init ();

			/*アドフリの初期化コード*/
			adfuri.setMovieRewardSrcObject(base.gameObject);
			// Starts preparing reward videos; IsPreparedAdMovie reports when one can be played.
			adfuri.initializeMovieReward();
		}
	}

	// Use this for initialization
	private void Start ()
	{
		// vSyncCount has to be 0 for targetFrameRate to take effect where vsync is honored.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
		this.Google.LogScreen (INIT_SCENE);

		SoundSplash ();
		// The title opens 3.3 s after the splash sound starts; Update falls back to OpenTitle if
		// that has not happened after 4 s.
		Invoke ("OpenTitle",3.3f);
	}

	private float timeElapsed;
	private bool isTest;
	private void Update(){

		// timeElapsed only grows while sequence is INIT, and OpenTitle sets TITLE, so the fallback
		// fires once.
		if (sequence == SEQUENCE.INIT) {
			timeElapsed += Time.deltaTime;

			if(timeElapsed > 4.0f){
				this.Google.LogException ("Not Work Invoke method in Init Scene", false);
				OpenTitle ();

			}else if(timeElapsed > 8.0f){
				this.Google.LogException ("Something wrong and not able to move Title Scene ", true);
				Application.Quit ();
			}

		} else if (sequence == SEQUENCE.TITLE) {
			// Runs every frame on the title: an object still found under the splash name is logged
			// as an exception and destroyed.
			GameObject SpashSound = GameObject.Find ("SoundSplash");
			if (SpashSound != null) {
				this.Google.LogException ("Not Destroy Splash in Title Scene", false);
				Destroy (SpashSound);
			}
		}
	}
	#endregion

	#region static_parameter
	public enum SEQUENCE{
		INIT = 0,
		TITLE,
		GAME,
		SETTING,
		ARCHIVE,
	}

	/// <summary>
	/// Static, so the current screen survives scene loads and can be read without the instance;
	/// starts at INIT.
	/// </summary>
	public static SEQUENCE sequence = SEQUENCE.INIT;
	#endregion

	#region Open_contents_method

	/// <summary>
	/// Re-logs the screen name for the current sequence; INIT and SETTING log nothing.
	/// </summary>
	public void BackScene(){

		if (sequence == SEQUENCE.TITLE) {
			this.Google.LogScreen (TITLE_SCENE);

		} else if (sequence == SEQUENCE.GAME) {
			this.Google.LogScreen (GAME_SCENE);

		} else if (sequence == SEQUENCE.ARCHIVE) {
			this.Google.LogScreen (ARCHIVE_SCENE);
		}
	}

	/// <summary>
	/// Logs a sub-screen under the current scene, e.g. PopScene("Shop") during GAME logs
	/// "Game/Shop".
	/// </summary>
	public void PopScene(string popUri){

		if (sequence == SEQUENCE.TITLE) {
			this.Google.LogScreen (TITLE_SCENE+ "/" + popUri);

		} else if (sequence == SEQUENCE.GAME) {
			this.Google.LogScreen (GAME_SCENE + "/" + popUri);

		} else if (sequence == SEQUENCE.ARCHIVE) {
			this.Google.LogScreen (ARCHIVE_SCENE + "/" + popUri);
		}
	}

	public void OpenTitle(){
		// Each Open* sets sequence before loading so Update and the logging methods see the new
		// scene, and frees unused assets between scenes.
		sequence = SEQUENCE.TITLE;
		Resources.UnloadUnusedAssets ();
		SceneManager.LoadScene(TITLE_SCENE);
		this.Google.LogScreen (TITLE_SCENE);

	}
	public void OpenGame(){
		sequence = SEQUENCE.GAME;
		Resources.UnloadUnusedAssets ();
		SceneManager.LoadScene(GAME_SCENE);
		this.Google.LogScreen (GAME_SCENE);
	}
	public void OpenSetting(){
		sequence = SEQUENCE.SETTING;
		Resources.UnloadUnusedAssets ();
		SceneManager.LoadScene(SETTING_SCENE);
		this.Google.LogScreen (SETTING_SCENE);
	}
	public void OpenArchieve(){
		sequence = SEQUENCE.ARCHIVE;
		Resources.UnloadUnusedAssets ();
		SceneManager.LoadScene (ARCHIVE_SCENE);
		this.Google.LogScreen (ARCHIVE_SCENE);
	}
	#endregion

	#region Advertize

	/// <summary>
	/// アドフリの広告再生後のコールバック
	/// </summary>
	public void MovieRewardCallback( System.Collections.ArrayList vars )
	{
		// vars carries the status code, event id and message in that order; the status is cast to
		// ADF_MovieStatus.
		int state = (int)vars[0];
		string eventID = (string)vars[1];
		string message = (string)vars[2];
		AdfurikunMovieRewardUtility.ADF_MovieStatus a_state = (AdfurikunMovieRewardUtility.ADF_MovieStatus)state;
		switch(a_state){
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.READY_FINISH:
			Debug.Log("ready movie");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.OPEN:
			Debug.Log("start movie");
			// Sound is muted while the video is open and turned back on at CLOSE.
			SingletonMonoBehaviour<SoundManager>.Instance.SoundOff();
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PLAY_FINISH:
			Debug.Log("finish movie");

			// The reward is granted and saved when playback finishes, which is separate from
			// closing the video.
			DataManager.ReadyAdBoost();
			DataManager.SaveData ();
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.AD_NG:
			Debug.Log("miss play movie");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE:
			Debug.Log("close movie");
			// Runs on CLOSE rather than PLAY_FINISH, so it happens whether or not playback
			// completed.
			SingletonMonoBehaviour<IncremeterManager>.Instance.CountSleepingCapital();
			SingletonMonoBehaviour<SoundManager>.Instance.SoundOn();
			break;
		}

	}

	/// <summary>
	/// 動画広告の準備メソッド
	/// </summary>
	public bool IsPreparedAdMovie()
	{
		return adfuri.isPreparedMovieReward();
	}

	/// <summary>
	/// 動画広告の再生メソッド
	/// </summary>
	public void PlayAdMovie(){
		adfuri.playMovieReward();
	}

	#endregion

	public void SoundSplash(){
		SoundManager.SeSplash ();
	}

}
