using UnityEngine;

public class CloudController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void Update()
    {
        var position = transform.localPosition;
        // Drifts left half a unit per frame, so it depends on frame rate.
        float nextX = position.x + -0.5f;
        transform.localPosition = new Vector3(nextX, position.y, position.z);
        // Destroyed once past -500 local x so spent clouds don't pile up.
        if (nextX < -500)
        {
            Destroy(gameObject);
        }
    }
}
