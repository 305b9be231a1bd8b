using UnityEngine;

public class SmokeDeleter : MonoBehaviour {

	float timeElapsed;

	// Use this for initialization
	void Start () {
		timeElapsed = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		timeElapsed = timeElapsed + Time.deltaTime;
		// Removes each smoke puff 3 s after it spawns.
		if (timeElapsed >= 3f) {
			Destroy (this.gameObject);
		}
	}
}
