/*
 * Destroys its particle object once the particle count falls to _numberOfParticles or below. That
 * field keeps its default of zero in this class, so the object goes when it is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinDeleter : MonoBehaviour {
    int _numberOfParticles;
    ParticleSystem partSystem;
    Text text;
    

	// Use this for initialization
	void Start () 
    {
        partSystem = GetComponent<ParticleSystem>();
	}

    void Update()
    {
       int nextNumber = partSystem.particleCount;
       if (nextNumber <= _numberOfParticles)
       {
           Destroy(gameObject);
       }
       
    }
}
