using UnityEngine;

using UnityEngine.SceneManagement;

/// <summary>
/// 任务界面
/// </summary>
public class dlgMission : MonoBehaviour
{
    public GameObject _btnBack;

    #region Function

    public void init()
    {

    }

    // Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void onBtnBack()
    {
        // Back leads to changeToChooseMission, not to the login screen.
        gameManager.changeToChooseMission();
    }

    #endregion
}
