using UnityEngine;

public class effect_spark : MonoBehaviour
{
    private ParticleSystem particleSys;

    // Use this for initialization
    void Start () {
	    particleSys = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {

	}

    public void play() {
        // Before Start has run the field is null, and the call does nothing.
        if (particleSys)
        {
            particleSys.Play();
        }
    }
}
