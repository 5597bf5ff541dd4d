using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 示界面
/// </summary>
public class dlgGame : MonoBehaviour
{
    public Text _textScore;

    int _nScoreAdd;

    #region Function

    public void init()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void updateScore(int score)
    {
        _nScoreAdd = score;
        // The text updates 1.5 s later; several calls in that window all show the latest score.
        Invoke("updateScoreEx", 1.5f);
    }

    public void updateScoreEx()
    {
        _textScore.text = "" + _nScoreAdd;
    }

    #endregion
}
