/*
 * Plays its EasyTween on start; SetText replaces the attached Text's content.
 */
using UnityEngine;

public class TapTextDeleter : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}

	public void SetText(string message){
		this.GetComponent<UnityEngine.UI.Text> ().text = message;
	}
}
