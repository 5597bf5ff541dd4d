/*
 * Keeps one instance of each effect prefab, created in Start, and replays it at a given position
 * on each call, so a new call moves and restarts the same object rather than spawning another. The
 * aureole and jump-down instances start inactive and their own play methods activate them.
 */
using UnityEngine;

public class effectManager : MonoBehaviour
{
    public GameObject _aureole, _spark, _jumpdown, _win;
    private GameObject _objAure = null;
    private GameObject _objSpark = null;
    private GameObject _objJumpDown = null;
    private GameObject _objWin = null;

    // Use this for initialization
    void Start () {
        _objAure = (GameObject)Instantiate(_aureole);
        _objAure.SetActive(false);

        _objSpark = (GameObject)Instantiate(_spark);

        _objJumpDown = (GameObject)Instantiate(_jumpdown);
        _objJumpDown.SetActive(false);

        _objWin = (GameObject)Instantiate(_win);
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void playEffectAureole(Vector3 pos)
    {
        _objAure.transform.position = pos;
        effect_aureole scriptAure = _objAure.GetComponent<effect_aureole>();
        scriptAure.play();
    }

    public void playEffectSpark(Vector3 pos)
    {
        _objSpark.transform.position = pos;
        effect_spark scriptSpark = _objSpark.GetComponent<effect_spark>();
        scriptSpark.play();
    }

    public void playEffectJumpDown(Vector3 pos)
    {
        _objJumpDown.transform.position = pos;
        effect_jumpdown scriptJumpDown = _objJumpDown.GetComponent<effect_jumpdown>();
        scriptJumpDown.play();
    }

    public void playEffectWin(Vector3 pos)
    {
        _objWin.transform.position = pos;
        // The win effect is driven through the effect_spark component, so its prefab must carry
        // one.
        effect_spark scriptSpark = _objWin.GetComponent<effect_spark>();
        scriptSpark.play();
    }
}
