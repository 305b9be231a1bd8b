/*
 * A walker whose next y adds Speed times Ratio, so Speed 0.5 and Ratio 2 move it 1 unit per call.
 */
using UnityEngine;

public class CarController : WalkerControler
{
    // Use this for initialization
    void Start()
    {

    }
    protected override float nextPosY(Vector3 pos)
    {
        return pos.y + Speed * Ratio;
    }
}
