/*
 * Draws one achievement medal. Unlocked medals get their square icon and an optional ribbon.
 * Locked medals stay blank and cannot be clicked. Clicking an unlocked medal opens that
 * achievement's popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementMedal : MonoBehaviour
{
    int ID;
    string Key;
    public Image Icon;
    public GameObject Ribon;
    public Text RibonTx;
    // Use this for initialization
    void Start()
    {

    }

    public void SetId(int _ID, string _key)
    {

        ID = _ID;
        Key = _key;
        if (DataManager.GetIsAcievementLocal(Key))
        {
            Icon.sprite = SingletonMonoBehaviour<AchieveManager>.Instance.SquareIcon[AchieveManager.GetIconIndexByAchievementIndex(ID)];
            string ribon = AchieveManager.GetRibonMessageByAchievementIndex(ID);
            // An empty ribbon message hides the ribbon instead of showing a blank label.
            if (ribon != string.Empty)
            {
                RibonTx.text = ribon;
            }
            else
            {
                Ribon.SetActive(false);
            }

        }
        else
        {
            // Disabling the Button keeps Click from firing, so a locked achievement never opens a
            // popup.
            Ribon.SetActive(false);
            GetComponent<Button>().enabled = false;
        }
    }

    public void Click()
    {

        Debug.Log(ID + "/" + Key);
        SingletonMonoBehaviour<PopUpManager>.Instance.PopAchievePopUp(ID);
        SoundManager.SeDecide();
    }
}
