/*
 * A slide-out list of app links. Start builds one GameItemBtn per entry. Opening and closing play
 * the tween, toggle the close area, and push the "AppList" scene or step back with BackScene. A
 * half-second lock blocks new toggles while the tween runs, and the tab button and header swap
 * sibling order.
 */
using UnityEngine;

public class GameListView : MonoBehaviour {
    bool isOpen;
    public EasyTween Tween;
    bool isAnimating;//アニメーション中かどうか
    public GameObject Btn;
    public GameObject NoteTop;
    public GameObject CloseScrollViewArea;
    public GameObject GameBtnPrefab;
    public GameObject Content;
    // Use this for initialization
    void Start()
    {
        isOpen = false;
        CloseScrollViewArea.SetActive(false);
        
        for (int i = 0; i < CharisoLinkManager.ANDROID_ITEM_SUM; i++)
        {
            var obj = Instantiate(GameBtnPrefab);
            //表示させる
            obj.GetComponent<GameItemBtn>().SetUp(i);
            obj.transform.SetParent(Content.transform);
            // SetParent keeps the world scale by default, so the local scale is set back to 1
            // after parenting.
            obj.transform.localScale = new Vector3(1,1,1);
        }
    }
    private void CreateList()
    {
    }
    public void OpenScrollView()
    {
        // Both guards make repeat calls harmless: a second open while already open or mid-tween
        // does nothing, so each open pushes exactly one scene.
        if (!isOpen && !isAnimating)
        {
            Tween.OpenCloseObjectAnimation();
            StartAnimation();
            isOpen = true;
            CloseScrollViewArea.SetActive(true);
            SingletonMonoBehaviour<AppManager>.Instance.PopScene("AppList");
        }
    }
    public void CloseScrollView()
    {
        if (isOpen && !isAnimating)
        {
            Tween.OpenCloseObjectAnimation();
            StartAnimation();
            isOpen = false;
            CloseScrollViewArea.SetActive(false);
            SingletonMonoBehaviour<AppManager>.Instance.BackScene();
        }
        SetTabIndex();
    }

    public void ClickChariBtn()
    {
        if (isAnimating)
            return;
        if (!isOpen)
        {
            CreateList();
            OpenScrollView();
        }
        else
        {
            CloseScrollView();
        }
        SetTabIndex();
    }

    private void SetTabIndex()
    {
        if (!isOpen)
        {
            Btn.transform.SetSiblingIndex(0);
            NoteTop.transform.SetSiblingIndex(1);
        }
        else
        {
            Btn.transform.SetSiblingIndex(1);
            NoteTop.transform.SetSiblingIndex(0);
        }
    }

    public void ClickCloseBtn()
    {
        CloseScrollView();
    }

    public void StartAnimation()
    {
        isAnimating = true;
        // EndAnimation is invoked by its name as a string, so renaming that method breaks the
        // unlock.
        Invoke("EndAnimation", 0.5f);
        SoundManager.SeSlide();
    }

    public void EndAnimation()
    {
        isAnimating = false;
    }

}
