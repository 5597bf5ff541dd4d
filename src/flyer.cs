/*
 * Moves a sprite in a straight line from its start to its target position: blockSpawn fills the
 * public fields, Init places it, loads its sprite and sets the speed, and Update advances it each
 * frame, adding _fASpeed to the speed as it goes.
 */
using UnityEngine;

public class flyer : MonoBehaviour
{
    [HideInInspector] public float _posXTarget = 0;
    [HideInInspector] public float _posYTarget = 0;
    [HideInInspector] public float _fInitSpeed = 0;
    [HideInInspector] public float _fASpeed = 0;

    [HideInInspector] public int _index = 1;
    [HideInInspector] public float _posX = -5;
    [HideInInspector] public float _posY = 1;

    [HideInInspector] public string _sPathRes = "Sprite/flyer/monster1";

    private Vector3 _vecTargetPos;
    private float _fv = 0f;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        // Snaps onto the target when this frame's step would reach it, which avoids overshooting
        // and ends movement.
        if (Vector3.Distance(transform.localPosition, _vecTargetPos) < _fv * Time.deltaTime) {
            transform.localPosition = _vecTargetPos;
        }
        else {
            Vector3 nDir = _vecTargetPos - transform.localPosition;
            Vector3 normal_nDir = Vector3.Normalize(nDir);
            transform.localPosition = normal_nDir * _fv * Time.deltaTime + transform.localPosition; 
            _fv = _fv + _fASpeed * Time.deltaTime;
        }
	}

    public void Init()
    {
        transform.localPosition = new Vector3(_posX, _posY, transform.localPosition.z);

        _vecTargetPos = new Vector3(_posXTarget, _posYTarget, transform.localPosition.z);

        gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_sPathRes);

        _fv = _fInitSpeed;
        SpriteRenderer render = gameObject.GetComponent<SpriteRenderer>();
        // A higher _index draws further back: index 1 gives order 9, index 3 gives 7.
        render.sortingOrder = 10 - _index;
    }
}
