/*
 * Static tables for the shop's special and normal items, plus helpers that turn an item ID and a
 * number into display text or a table index. The special name, description, value and cost tables
 * line up row by row with the index GetSpecialItemIndexByID returns. Every normal table is indexed
 * by item ID from 0 to NORMAL_ITEM_SUM − 1. The class holds no state beyond these arrays.
 */
using UnityEngine;

public class ItemManager
{
    /// <summary>
    /// Five IDs, matching SPECIAL_ITEM_SUM_FOR_REAL; the name, description, value and cost tables
    /// have SPECIAL_ITEM_SUM (8) rows, because rows 5 to 7 are debug entries.
    /// </summary>
    public static readonly string[] SPECIAL_ITEM_ID = { "okaidoku","magazine", "tvcm", "instantcamera", "wairo" };
    public const int SPECIAL_ITEM_SUM = 8;
    public const int SPECIAL_ITEM_SUM_FOR_REAL = 5;

    /// <summary>
    /// Three-step tables; BOOST_2000's 0.5 to 1.0 and BOOST_400's 0.05 to 0.15 match the 50〜100%
    /// and 5〜15% in SPECIAL_ITEM_VALUE rows 2 and 1, the rows GetSpecialItemIndexByID gives
    /// BOOST_2000 and BOOST_400.
    /// </summary>
    public static readonly float[] BOOST_2000_AFFECT = { 0.5f, 0.75f, 1.0f };
    public static readonly float[] BOOST_400_AFFECT = { 0.05f, 0.1f, 0.15f };
    public static readonly float[] CAMERA_AFFECT = { 0.5f, 0.75f, 1.0f };

    public static readonly string[] SPECIAL_ITEM_NAME = { "(期間限定)割引セット！",
                                                          "雑誌に広告を出稿！",
                                                          "テレビCMをうつ！",
                                                          "監視カメラを購入！",
                                                          "政治献金をする！",
                                                          "データ消去",
                                                          "購入データ消去",
                                                          "1億資本"};
    
    public static readonly string[] SPECIAL_ITEM_DESCRIPTION = { "雑誌広告と監視カメラセット！\n33％割引でお買い得です！",
                                                                 "雑誌広告で知名度アップ！\nジワジワと売上が増える！",
                                                                 "テレビCMで一発逆転！\n短時間だが売上が大幅増！",
                                                                 "監視社会の闇…\n復帰時の損失が大幅に減少！",
                                                                 "大先生に政治献金！\n困った時は公的資金だ！",
                                                                 "資本とアイテムレベルをリセット。",
                                                                 "購入データをリセット。",
                                                                 "特別に1億円プレゼント。" };

    public static readonly string[] SPECIAL_ITEM_VALUE = { "72時間、自動売上5〜15％増加\n＋復帰時の売上損失が50〜0%に減少",
                                                           "72時間、自動売上が5〜15％増加\n※他のアイテムと効果が重複します",
                                                           "24時間、自動売上が50〜100％増加\n※他のアイテムと効果が重複します",
                                                           "72時間、復帰時の売上損失が50〜0%に減少\n※他のアイテムと効果が重複します",
                                                           "破産を一度だけ防いでくれます",
                                                           "デバッグ",
                                                           "デバッグ",
                                                           "デバッグ"};

    /// <summary>
    /// Price text for display only; rows 5 to 7 hold a debug label in place of a price.
    /// </summary>
    public static string[] SPECIAL_ITEM_COST = { "240円", "120円", "480円", "240円", "120円", "デバッグ", "デバッグ", "デバッグ"};

    /// <summary>
    /// Formats the cost with group separators and no decimals, so 1234567.8 gives "1,234,568C消費".
    /// Item 12's text also asks for countries, and its "10" is written out, so it must be kept in
    /// step with NEED_COUNTRY_LEVEL_BUYING_WORLD by hand.
    /// </summary>
    public static string GetItemCostString(int ID, double cost)
    {
        //costは割引の時変わるので関数にする
        if (ID == 12)
        {
            return string.Format("{0:#,0}", cost) + "C＋10カ国";
        }

        return string.Format("{0:#,0}", cost) + "C消費";
    }

    /// <summary>
    /// Items 0 and 12 get fixed text. Other values below 100 keep up to two decimals, so 0.5 gives
    /// "+0.5台/秒" and 2 gives "+2台/秒"; from 100 up they are rounded, so 110000 gives "+110,000台/秒".
    /// </summary>
    public static string GetItemValueString(int ID, double value)
    {
        if (ID == 0)
        {
            return "タップ時の売上台数増加";
        } else if (ID == 12)
        {
            return "世界を支配し新天地へ移動します";
        } else if (value < 100.0)
        {
            return "+" + string.Format("{0:#,0.##}", value) + "台/秒";
        }

        return "+" + string.Format("{0:#,0}", value) + "台/秒";
    }

    /// <summary>
    /// Each NORMAL_ITEM_ table has exactly this many entries, so adding an item means extending all
    /// of them.
    /// </summary>
    public const int NORMAL_ITEM_SUM = 13;

    public static readonly string[] NORMAL_ITEM_NAME = { "ビジネスセミナーに通う",
                                                         "アルバイトを雇う",
                                                         "正社員を雇う",
                                                         "店舗を改装する",
                                                         "新規に出店する",
                                                         "ライバル店を乗っ取る",
                                                         "自転車メーカーを買収",
                                                         "出版社を買収する",
                                                         "テレビ局を買収",
                                                         "自動車メーカーを買収",
                                                         "世界的IT企業を買収",
                                                         "国を乗っ取る",
                                                         "世界を支配する" };

