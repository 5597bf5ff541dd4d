/*
 * Main screen. enter scales its parts in with staggered elastic tweens: logo at 0 s, score at 0.2
 * s, character at 0.4 s, sound at 0.6 s, start at 0.8 s and mission at 1.0 s. The start and
 * mission buttons stay unclickable until enableBtn runs at 1 s. Update fades the shadow in, the
 * sound button toggles audio and saves, and OnEnable refreshes the best score.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 登录界面（主页面）
/// </summary>
public class dlgLogin : MonoBehaviour
{
    public Image    _imgShadow;
    public Image    _imgLogo;
    public Image    _imgDot;

    public Button   _btnCharacter;
    public Button   _btnSound;
    public Button   _btnStartGame;
    public Button   _btnMission;


    public Text     _textBestScore;


    #region Function

    public void init()
    {
    }

	// Use this for initialization
	void Start ()
    {
        updateSound();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Alpha rises by 0.8 per second, so a full fade from 0 takes 1.25 s. E.g. 0.9 with a 0.2 s
        // frame becomes 1.06, which is clamped to 1. After that, the fade stops doing work.
        float fAlpha = _imgShadow.gameObject.GetComponent<Image>().color.a;
        if (fAlpha < 1.0f)
        {
            fAlpha += Time.deltaTime * 0.8f;
            if (fAlpha > 1.0f)
            {
                fAlpha = 1.0f;
            }

            // Writing a new colour also forces the tint to white, whatever colour the image had.
            _imgShadow.gameObject.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, fAlpha);
        }
    }

    void OnEnable()
    {
        updateScore();
    }

    void OnDisable()
    {
    }

    #region button

    public void onBtnStart()
    {
        gameManager.changeToGame();
    }

    public void onBtnCharacter()
    {
        // open
        gameManager.openDlgChooseRole();
    }

    public void onBtnChooseMission()
    {
        gameManager.changeToChooseMission();
    }

    /// <summary>
    /// The toggle must come before updateSound, which reads the new state to pick the icon.
    /// writeSave then persists the choice.
    /// </summary>
    public void onBtnSound()
    {
        if (gameManager._scriptAudioManager.isPlay())
        {
            gameManager._scriptAudioManager.soundOff();
        }
        else
        {
            gameManager._scriptAudioManager.soundOn();
        }

        updateSound();

        gameData.writeSave();
    }

    #endregion

    public void updateSound()
    {
        if (gameManager._scriptAudioManager.isPlay())
        {
            // The icon sprite is loaded from Resources by path, chosen by whether audio is
            // playing.
            _btnSound.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Common/yinxiao-kai");
        }
        else
        {
            _btnSound.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Common/yinxiao-guan");
        }
    }

    #endregion

    #region Animation

    public void enter()
    {
        // button start
        _btnStartGame.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);

        Hashtable ht = new Hashtable();
        ht.Add("delay", 0.8f);
        ht.Add("scale", new Vector3(1.0f, 1.0f, 1.0f));
        ht.Add("time", 1.0f);
        ht.Add("easeType", iTween.EaseType.easeOutElastic);
        // A Hashtable built by hand, which is equivalent to the iTween.Hash calls used for the
        // other parts.
        iTween.ScaleTo(_btnStartGame.gameObject, ht);
        


        // button mission
        _btnMission.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);

        iTween.ScaleTo(_btnMission.gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", 1.0f, "easeType", "easeOutElastic", "delay", 1.0f));


        // shadow
        _imgShadow.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);


        // logo
        _imgLogo.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);

        iTween.ScaleTo(_imgLogo.gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", 1.0f, "easeType", "easeOutElastic"));


        // score
        _textBestScore.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);

        iTween.ScaleTo(_textBestScore.gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", 1.0f, "easeType", "easeOutElastic", "delay", 0.2f));


        // button choose
        _btnCharacter.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);

        iTween.ScaleTo(_btnCharacter.gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", 1.0f, "easeType", "easeOutElastic", "delay", 0.4f));


        // button music
        _btnSound.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);

        iTween.ScaleTo(_btnSound.gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", 1.0f, "easeType", "easeOutElastic", "delay", 0.6f));



        // Disabling the Button component blocks clicks but keeps it visible. The mission button's
        // tween also starts at 1 s, so both buttons become clickable while it is still growing.
        _btnMission.enabled = false;
        _btnStartGame.enabled = false;
        Invoke("enableBtn", 1.0f);
    }


    void enableBtn()
    {
        _btnMission.enabled = true;
        _btnStartGame.enabled = true;
    }
    public void leave()
    {

    }
    #endregion

    /// <summary>
    /// Reads gameManager._bestScore each time, so it shows the value current when the panel is
    /// enabled.
    /// </summary>
    public void updateScore()
    {
        _textBestScore.text = "Best: " + gameManager._bestScore;
    }
}
