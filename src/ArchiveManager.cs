/*
 * Builds the achievement screen. Start shows the income speed, checks every achievement again
 * against the saved counters, then makes one medal node per achievement under Content. These
 * checks run before the medal list is built. While the screen is open, Update rewrites the total
 * capital every frame. The back button returns to the game screen and plays the cancel sound.
 */
using UnityEngine;

public class ArchiveManager : MonoBehaviour {

	public GameObject ArchievementMedalPrefab;
	public GameObject Content;

	public UnityEngine.UI.Text allCapital;
	public UnityEngine.UI.Text speedIncome;

	// Use this for initialization
	void Start () {
		double speed = DataManager.GetIncomeSpeed ();
		// The format gives two decimals and group separators from the current culture, so 1234.5
		// shows as 1,234.50 under an English culture.
		speedIncome.text = string.Format("{0:#,0.00}", speed) + "台";

    // アーカイブ開くたんびに取得済みのものは取得する
    AchieveManager.CheckCapitalAchievement();
    AchieveManager.CheckTapCountAchievement();

    // Only item indices 0 to 11 are walked. An item at level 0 is never passed to
    // CheckItemLevelAchievement.
    for (int i = 0; i < 12; i++) {
      // 他を取得する場合にすでにあるかもしれないので一応ifをかませておこう
      int itemLevel = DataManager.GetNormalItemLevel(i);
      if (itemLevel >= 1) {
        AchieveManager.CheckItemLevelAchievement (i, itemLevel);
      }
    }

    // 世界暦
    int worldNum = DataManager.GetBuyWorldCount();
    // These are separate ifs, not else-ifs, so one count can report several tiers. For example,
    // 150 worlds reports world_start, world_7 and world_100 in one pass.
    if (worldNum >= 1) {
      AchieveManager.ReportAchivement (AchivementIndex.world_start, 1f);
    }
    if (worldNum >= 7) {
      AchieveManager.ReportAchivement (AchivementIndex.world_7, 1f);
    }
    if (worldNum >= 100) {
      AchieveManager.ReportAchivement (AchivementIndex.world_100, 1f);
    }
    if (worldNum >= 1000) {
      AchieveManager.ReportAchivement (AchivementIndex.world_1000, 1f);
    }

    // カメラ
    if (DataManager.GetBuyCameraCount() > 0) {
      AchieveManager.ReportAchivement (AchivementIndex.monitoring, 1f);
    }

    // ksk
    if (DataManager.IsKsk()) {
      AchieveManager.ReportAchivement (AchivementIndex.madeinheven, 1f);
    }

    // boost2000
    int conBoost2000 = DataManager.GetBuy2000BoostCount();
    if (conBoost2000 >= 1) {
      AchieveManager.ReportAchivement (AchivementIndex.tvcm, 1f);
    }
    if (conBoost2000 >= 3) {
      AchieveManager.ReportAchivement (AchivementIndex.tvcm_three, 1f);
    }

    // boost400
    int conBoost400 = DataManager.GetBuy400BoostCount();
    if (conBoost400 >= 1) {
      AchieveManager.ReportAchivement (AchivementIndex.magazinead, 1f);
    }
    if (conBoost400 >= 3) {
      AchieveManager.ReportAchivement (AchivementIndex.magazinead_three, 1f);
    }

    // 広告ブースト
    if (DataManager.GetAdBoostCount() > 0) {
      AchieveManager.ReportAchivement (AchivementIndex.watch_movie, 1f);
    }

    // 自己破産
    if (DataManager.GetBankruptCount() > 0) {
      AchieveManager.ReportAchivement (AchivementIndex.bankrupt, 1f);
    }

		string[] ach = AchieveManager.AchievementID_Android;
		// The loop reads ach[i] up to ACHIEVEMENT_SUM, so AchievementID_Android needs at least
		// that many entries or indexing throws.
		for (int i = 0; i < AchieveManager.ACHIEVEMENT_SUM; i++) {
			GameObject nodeObj = Instantiate (ArchievementMedalPrefab);
			nodeObj.transform.SetParent (Content.transform);
			// SetParent keeps the world position by default, so local scale and position are set
			// back to identity after parenting.
			nodeObj.transform.localScale = new Vector3 (1f, 1f, 1f);
			nodeObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
			nodeObj.name = "ItemNode_" + i.ToString ();

			AchievementMedal medalObj = nodeObj.GetComponent<AchievementMedal> ();
			medalObj.SetId (i, ach[i]);
		}
	}

	// Update is called once per frame
	void Update () {
		// The format rounds to a whole number with group separators, so 1234567.8 shows as
		// 1,234,568.
		allCapital.text = string.Format("{0:#,0}", DataManager.AllCapitalInGame) + "台";
	}

	// 全体図画面に戻る
	public void ClickBackButton() {
		AppManager.Instance.OpenGame ();
		SoundManager.SeCancel ();
	}
}
