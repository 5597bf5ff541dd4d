/*
 * Rating prompt. Both choices hide it and call winGame. onRate first opens the Android market page
 * built from the app's Application.identifier. enter pops the background in with an elastic scale
 * after 0.2 s.
 */
using UnityEngine;

/// <summary>
/// 评价界面
/// </summary>
public class dlgRate : MonoBehaviour
{
    public GameObject _objBg;

    void Start()
    {

    }

    void Update()
    {

    }

    public void onRate()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);


        gameObject.SetActive(false);
        gameManager._scriptGameController.winGame();
    }

    public void onClose()
    {
        gameObject.SetActive(false);
        gameManager._scriptGameController.winGame();
    }

    #region Anim

    public void enter()
    {
        _objBg.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);

        iTween.ScaleTo(_objBg, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", 1.0f, "easeType", "easeOutElastic", "delay", 0.2f));
    }

    public void leave()
    {
    }

    #endregion




}
