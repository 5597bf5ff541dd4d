/*
 * Eases the main camera's orthographic size and Y toward targets: ToLogin, ToGame and ToMoveY each
 * set both targets and raise _bChange, and Update SmoothDamps both every frame until each is
 * within 0.001, then snaps them and clears the flag.
 */
using UnityEngine;

public class cameraController : MonoBehaviour {

    private bool _bChange;
    private float _targetSize;
    private float _targetPosY;
    private float velocity;
    private float velocityPosY;

    // Use this for initialization
    void Start () {
        _bChange = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (_bChange)
        {
            bool bSizeFinish = false;
            // The smoothing time is 30 × deltaTime, so it follows frame rate: about 0.5 s at 60
            // fps.
            if (Mathf.Abs(Camera.main.orthographicSize - _targetSize) > 0.001f)
            {
                // Size and Y each keep their own SmoothDamp velocity.
                Camera.main.orthographicSize = Mathf.SmoothDamp(Camera.main.orthographicSize, _targetSize, ref velocity, 30 * Time.deltaTime);
            }
            else {
                Camera.main.orthographicSize = _targetSize;
                bSizeFinish = true;
            }

            bool bPosFinish = false;
            if (Mathf.Abs(Camera.main.transform.position.y - _targetPosY) > 0.001f)
            {
                float posY = Mathf.SmoothDamp(Camera.main.transform.position.y, _targetPosY, ref velocityPosY, 30 * Time.deltaTime);
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, posY, Camera.main.transform.position.z);
            }
            else {
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, _targetPosY, Camera.main.transform.position.z);
                bPosFinish = true;
            }

            // The flag stays set until both size and Y have arrived, so one finishing early keeps
            // Update running.
            if (bSizeFinish && bPosFinish) {
                _bChange = false;
                changeFinish();
            }
        }
	}

    public void ToLogin() {
        _bChange = true;
        _targetSize = 3.565213f;
        _targetPosY = -2.75f;
    }
    public void ToGame() {
        _bChange = true;
        _targetSize = 6.362403f;
        _targetPosY = 0.0f;
    }

    public void ToMoveY(float distance) {
        _bChange = true;
        _targetSize = 6.362403f;
        _targetPosY = distance;
        // The background gets the same Y target.
        gameManager._scriptBackground.ToMoveY(distance);
    }

    private void changeFinish() {
    }
}
