/*
 * Animates the sky backdrop. If any world has been bought, a planet rotates; if not, the sun
 * pulses once a second. Every so often it also spawns a cloud, taking the Clouds prefabs in turn.
 * SetWorld is public, so it can recheck the world count after Start.
 */
using UnityEngine;

public class SkyController : MonoBehaviour {
	public GameObject Sun;
	public GameObject Planet;

	private bool isNewWorld;

	private bool isSunExpand;
	private float sunTimeElapsed;

	private const float CLOUD_MIN_Y = 240f;
	private const float CLOUD_MAX_Y = 600f;
	private const float CLOUD_START_X = 500f;
	public const float CLOUD_END_X = -500f;
	public const float CLOUD_SPEED = -0.5f;

	public GameObject[] Clouds;
	private float cloudTimeElapsed; // bg clouds display elapsed time

	private int cloudCounter;
	// Use this for initialization
	void Start () {
		isSunExpand = false;
		cloudTimeElapsed = 0f;
		cloudCounter = 0;
		SetWorld ();
	}


	// 世界暦購入回数によって表示
	public void SetWorld () {
		isNewWorld = DataManager.GetBuyWorldCount() > 0 ? true : false;
		if (isNewWorld) {
			Planet.SetActive (true);
			Sun.SetActive (false);
			sunTimeElapsed = 0f;
		} else {
			Planet.SetActive (false);
			Sun.SetActive (true);
			sunTimeElapsed = 0f;
		}
	}

	// Update is called once per frame
	void Update () {
		if (isNewWorld) {
			// planet rotate
			sunTimeElapsed -= 0.02f;
			Planet.transform.rotation = Quaternion.Euler (0f, 0f, sunTimeElapsed);
		} else {
			// sun rotate
			sunTimeElapsed = sunTimeElapsed + Time.deltaTime;
			if (sunTimeElapsed >= 1.0f) {
				sunTimeElapsed = 0f;

				// The first toggle goes from not expanded to scale 1.05 and a tilt of -5. The next
				// goes back to scale 1.0 and +5, and so on, one toggle per second.
				float ratio = isSunExpand ? 1.0f : 1.05f;
				Sun.transform.localScale = new Vector3 (ratio, ratio, 1.0f);
				Sun.transform.rotation = Quaternion.Euler (0f, 0f, isSunExpand ? 5f : -5.0f);

				isSunExpand = (isSunExpand == false);
			}
		}

		// clouds controll
		cloudTimeElapsed = cloudTimeElapsed + Time.deltaTime;
		if (cloudTimeElapsed >= 9.0f) {
			// Once 9 s have passed, each frame has a 30% chance of returning without a reset. The
			// spawn therefore comes a few random frames later, and the sun or planet step for that
			// frame still runs.
			if (Random.value >= 0.7f) {
				return;
			}

			cloudTimeElapsed = 0f;

			// cloudCounter wraps back to 0 after the last prefab, so Clouds must have at least one
			// entry.
			GameObject cloudObject = Instantiate (Clouds [cloudCounter]);
			cloudObject.transform.SetParent (this.gameObject.transform);
			cloudObject.transform.localPosition = new Vector3 (CLOUD_START_X, Random.Range(CLOUD_MIN_Y, CLOUD_MAX_Y), 0f);
			cloudObject.transform.localScale = new Vector3 (1.0f, 1.0f);

			cloudCounter = cloudCounter + 1;
			if (cloudCounter == Clouds.Length) {
				cloudCounter = 0;
			}
		}
	}

}
