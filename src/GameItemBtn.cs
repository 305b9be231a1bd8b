/*
 * One row in the app list. SetUp fills the icon, name and description from the link tables by
 * index, and Click opens that link and logs it as a screen view.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameItemBtn : MonoBehaviour {
    int Id;
    public Text Title;
    public Text Description;
    public Image Icon;
    public Image PriceIcon;
    public Sprite FeeGame;
	// Use this for initialization
	void Start () {
	
	}
    public void SetUp(int Index)
    {
        Id = Index;
        Icon.sprite = SingletonMonoBehaviour<CharisoLinkManager>.Instance.Icons[Id];
        Title.text = CharisoLinkManager.NAME[Id];
        Description.text = CharisoLinkManager.DESCRIPTION[Id];
        // Only paid entries swap in the FeeGame sprite; free ones keep the prefab's own price
        // icon.
        if (!CharisoLinkManager.IS_FREE[Id])
        {
            PriceIcon.sprite = FeeGame;
        }
    }
    public void Click()
    {
        SoundManager.SeDecide();
        string url = CharisoLinkManager.GetLink(Id);
        Application.OpenURL(url);
        SingletonMonoBehaviour<AppManager>.Instance.Google.LogScreen(url);
    }
}
