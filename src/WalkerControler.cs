/*
 * Moves an object every frame by Speed. Going right, it rises through nextPosY; going left, it
 * falls by Speed × Ratio. It is destroyed past ±460 in x, or when going right below BASE_Y_DEAD.
 * Until SetUpWalker runs, Speed stays 0.
 */
using UnityEngine;

public class WalkerControler : MonoBehaviour {
	protected bool	isGotoRight;
	protected float		Speed;
	protected float		Ratio;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		Move ();
	}

	protected void Move() {
		Vector3 pos = this.gameObject.transform.localPosition;
		if (isGotoRight) {
			float nextY = nextPosY (pos);
			this.gameObject.transform.localPosition = new Vector3 (pos.x + Speed, nextY, pos.z);

			// Destroy OutSide
			if (this.gameObject.transform.localPosition.x > 460f || this.gameObject.transform.localPosition.y < GameManager.BASE_Y_DEAD) {
				Destroy (this.gameObject);
			} 
		} else {
			this.gameObject.transform.localPosition = new Vector3 (pos.x - Speed, pos.y - (Speed * Ratio), pos.z);

			// Destroy OutSide
			if (this.gameObject.transform.localPosition.x < -460f) {
				Destroy (this.gameObject);
			} 
		}
	}

	public void SetUpWalker(bool _isGoRight, float _speed, float _ratio) {
		isGotoRight = _isGoRight;
		Speed	    = _speed;
		Ratio 		= _ratio;
	}

	protected virtual float nextPosY ( Vector3 pos ) {
		// For example, Speed 2 and Ratio 0.5 rise 1 per frame at x ≤ 0 and 1.7 per frame at x > 0.
		return pos.x > 0f ? pos.y + Speed * Ratio * 1.7f: pos.y + Speed * Ratio;
	}
}
