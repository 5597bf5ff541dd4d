/*
 * Shows an animation and hides it after the length of the animator's current state; CancelInvoke
 * lets a repeat call restart that timer.
 */
using UnityEngine;

public class effect_jumpdown : MonoBehaviour {

    void Start () {
	
	}
	
	void Update () {
	
	}

    public void play()
    {
        CancelInvoke();
        gameObject.SetActive(true);
        Animator animator = gameObject.GetComponent<Animator>();
        AnimatorStateInfo animationState = animator.GetCurrentAnimatorStateInfo(0);
        animator.Play("");
        Invoke("killSelf", animationState.length);
    }

    public void killSelf()
    {
        gameObject.SetActive(false);
    }
}
