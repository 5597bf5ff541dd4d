/*
 * Plays a one-shot ring effect: play activates the object, resets it to 0.1 scale and full
 * opacity, then starts two parallel 0.5 s iTween animations, scaling to 2 and fading alpha to 0.
 */
using UnityEngine;
using System.Collections;

public class effect_aureole : MonoBehaviour {

    // Use this for initialization
    void Start () {
	   
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void play()
    {
        gameObject.SetActive(true);
        gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);

        Hashtable ht = new Hashtable();
        ht.Add("scale", new Vector3(2, 2, 2));
        ht.Add("time", 0.5f);
        // On completion iTween calls AnimationEnd on this object with "end".
        ht.Add("oncomplete", "AnimationEnd");
        ht.Add("oncompleteparams", "end");
        ht.Add("oncompletetarget", gameObject);
        iTween.ScaleTo(gameObject, ht);

        Hashtable ht2 = new Hashtable();
        ht2.Add("alpha", 0);
        ht2.Add("time", 0.5f);
        iTween.FadeTo(gameObject, ht2);
    }

    private void AnimationEnd(string sValue)
    {
    }
}
