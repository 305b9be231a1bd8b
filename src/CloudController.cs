/*
 * Shifts a cloud by the sky's cloud speed every frame, and destroys it once its x passes below the
 * end position.
 */
using UnityEngine;

public class CloudController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void Update()
    {
        var position = transform.localPosition;
        float nextX = position.x + SkyController.CLOUD_SPEED;
        transform.localPosition = new Vector3(nextX, position.y, position.z);
        if (nextX < SkyController.CLOUD_END_X)
        {
            Destroy(gameObject);
        }
    }
}
