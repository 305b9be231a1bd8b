/*
 * Shows one achievement in a popup: SetUp fills the inherited message, the title and a long icon,
 * all looked up from the achievement id, and closing comes from the base dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;


public class AchievePopUpDialog : DefaultPopUpDialog
{

    public Text Title;
    public Image icon;
    // Use this for initialization
    void Start()
    {

    }
    public void SetUp(int id)
    {
        SetText(AchieveManager.AcieveMessage[id]);
        Title.text = AchieveManager.AcieveTitle[id];
        icon.sprite = SingletonMonoBehaviour<AchieveManager>.Instance.LongIcon[AchieveManager.GetIconIndexByAchievementIndex(id)];
    }
}