    public static readonly string[] NORMAL_ITEM_UNIT = { "回", "人", "人", "回", "店舗",
                                                         "店舗", "社", "社", "社", "社",
                                                         "社", "カ国", ""};

    public static readonly string[] NORMAL_ITEM_DESCRIPTION = { "怪しいビジネスセミナーへ通う！\nまずは店先に立つ勇気を手に入れろ！",
                                               "バイトがいれば働かなくても大丈夫！\nそんなわけないですよね…",
                                               "正社員がいればお店も安心！\nそう思っていた時期がありました…",
                                               "匠の力で綺麗な店に改装！\n汚くて良いのは老舗の飯屋だけだ。",
                                               "全国にチェーン出店！\n目指せチャリ界のセブン◯レブン！",
                                               "時は来た！\n目の上のたんこぶ！サトウを潰せ！",
                                               "憧れの自社ブランド！\nパチもんが出るくらい有名になれ！",
                                               "週刊少年チャリ創刊！\n「強面サドル」が毎週巻頭カラーだ！",
                                               "ずっと思ってたんだよね…\n8って横にしたらチャリっぽいって…",
                                               "これぞ神の閃き！自動車が無ければ、\nチャリに乗ればいいじゃない！",
                                               "検索結果に「もしかしてチャリ？」\n毎回出すから覚悟しとけよ…",
                                               "資本で国を乗っ取れ！\n国民の義務はただ1つ…チャリに乗れ！",
                                               "圧倒的資本と国力で世界を牛耳れ！\nチャリこそ世界の共通言語！",};

    public static readonly int[] NORMAL_ITEM_MAX_LEVEL = { 200, 200, 150, 120, 100, 80,
                                                           80, 60, 60, 40, 40, 20, 9999999};

    /// <summary>
    /// Items 0 and 12 start at 0, which is why GetItemValueString gives them fixed text in place of
    /// a per-second figure.
    /// </summary>
    public static readonly double[] NORMAL_ITEM_DEFAULT_VALUE = { 0, 0.5, 2, 10, 40, 120,
                                                                 400,6000, 110000, 1000000, 100000000, 1100000000, 0 };

    public static readonly double[] NORMAL_ITEM_DEFAULT_COST = { 18, 130, 800, 5000, 20000, 150000,
                                                                 2000000,15000000, 250000000, 4000000000, 100000000000, 1200000000000, 100000000000000 };

    public const float ITEM_VALUE_RATIO_BY_LV = 0.01f;
    public const int NEED_COUNTRY_LEVEL_BUYING_WORLD = 10;
    public const float ITEM_COST_RATIO_BY_LV = 0.12f;


    /// <summary>
    /// Maps a special item to its row in the special text tables; any value not listed falls back
    /// to row 0, the bundle, without an error.
    /// </summary>
    public static int GetSpecialItemIndexByID(SPECIAL_ITEM_INDEX ID) {
        if (ID == SPECIAL_ITEM_INDEX.OKAIDOKU) { //anytime
            return 0;
        } else if (ID == SPECIAL_ITEM_INDEX.BOOST_400) { //anytime
            return 1;
        } else if (ID == SPECIAL_ITEM_INDEX.BOOST_2000) { //anytime
            return 2;
        } else if (ID == SPECIAL_ITEM_INDEX.CAMERA) { //real only
            return 3;
        } else if (ID == SPECIAL_ITEM_INDEX.KSK) { //anytime
            return 4;
        } else if (ID == SPECIAL_ITEM_INDEX.DEBUG_RESET_CAPITAL) { //debug
            return 5;
        } else if (ID == SPECIAL_ITEM_INDEX.DEBUG_RESET_SPECIAL) {
            return 6;
        } else if (ID == SPECIAL_ITEM_INDEX.DEBUG_ADD_CAPITAL_A_HUNDRED_MILLION) {
            return 7;
        }

        return 0;
    }

    /// <summary>
    /// Maps a special item to an icon number; the three debug entries and any value not listed
    /// share icon 22.
    /// </summary>
    public static int GetSpecialIconIndexByID(SPECIAL_ITEM_INDEX ID) {
        if (ID == SPECIAL_ITEM_INDEX.OKAIDOKU) { //anytime
            return 21;
        } else if (ID == SPECIAL_ITEM_INDEX.BOOST_400) { //anytime
            return 13;
        } else if (ID == SPECIAL_ITEM_INDEX.BOOST_2000) { //anytime
            return 14;
        } else if (ID == SPECIAL_ITEM_INDEX.CAMERA) { //real only
            return 15;
        } else if (ID == SPECIAL_ITEM_INDEX.KSK) { //anytime
            return 16;
        } else if (ID == SPECIAL_ITEM_INDEX.DEBUG_RESET_CAPITAL) { //debug
            return 22;
        } else if (ID == SPECIAL_ITEM_INDEX.DEBUG_RESET_SPECIAL) {
            return 22;
        } else if (ID == SPECIAL_ITEM_INDEX.DEBUG_ADD_CAPITAL_A_HUNDRED_MILLION) {
            return 22;
        }

        return 22;
    }

}
