/*
 * A car walker that first drops straight down by Speed per frame, until less than 1 unit of its
 * descent is left, and then moves as usual. For example, a distance of 3 at Speed 1 drops for
 * three frames.
 */
using UnityEngine;

public class NewBikerController : CarController {
    float downDistance;

	// Use this for initialization
	void Start () {
	
	}

    public void SetUpNewBiker(bool _isGoRight,float _speed,float _ratio, float _downDistance)
    {
        SetUpWalker(_isGoRight, _speed, _ratio);
        downDistance = _downDistance;
    }
	// Update is called once per frame
	void Update () {
        if (downDistance < 1f)
        {
            Move();
        }
        else
        {
            Vector3 pos = transform.localPosition;
            transform.localPosition = new Vector3(pos.x, pos.y - Speed, pos.z);
            downDistance -= Speed;
        }
	
	}
}
