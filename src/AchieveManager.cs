/*
 * Keeps the achievement catalogue as parallel arrays in AchivementIndex order and reports unlocks
 * through Unity's Social API, which Init points at Google Play Games and signs into. Game code
 * calls the Check* methods or ReportAchivement. Each report shows an in-game pop-up the first time
 * DataManager has no local flag for the key. It then keeps sending progress to the server until
 * DataManager holds a confirmed server flag. The icon and ribbon helpers turn an achievement index
 * into display data.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Member order is the integer index into every per-achievement array below, so inserting or
/// reordering a member shifts titles, messages and server ids together; all arrays must be edited
/// in step.
/// </summary>
public enum AchivementIndex
{
	business_start,
	business_max,
	parttime_start,
	parttime_max,
	permanentstaff_start,
	permanentstaff_max,
	reform_start, 
	reform_max, 
	chain_start,
	chain_max,
	buyrival_start,
	buyrival_max,
	originalbrand_start,
	originalbrand_max,
	publisher_start,
	publisher_max,
	tv_start,
	tv_max,
	carfactory_start,
	carfactory_max,
	it_start,
	it_max,
	country_start,
	country_max,
	world_start,
	world_7,
	world_100,
	world_1000,
	magazinead,
	magazinead_three,
	tvcm,
	tvcm_three,
	monitoring,
	madeinheven,
	capital_10_6,
	capital_10_9,
	capital_10_12,
	capital_10_15,
	capital_10_18,
	tap_1,
	tap_10_3,
	tap_10_5,
	tap_10_6,
	tap_10_7,
	watch_movie,
	bankrupt,
};

public class AchieveManager : SingletonMonoBehaviour<AchieveManager> {

	/// <summary>
	/// Equals the member count of AchivementIndex and the length of each parallel array below (46).
	/// </summary>
	public const int ACHIEVEMENT_SUM = 46;

	/// <summary>
	/// Readable keys in enum order; the world tiers here spell their numbers out where the enum
	/// uses digits.
	/// </summary>
	public static readonly string[] AchievementId = new string[]
	{
		"business_start","business_max",
		"parttime_start","parttime_max",
		"permanentstaff_start","permanentstaff_max",
		"reform_start","reform_max",
		"chain_start","chain_max",
		"buyrival_start","buyrival_max",
		"originalbrand_start","originalbrand_max",
		"publisher_start","publisher_max",
		"tv_start","tv_max",
		"carfactory_start","carfactory_max",
		"it_start","it_max",
		"country_start","country_max",
		"world_start","world_seven","world_hundred","world_thousand",
		"magazinead","magazinead_three",
		"tvcm","tvcm_three",
		"monitoring",
		"madeinheven",
		"capital_10_6","capital_10_9","capital_10_12","capital_10_15","capital_10_18",
		"tap_1","tap_10_3","tap_10_5","tap_10_6","tap_10_7",
		"watch_movie",
		"bankrupt"
	};

	public Sprite[] LongIcon;
	public Sprite[] SquareIcon;

	/// <summary>
	/// Play Games achievement ids in enum order; ReportAchivement uses the entry at the enum's
	/// integer value both as the server id and as the key for DataManager's local and server flags.
	/// </summary>
	public static readonly string[] AchievementID_Android = new string[]
	{
		"CgkI59jx_9ECEAIQAQ","CgkI59jx_9ECEAIQAg",
		"CgkI59jx_9ECEAIQAw","CgkI59jx_9ECEAIQBA",
		"CgkI59jx_9ECEAIQBQ","CgkI59jx_9ECEAIQBg",
		"CgkI59jx_9ECEAIQBw","CgkI59jx_9ECEAIQCA",
		"CgkI59jx_9ECEAIQCQ","CgkI59jx_9ECEAIQCg",
		"CgkI59jx_9ECEAIQCw","CgkI59jx_9ECEAIQDA",
		"CgkI59jx_9ECEAIQDQ","CgkI59jx_9ECEAIQDg",
		"CgkI59jx_9ECEAIQDw","CgkI59jx_9ECEAIQEA",
		"CgkI59jx_9ECEAIQEQ","CgkI59jx_9ECEAIQEg",
		"CgkI59jx_9ECEAIQEw","CgkI59jx_9ECEAIQFA",
		"CgkI59jx_9ECEAIQFQ","CgkI59jx_9ECEAIQFg",
		"CgkI59jx_9ECEAIQFw","CgkI59jx_9ECEAIQGA",
		"CgkI59jx_9ECEAIQGQ","CgkI59jx_9ECEAIQGg",
		"CgkI59jx_9ECEAIQGw","CgkI59jx_9ECEAIQHA",
		"CgkI59jx_9ECEAIQHQ","CgkI59jx_9ECEAIQHg",
		"CgkI59jx_9ECEAIQHw","CgkI59jx_9ECEAIQIA",
		"CgkI59jx_9ECEAIQIQ","CgkI59jx_9ECEAIQIg",
		"CgkI59jx_9ECEAIQIw","CgkI59jx_9ECEAIQJA",
		"CgkI59jx_9ECEAIQJQ","CgkI59jx_9ECEAIQJg",
		"CgkI59jx_9ECEAIQJw","CgkI59jx_9ECEAIQKA",
		"CgkI59jx_9ECEAIQKQ","CgkI59jx_9ECEAIQKg",
		"CgkI59jx_9ECEAIQKw","CgkI59jx_9ECEAIQLA",
		"CgkI59jx_9ECEAIQLQ","CgkI59jx_9ECEAIQLg"
	};

	/// <summary>
	/// Pop-up titles, one per achievement, in enum order.
	/// </summary>
	public static readonly string[] AcieveTitle = new string[]
	{
		"まずは名刺の渡し方！","ビジネスセミナー講師！",
		"バイト探しはフロム・ビー！","君こそバイトリーダー！",
		"輝け正社員！","離職率0%！",
		"さよならボロ店舗！","鏡のような床！",
		"夢の全国チェーン！","無人島にも店がある！",
		"昨日の敵は今日の友！","四面チャリ歌！",
		"オリジナルブランド！","逆にオリジナルが無い！",
		"週刊少年チャリ創刊！","発行部数1000万部！！",
		"8を横向きにしたらチャリっぽい", "視聴率88%！",
		"車が無ければ自転車が売れる！","温室効果ガス0！？",
		"ググるな！こげ！","検索に「もしかしてチャリ？」",
		"国盗り物語！","世界に国が1つ…",
		"世界征服！","太陽系の支配者",
		"銀河系の支配者","次元の支配者",
		"少年誌の裏表紙にそっと…","巻頭カラーで広告！",
		"深夜番組はいつも同じCM","ゴールデンぶち抜きで提供！",
		"悲しき監視社会…","政治献金で公的資金おねだり",
		"学生の貯金だったら褒められる","ホームページに掲載しよう",
		"フ◯ーブスに載るレベル！","世の中お金じゃないと思うよ？",
		"ごめん…アプリ落ちるかも…","記念すべき販売一台目！",
		"通常の店員より3倍くらい早い","トップセールスマン！",
		"チャリネットスズキ社長！","スマホ壊れるよ？",
		"デートでやる気まんまん","怠惰、故の破産…"
	};

	/// <summary>
	/// Pop-up body texts in the same order; the newline splits each text into two lines.
	/// </summary>
	public static readonly string[] AcieveMessage = new string[]
	{
		"ビジネスセミナーに通い始めた。\nひたすら人格否定される…" ,"ビジネスセミナーの講師に就任！\nこれも全部洗脳の賜物ですよ。",
		"アルバイトを雇った。\n変な写真とか、SNSにあげないで…","バイトリーダーだらけの職場になった！\n意識高くてついていけない…",
		"正社員を雇った。\nこいつらもセミナー行かすか…","この離職率だと\n社長しかいない可能性の方が高そうだな…",
		"店舗を改装した。\n照明明るければとりあえずOKでしょ。","なんとういうことでしょう！\n匠の力でオシャンティーな店に！",
		"新規店舗を出店した。\n間違えて隣に立てちゃった…","全国に支店ができた！\nセブン-イ◯ブンより多い！",
		"ライバル店を合併した。\nサトーは敢えて店長のままにしよう…","かつてのライバルの売上で\nご飯食べてます！",
		"自転車メーカーを買収した。\nDJホ◯ダみたいなロゴつくろ！","あらゆるチャリが自社ブランド！\n結果、改造する奴が続出…",
		"出版社を買収した。\n強面サドル…成功の予感しかしないな。","黄金期の少年ジャ◯プ超え！\nフラゲする奴が続出する世界だ。",
		"TV局を買収した。\nホリ◯モン超えだな！","昭和のプロレスみたいな視聴率！\n多分テレビには電源ボタンしかない世界だ。",
		"自動車メーカーを買収した。\n全部自転車工場にしてやる！","なんか環境が良くなったっぽい！\n正直、チャリ売れれば何でもいいよ…",
		"世界的IT企業を買収した。\nチャリGOつくりたい。","インターネットを支配！\n全てのサジェストにチャリが出る！",
		"資本の力で国を買収した。\n自由自転車主義共和国だ。","歴史的な快挙！？\nこの世から国という概念が消失した！",
		"世界をチャリで統一した！\n世界征服なんて漫画の中の話と思ってた…", "7つの星を支配！\n太陽系をチャリで統一した！",
		"100の星を支配！\n銀河系をチャリで統一した！", "1000の星を支配！\n宇宙をチャリで統一した！",
		"雑誌広告を出稿した！\n少年誌なら誇大広告OKでしょ…（多分）","雑誌広告の達人になった！\nフォトショがとにかく得意。",
		"テレビCMを提供した！\nなんか…一流企業って気持ちになれる…","テレビCMの達人になった！\n芸能事務所に営業とかされたいな…",
		"監視カメラを設置した！\n人間不信になりそう…","大先生に献金！\n公的資金で破産から救って貰った",
		"資本金十万C達成！\n学生だったら偉いよ","資本金一億C達成！\n会社！って感じするね（学生並みの感想）",
		"資本金千億C達成！\nごめん。フ◯ーブス読んだことないわ。","資本金百兆C達成！\n太陽の温度みたいだね（小学生並みの感想）",
		"資本金十京C達成！\n京って単位までギリ知ってて良かった。","秒速で一台売った！\nまぁ誰でも売れるよ。",
		"秒速で千台売った！\n中国でもそんなに売れないと思う。","秒速百万台売った！\nこの星にはどれだけ人がいるんだろう…",
		"秒速で一億台売った！\n貴方こそチャリ界の翼！","秒速で一兆台売った！\n細胞単位でチャリ持ってる世界ですかね…",
		"かわいい子とのデートはいつでも最高！\n棒人間じゃ容姿の区別つかないけどね…", "仕事をサボると会社が潰れる…\nそんなことも知らなかったのか？"

	};
		
	public static void Init()
	{
		// Default client configuration; InitializeInstance has to run before Activate so that the
		// platform uses it.
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);
		// Activate the Google Play Games platform
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate makes Play Games the active Social implementation, so every later Social call
		// in this class goes to it.
		PlayGamesPlatform.Activate();

		// Sign in to Google Play Services.
		Debug.Log("Start GameServices Authentication");
		// Sign-in completes asynchronously and its result is only logged; nothing here waits for
		// it or retries on failure.
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				// 認証に成功した
				Debug.Log("Authentication successful");
				string userInfo = "Username: " + Social.localUser.userName + 
					"\nUser ID: " + Social.localUser.id +
					"\nIsUnderage: " + Social.localUser.underage;
				Debug.Log(userInfo);
			} else {
				// 認証に失敗した
				Debug.Log("Authentication failed");
			}
		});
	}

	public static void ShowAchievementsUI()
	{
		Social.ShowAchievementsUI();
	}

	public static void ReportAchivement(AchivementIndex id, float percent)
	{
		// Casts the enum to its array index, e.g. tap_1 becomes 39.
		ReportAchivement((int)id, percent);
	}

	/// <summary>
	/// 達成状況のアチーブメントを解除
	/// </summary>
	public static void ReportAchivement(int i, float percent)
	{
		// i must be 0–45. percent is a 0–1 fraction that is scaled by 100 before reporting, so 1f
		// is reported as 100, a full unlock.
		string achievementKey = AchievementID_Android[i];

		/*初めての達成実績*/
		if(!DataManager.GetIsAcievementLocal(achievementKey)){
			Debug.Log("Achievement Local:" + achievementKey);
			// The local flag is set before the pop-up so repeated calls, such as every Check*
			// pass, show the pop-up only once per key.
			DataManager.RegistAchivementLocal(achievementKey);
			SingletonMonoBehaviour<PopUpManager>.Instance.PopAchievePopUpWithNoCaution(i);
		}

		// Reporting repeats on every call until ReportGameCenter's success callback sets the
		// server flag, so a failed or offline report is retried the next time the achievement is
		// checked.
		if (!DataManager.GetIsAchievementRegistedServer(achievementKey)) {
			ReportGameCenter(achievementKey, percent * 100);
		}
	}

	public static void ReportGameCenter(string achievementKey, float percent)
	{
		// percent here is already on the 0–100 scale that percentCompleted uses.
		IAchievement achievement = Social.CreateAchievement();
		achievement.id = achievementKey;
		achievement.percentCompleted = percent;
		// The callback runs when the platform answers, and only success records the key as
		// registered on the server.
		achievement.ReportProgress((bool success) => {
			if(success)
			{
				Debug.Log("Achievement successful:"+achievementKey);
				DataManager.RegistAchivementServer(achievementKey);
			}else{
				Debug.Log("Achievement failed:"+achievementKey);
			}
		});
	}

	/// <summary>
	/// アカウントに紐づく総獲得資本金を集計して実績の解除を図る
	/// </summary>
	public static void CheckCapitalAchievement(){
		
		// Thresholds are checked independently rather than with else-if, so a large total reports
		// every lower tier too; e.g. 5×10^8 reports capital_10_6 and capital_10_9. Tiers already
		// recorded cost only the two DataManager flag checks.
		ulong capital = DataManager.AllCapitalInGame;

		if (capital >= 100000) {	// 十万
			ReportAchivement(AchivementIndex.capital_10_6,1f);
		}

		if (capital >= 100000000) {	// 1億
			ReportAchivement(AchivementIndex.capital_10_9,1f);
		}

		if (capital >= 100000000000) {	// 千億
			ReportAchivement(AchivementIndex.capital_10_12,1f);
		}

		if (capital >= 100000000000000) {	// 百兆
			ReportAchivement(AchivementIndex.capital_10_15,1f);
		}

		if (capital >= 100000000000000000) {	// 十京
			ReportAchivement(AchivementIndex.capital_10_18,1f);
		}
	}

	/// <summary>
	/// 秒速販売台数によって実績の解除を図る
	/// </summary>
	public static void CheckTapCountAchievement(){

		// Same cumulative pattern over the best recorded sales-per-second value; e.g. 2,000,000
		// passes the 1, 1000 and 100000 thresholds and reports tap_1, tap_10_3 and tap_10_5.
		double incomeSpead = DataManager.MaxIncomeSpeed;

		if (incomeSpead >= 1.0f) {	// 一台
			ReportAchivement(AchivementIndex.tap_1,1f);
		}

		if (incomeSpead >= 1000.0f) {	// 千台
			ReportAchivement(AchivementIndex.tap_10_3,1f);
		}

		if (incomeSpead >= 100000.0f) {	// 十万
			ReportAchivement(AchivementIndex.tap_10_5,1f);
		}

		if (incomeSpead >= 100000000.0f) {	// 一億
			ReportAchivement(AchivementIndex.tap_10_6,1f);
		}

		if (incomeSpead >= 1000000000000.0) {	// 一兆
			ReportAchivement(AchivementIndex.tap_10_7,1f);
		}
	}

	/// <summary>
	/// 投資成果に依存する実績の解除 
	/// </summary>
	public static void CheckItemLevelAchievement(int itemId,int itemLv){
		// Item n owns the enum pair 2n (start) and 2n+1 (max); every call reports the start entry,
		// e.g. itemId 3 reports index 6, reform_start.
		AchieveManager.ReportAchivement(itemId * 2,1f);

		// Reaching the item's max level unlocks 2n+1, except for item 12, whose start index 24 is
		// world_start and whose following indices are the world_7/100/1000 tiers rather than a max
		// entry.
		if(itemLv ==ItemManager.NORMAL_ITEM_MAX_LEVEL[itemId] && itemId !=12){
			AchieveManager.ReportAchivement(itemId * 2 + 1,1f);

		}else if(itemId ==12){	//テーマパークは別処理

			// World tiers are cumulative like the other checks; e.g. level 150 reports world_7 and
			// world_100.
			if(itemLv >= 7){	
				AchieveManager.ReportAchivement(AchivementIndex.world_7,1f);
			}

			if (itemLv >= 1000) {
				AchieveManager.ReportAchivement(AchivementIndex.world_1000,1f);
			}

			if (itemLv >= 100) {
				AchieveManager.ReportAchivement(AchivementIndex.world_100,1f);
			}
		}
	}

	public static void RemoveAllData()
	{
		// Resets achievements through the GameCenter platform and logs the outcome; DataManager's
		// local and server flags are not changed here, so ReportAchivement still skips keys it has
		// already recorded.
		UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ResetAllAchievements((bool success) => {
			if (success) {
				Debug.Log("Remove All Achievement");
			} else {
				Debug.Log("Remove Achievement failed");
			}
		});
	}

	public static int GetIconIndexByAchievementIndex(int achievementIndex){
		
		// Maps an achievement index to one of 21 icon slots (0–20). Indices up to 24 share one
		// icon per pair through integer division, e.g. 7 → 3 and 24 → 12. The later ranges group
		// related entries: world tiers 25–27 → 12, capital 34–38 → 17, tap 39–43 → 18.
		if (achievementIndex <= 24) {
			return Mathf.FloorToInt (achievementIndex / 2);
		} else if (achievementIndex < 28) {
			return 12;
		} else if (achievementIndex < 30) {
			return 13;
		} else if (achievementIndex < 32) {
			return 14;
		} else if (achievementIndex < 33) {
			return 15;
		} else if (achievementIndex < 34) {
			return 16;
		} else if (achievementIndex < 39) {
			return 17;
		} else if (achievementIndex < 44) {
			return 18;
		} else if (achievementIndex < 45) {
			return 19;
		} else {
			return 20;
		}
	}

	/// <summary>
	/// Gives a tier label for achievements whose icon is shared with a lower tier. These are the
	/// odd _max indices up to 23, world tiers 25–27, the three-times ads 29 and 31, capital 35–38
	/// and speed 40–43. The first tier of each group (e.g. 34, 39) and any other index get
	/// string.Empty.
	/// </summary>
	public static string GetRibonMessageByAchievementIndex(int achievementIndex){
		string message = string.Empty;

		if (achievementIndex <= 24 && achievementIndex % 2 == 1) {
			message = "最大";
		}else if(achievementIndex == 25){
			message = "七回";
		}else if(achievementIndex == 26){
			message = "百回";
		}else if(achievementIndex == 27){
			message = "千回";
		}else if(achievementIndex == 29 || achievementIndex == 31){
			message = "三回";
		}else if(achievementIndex == 35){
			message = "一億";
		}else if(achievementIndex == 36){
			message = "千億";
		}else if(achievementIndex == 37){
			message = "百兆";
		}else if(achievementIndex == 38){
			message = "十京";
		}else if(achievementIndex == 40){
			message = "秒速千";
		}else if(achievementIndex == 41){
			message = "秒速十万";
		}else if(achievementIndex == 42){
			message = "秒速一億";
		}else if(achievementIndex == 43){
			message = "秒速一兆";
		}

		return message;
	}
}
