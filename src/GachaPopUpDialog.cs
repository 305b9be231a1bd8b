/*
 * Reveals a boost roll. For 2.5 seconds the message shows random percentages, and the bike tween
 * starts at 2 seconds. After that the real percent and the result line appear with applause. SetUp
 * must run first to pick the title, icon and texts for the boost kind.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaPopUpDialog : DefaultPopUpDialog {

    float timeElapsed;
    bool isStartAnimation;
    bool isEndAnimation;
    int per;
    string valueString;
    public Text Title;
    public Image Icon;
    public Text Decription;
    public Text Value;
    public EasyTween BikeTween;
	// Use this for initialization
	void Start () {
        timeElapsed = 0;
        isStartAnimation = false;
        isEndAnimation = false;
        SingletonMonoBehaviour<NormalItemView>.Instance.CloseScrollView();
	}
	
	// Update is called once per frame
	void Update () {
        // The result branch is tested first. If ClickOK pushes the clock to 3 before 2 seconds,
        // the result shows on the next frame and the tween starts one frame later through the else
        // branch. The flicker uses the int Random.Range, whose upper bound is excluded, so it runs
        // from 100% to 998%.
        timeElapsed += Time.deltaTime;
        //抽選式の表示が終わったら結果を表示
        if (timeElapsed >= 2.5 && !isEndAnimation)
        {
            isEndAnimation = true;
            Value.text = valueString;
            SetText(per.ToString() + "%");
            SoundManager.SeApplause();
        }
        //抽選式の表示が始まったら
        else if( timeElapsed >= 2f && !isStartAnimation)
        {
            isStartAnimation = true;
            BikeTween.OpenCloseObjectAnimation();
        }
        //抽選式の表示をしたり
        if( timeElapsed < 2.5 && !isEndAnimation)
            SetText(Random.Range(100,999).ToString() + "%");
	
	}
    public void SetUp(SPECIAL_ITEM_INDEX ID, float ratio)
    {
        // Rounded to the nearest whole percent, so a ratio of 0.15 shows 15%.
        per = Mathf.RoundToInt(ratio * 100);
        //2000円なら
        if(ID == SPECIAL_ITEM_INDEX.BOOST_2000)
        {
            Title.text = ItemManager.SPECIAL_ITEM_NAME[(int)SPECIAL_ITEM_INDEX.BOOST_2000];
            Icon.sprite = SingletonMonoBehaviour<AchieveManager>.Instance.LongIcon[ItemManager.GetSpecialIconIndexByID(ID)];
            Decription.text = "自動売上が増加"; valueString = "24時間、自動売上が" + per.ToString() + "%増加";
        }
        //400円なら
        else if (ID ==SPECIAL_ITEM_INDEX.BOOST_400  )
        {
           Title.text = ItemManager.SPECIAL_ITEM_NAME[(int)SPECIAL_ITEM_INDEX.BOOST_400 ];
           Icon.sprite = SingletonMonoBehaviour<AchieveManager>.Instance.LongIcon[ItemManager.GetSpecialIconIndexByID(ID)];
            Decription.text = "自動売上が増加"; valueString = "72時間、自動売上が" + per.ToString() + "%増加";
        }
        //それ以外なら
        else
        {
            // Any id other than the two boosts is shown as the camera item.
            Title.text = ItemManager.SPECIAL_ITEM_NAME[(int)SPECIAL_ITEM_INDEX.CAMERA ];
            Icon.sprite = SingletonMonoBehaviour<AchieveManager>.Instance.LongIcon[ItemManager.GetSpecialIconIndexByID(ID)];
            Decription.text = "スリープ時の売上が増加"; valueString = "72時間、スリープ時の自動売上" + per.ToString() + "%を取得";
        }
        // This is left empty here and filled with valueString only when the reveal ends.
        Value.text = string.Empty;
    }

    public void ClickOK()
    {
        if( timeElapsed > 3)
        {
            Close();
        }
        else
        {
            Invoke("DelayClose", 1);
            // Setting the clock to 3 forces the result on the next frame. Any click after that
            // frame sees more than 3 and closes at once.
            timeElapsed = 3f;
        }
    }

    void DelayClose()
    {
        Close();
        SoundManager.SeDecide();
    }
}
