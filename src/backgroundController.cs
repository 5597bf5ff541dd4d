/*
 * Creates one background sprite per scene and eases its vertical position toward a target each
 * frame. createSceneByID replaces all children with a new sprite from the scene's resource path.
 * ToMoveY chooses the target: 0 normally, or camera Y minus 25 once that is above 0, which also
 * turns on camera following. Update moves the sprite there with SmoothDamp and, while following,
 * overrides the result by pinning it to the camera offset.
 */
using UnityEngine;

// 背景贴图控制
public class backgroundController : MonoBehaviour
{
	private GameObject _bg;

	private GameObject _bgSky;

	private float _targetBgPosY;
	private float velocity;

	private bool _bFollowCamera;

	// Use this for initialization
	void Start()
	{
		_bFollowCamera = false;
	}

	// Update is called once per frame
	void Update()
	{
		// Nothing moves until createSceneByID has built the sprite.
		if (_bg == null)
			return;

		if (Mathf.Abs(_bg.transform.localPosition.y - _targetBgPosY) > 0.001f)
		{
			// Smooth time scales with frame time: at 60 frames per second it is about 0.17
			// seconds.
			float smoothY = Mathf.SmoothDamp(_bg.transform.localPosition.y, _targetBgPosY, ref velocity, 10.3f * Time.deltaTime);

			_bg.transform.localPosition = new Vector3(_bg.transform.localPosition.x, smoothY, _bg.transform.localPosition.z);
		}
		else
		{
			_bg.transform.localPosition = new Vector3(_bg.transform.localPosition.x, _targetBgPosY, _bg.transform.localPosition.z);
		}

		if (_bFollowCamera == true)
		{	// 背景从根跟随
			// Applied after smoothing, so while following, the sprite sits exactly 25 units below
			// the camera every frame.
			_bg.transform.localPosition = new Vector3(_bg.transform.localPosition.x, gameManager._scriptCamera.transform.position.y - 25.0f, _bg.transform.localPosition.z);
		}
	}

	public void createSceneByID(int nSceneID)
	{
		INFO_SCENE infoScene = gameManager._infoSceneLst.getInfoSceneByID(nSceneID);

		string sPath = infoScene._sPathRes;

		// Destroy takes effect only at the end of the frame, so DetachChildren removes the old
		// sprites from the hierarchy at once.
		for (int n = 0; n < transform.childCount; n++)
		{
			Transform temp = transform.GetChild(n);
			Destroy(temp.gameObject);
		}
		transform.DetachChildren();

		_bg = new GameObject();
		SpriteRenderer srG = _bg.AddComponent<SpriteRenderer>();
		srG.sprite = (Resources.Load<Sprite>(sPath + "background"));
		_bg.transform.SetParent(gameObject.transform);
		_bg.transform.localPosition = Vector3.zero;
		srG.transform.localPosition = Vector3.zero;
		srG.sortingOrder = 1;
	}

	public void ToMoveY(float distance)
	{
		_targetBgPosY = 0;
		_bFollowCamera = false;
		// Camera at y 40 gives a target of 15 and turns on following; at y 10, -15 is below 0, so
		// the target stays 0.
		if (_targetBgPosY < gameManager._scriptCamera.transform.position.y - 25)
		{
			_targetBgPosY = gameManager._scriptCamera.transform.position.y - 25;
			_bFollowCamera = true;
		}
	}

	public void reset()
	{
		_targetBgPosY = 0;
		_bFollowCamera = false;
		// Needs createSceneByID to have run first, since _bg is created there.
		_bg.transform.localPosition = new Vector3(0, 0, 0);
	}

	public void setScene(int nIDScene)
	{
		createSceneByID(nIDScene);
	}
}
