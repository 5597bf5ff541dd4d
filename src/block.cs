/*
 * Moves a stone block sideways from its spawn side to x = 0 and stops it there. Awake looks up the
 * renderers and Rigidbody2D. Init then clamps the grid position, sets sorting orders from the row,
 * places the block, and enters the move state, which starts its velocity toward the center. Update
 * adds _fASpeed each frame until the next step would reach or pass zero, then snaps to
 * _vecTargetPos. Stopping destroys the Rigidbody2D, and any collision also stops the block.
 */
using UnityEngine;
using System.Collections;

// 移动的石头控制
public class block : MonoBehaviour
{
	[HideInInspector]
	public DIR _dir;

	[HideInInspector]
	public float _fInitSpeed;
	[HideInInspector]
	public float _fASpeed;

	[HideInInspector]
	public float _delay;

	[HideInInspector]
	public GameObject _lastBlock;		// 前渲染层block

	[HideInInspector]
	public GameObject _nextBlock;		// 后渲染层block

	[HideInInspector]
	public Rigidbody2D _rb;				// 用于移动

	[HideInInspector]
	public E_BLOCK_STATUS _state;

	[HideInInspector]
	public bool _bFinal;

	[HideInInspector]
	public Vector3 _vecTargetPos;		// 改变速度后的  x和y保持跟原位置一致

	[HideInInspector]
	public int _posX = -5;
	[HideInInspector]
	public int _posY = 1;

	private Transform _lightTransform;
	private SpriteRenderer _sr;
	private SpriteRenderer _srLight;

	public void Init()
	{
		// Rows start at 1, and x is clamped to within GLOBAL.GROUND_EDGE of the center.
		if (_posY < 1)
			_posY = 1;

		// 模型不能超出限定范围
		if (_posX < -GLOBAL.GROUND_EDGE)
		{
			_posX = -GLOBAL.GROUND_EDGE;
		}
		else if (_posX > GLOBAL.GROUND_EDGE)
		{
			_posX = GLOBAL.GROUND_EDGE;
		}

		// Row 3 gets order 6 and its light 7, so higher rows draw over lower ones and each light
		// draws over its own block.
		_sr.sortingOrder = _posY * 2;
		_srLight.sortingOrder = _posY * 2 + 1;
		// The light starts fully transparent; playLight fades it in.
		_srLight.material.color = new Color(0.8f, 0.8f, 0.8f, (0 / 255f));

		// Row 1 sits at y 0, and each higher row is one GLOBAL.BLOCK_HEIGHT above the one below.
		float fSpawnY = (_posY - 1) * GLOBAL.BLOCK_HEIGHT;
		transform.localPosition = new Vector3((float)_posX, fSpawnY, transform.position.z);
		// The target keeps the spawn height but sets x to 0.
		_vecTargetPos = new Vector3(0.0f, fSpawnY, transform.position.z);
		enterState(E_BLOCK_STATUS.EBS_MOVE);
	}
	
	// Use this for initialization
	void Awake()
	{
		_sr = gameObject.GetComponent<SpriteRenderer>();
		_lightTransform = transform.Find("block_light");
		_srLight = _lightTransform.gameObject.GetComponent<SpriteRenderer>();
		_srLight.sprite = _srLight.sprite;

		_rb = gameObject.GetComponent<Rigidbody2D>();
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if (_state == E_BLOCK_STATUS.EBS_MOVE)
		{
			if (_posX < 0)
			{
				if (transform.position.x < 0)
				{
					// Checks the position one frame ahead so the block stops at the center and
					// does not overshoot it.
					if (transform.position.x + _rb.velocity.x * Time.deltaTime >= 0)
					{
						enterState(E_BLOCK_STATUS.EBS_STOP);
						transform.localPosition = _vecTargetPos;
					}
					else
					{
						_rb.velocity += new Vector2(_fASpeed * Time.deltaTime, 0.0f);
					}
				}
				else
				{
					// If the block is already at or past the center, it stops at once.
					enterState(E_BLOCK_STATUS.EBS_STOP);
					transform.localPosition = _vecTargetPos;
				}
			}
			else if (_posX > 0)
			{
				if (transform.position.x > 0)
				{
					if (transform.position.x + _rb.velocity.x * Time.deltaTime <= 0)
					{
						enterState(E_BLOCK_STATUS.EBS_STOP);
						transform.localPosition = _vecTargetPos;
					}
					else
					{
						_rb.velocity += new Vector2(-_fASpeed * Time.deltaTime, 0.0f);
					}
				}
				else
				{
					enterState(E_BLOCK_STATUS.EBS_STOP);
					transform.localPosition = _vecTargetPos;
				}
			}
		}
		else
		{
			// The Rigidbody2D is destroyed on stop, so this check skips the write after that
			// point.
			if (_rb)
				_rb.velocity = Vector2.zero;
		}
	}

	public void enterState(E_BLOCK_STATUS state)
	{
		outState(_state);
		_state = state;

		switch (state)
		{
			case E_BLOCK_STATUS.EBS_STOP:
				if (_rb)
				{
					_rb.velocity = new Vector2(0.0f, 0.0f);
					// Removing the body fixes the block in place; later moves need a new
					// Rigidbody2D.
					GameObject.Destroy(_rb);
					_rb = null;
				}
				break;
			case E_BLOCK_STATUS.EBS_MOVE:
				if (_rb)
				{
					if (_posX < 0)
					{
						_rb.velocity = new Vector2(_fInitSpeed, 0.0f);
					}
					else
					{
						_rb.velocity = new Vector2(-_fInitSpeed, 0.0f);
					}
				}
				break;
			default:
				break;
		}
	}

	void outState(E_BLOCK_STATUS state)
	{

	}

	/// <summary>
	/// Any contact stops the block where it is, without snapping to the target.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll)
	{
		enterState(E_BLOCK_STATUS.EBS_STOP);
	}

	public void playLight()
	{
		if (_lightTransform)
		{
			Hashtable ht = new Hashtable();
			ht.Add("alpha", 1);
			ht.Add("time", 0.3f);
			iTween.FadeTo(_lightTransform.gameObject, ht);

			// The delay equals the first fade's time, so the light fades in over 0.3 s and then
			// out over 0.3 s.
			Hashtable ht2 = new Hashtable();
			ht2.Add("delay", 0.3f);
			ht2.Add("alpha", 0);
			ht2.Add("time", 0.3f);
			iTween.FadeTo(_lightTransform.gameObject, ht2);
		}
	}

	/// <summary>
	/// A null sprite is ignored; otherwise the light copies the block sprite so its glow matches
	/// the block's shape.
	/// </summary>
	public void setSprite(Sprite spr)
	{
		if (spr == null)
			return;

		_sr.sprite = spr;
		_srLight.sprite = _sr.sprite;
	}
}
