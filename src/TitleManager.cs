/*
 * Runs the title screen: it starts the game BGM, hides the Game Center button, and sends taps
 * either to the game screen or, after logging a screen view, to the achievements UI.
 */
using UnityEngine;

public class TitleManager : SingletonMonoBehaviour<TitleManager>{
	public GameObject GameCenterBtn;

	// Use this for initialization
	void Start () {
		SoundManager.Instance.onGameBgm ();
		GameCenterBtn.SetActive (false);
	}

	public void GoToGame(){
		AppManager.Instance.OpenGame ();
		SoundManager.SeApplause ();
	}

	public void GoTOGameCenter(){
		AppManager.Instance.Google.LogScreen ("GameCenter");
		AchieveManager.ShowAchievementsUI ();
	}
	




}
