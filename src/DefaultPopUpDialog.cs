/*
 * A base popup with one message label. Close destroys the dialog, plays the cancel sound and steps
 * the app back one scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefaultPopUpDialog : MonoBehaviour
{

    public Text message;
    // Use this for initialization
    void Start()
    {

    }
    public void SetText(string str)
    {
        message.text = str;
    }

    public virtual void Close()
    {

        Destroy(gameObject);
        SoundManager.SeCancel();
        SingletonMonoBehaviour<AppManager>.Instance.BackScene();
    }

}
