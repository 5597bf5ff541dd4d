/*
 * Plays the game's sound effects through five AudioSources on this object: Start takes one that is
 * already attached, adds four more, and loads every clip from Resources under the sound folder.
 * Each play method returns early while _bPlay is false; soundOn and soundOff switch it. Sources
 * are shared within groups, so a new sound cuts off the previous one on the same source: the first
 * source plays click, game start, combo, landing and hit sounds, the second fireworks and slide,
 * the fourth win and mission pass. Play calls need Start to have run, because sources and clips
 * are null until then.
 */
using UnityEngine;

public class audioManager : MonoBehaviour
{
	/// <summary>
	/// Taken from GetComponent, so the object needs an AudioSource before Start; the other four are
	/// added at runtime.
	/// </summary>
	private AudioSource _audioSource;
	private AudioSource _audioSource2;
	private AudioSource _audioSource3;
	private AudioSource _audioSource4;
	private AudioSource _audioSource5;

	private AudioClip _clipClick;
	private AudioClip _clipGameStart;
	private AudioClip _clipJumpUp;
	private AudioClip _clipJumpDn;
	private AudioClip _clipCombo1;
	private AudioClip _clipCombo2;
	private AudioClip _clipCombo3;
	private AudioClip _clipCombo4;
	private AudioClip _clipCombo5;
	private AudioClip _clipCombo6;

	/// <summary>
	/// Hidden in the Inspector and set to true again in Awake, so the value is not kept from the
	/// scene.
	/// </summary>
	[HideInInspector]
	public bool _bPlay = true;
	private AudioClip _clipChangeScene;
	private AudioClip _clipBreakRecord;
	private AudioClip _clipWin1;
	private AudioClip _clipWin2;
	private AudioClip _clipWin3;
	private AudioClip _clipWin4;
	private AudioClip _clipBeHit;
	private AudioClip _clipBeHit2;
	private AudioClip _clipBeHitFly;
	private AudioClip _clipFirework;
	private AudioClip _clipSlide;
	private AudioClip _clipMissionPass;

	/// <summary>
	/// Prefix for Resources.Load paths, relative to a Resources folder.
	/// </summary>
	private string _sPathSound = "sound/";

	// Use this for initialization
	void Awake()
	{
		_bPlay = true;
	}

	// Use this for initialization
	void Start()
	{
		_audioSource = GetComponent<AudioSource>();
		_audioSource2 = gameObject.AddComponent<AudioSource>();
		_audioSource3 = gameObject.AddComponent<AudioSource>();
		_audioSource4 = gameObject.AddComponent<AudioSource>();
		_audioSource5 = gameObject.AddComponent<AudioSource>();

		_clipClick = Resources.Load<AudioClip>(_sPathSound + "click_1");
		_clipGameStart = Resources.Load<AudioClip>(_sPathSound + "game_start");
		_clipJumpUp = Resources.Load<AudioClip>(_sPathSound + "jump_up");
		_clipJumpDn = Resources.Load<AudioClip>(_sPathSound + "jump_down");
		_clipCombo1 = Resources.Load<AudioClip>(_sPathSound + "combo1");
		_clipCombo2 = Resources.Load<AudioClip>(_sPathSound + "combo2");
		_clipCombo3 = Resources.Load<AudioClip>(_sPathSound + "combo3");
		_clipCombo4 = Resources.Load<AudioClip>(_sPathSound + "combo4");
		_clipCombo5 = Resources.Load<AudioClip>(_sPathSound + "combo5");
		_clipCombo6 = Resources.Load<AudioClip>(_sPathSound + "combo6");
		_clipChangeScene = Resources.Load<AudioClip>(_sPathSound + "change_scene");
		_clipBreakRecord = Resources.Load<AudioClip>(_sPathSound + "break_record");
		_clipWin1 = Resources.Load<AudioClip>(_sPathSound + "win1");
		_clipWin2 = Resources.Load<AudioClip>(_sPathSound + "win2");
		_clipWin3 = Resources.Load<AudioClip>(_sPathSound + "win3");
		_clipWin4 = Resources.Load<AudioClip>(_sPathSound + "win4");
		_clipBeHit = Resources.Load<AudioClip>(_sPathSound + "behit");
		_clipBeHit2 = Resources.Load<AudioClip>(_sPathSound + "behit2");
		_clipBeHitFly = Resources.Load<AudioClip>(_sPathSound + "behit_fly");
		_clipFirework = Resources.Load<AudioClip>(_sPathSound + "firework");
		_clipSlide = Resources.Load<AudioClip>(_sPathSound + "slide");
		_clipMissionPass = Resources.Load<AudioClip>(_sPathSound + "mission_pass");
	}

	// Update is called once per frame
	void Update()
	{

	}

	public bool isPlay()
	{
		return _bPlay;
	}

	public void soundOn()
	{
		_bPlay = true;
	}

	public void soundOff()
	{
		_bPlay = false;
	}

	public void playClick()
	{
		if (_bPlay == false)
			return;

		_audioSource.clip = _clipClick;
		_audioSource.Play();
	}

	public void playGameStart()
	{
		if (_bPlay == false)
			return;

		_audioSource.clip = _clipGameStart;
		_audioSource.Play();
	}

	public void playJumpUp()
	{
		if (_bPlay == false)
			return;

		// Jump-up uses its own fifth source, so it never interrupts a combo or landing sound.
		_audioSource5.clip = _clipJumpUp;
		_audioSource5.Play();
	}

	public void playCombo(int nComboNum)
	{
		if (_bPlay == false)
			return;

		// A positive count wraps into 1 to GLOBAL.MAX_SCORE, and a multiple of that limit maps to
		// the limit, not to 0. If the limit were 6, count 7 would play combo1 and count 12 would
		// play combo6.
		if (nComboNum > 0)
		{
			nComboNum %= GLOBAL.MAX_SCORE;
			if (nComboNum == 0)
				nComboNum = GLOBAL.MAX_SCORE;
		}
		// A count of 0, a negative count, or a wrapped value above 6 plays the landing clip.
		switch (nComboNum)
		{
			case 0:
				_audioSource.clip = _clipJumpDn;
				break;
			case 1:
				_audioSource.clip = _clipCombo1;
				break;
			case 2:
				_audioSource.clip = _clipCombo2;
				break;
			case 3:
				_audioSource.clip = _clipCombo3;
				break;
			case 4:
				_audioSource.clip = _clipCombo4;
				break;
			case 5:
				_audioSource.clip = _clipCombo5;
				break;
			case 6:
				_audioSource.clip = _clipCombo6;
				break;
			default:
				_audioSource.clip = _clipJumpDn;
				break;
		}
		_audioSource.Play();
	}

	public void playChangeScene()
	{
		
	}

	public void playBreakRecord()
	{
		if (_bPlay == false)
			return;

		_audioSource3.clip = _clipBreakRecord;
		_audioSource3.Play();
	}

	public void playWoW()
	{
		if (_bPlay == false)
			return;

		int nRndWoW = Random.Range(1, 5);		// 产生1-4随机数
		// Each of the four values selects one win clip; they share the fourth source with
		// playPass.
		if (nRndWoW == 1)
		{
			_audioSource4.clip = _clipWin1;
		}
		else if (nRndWoW == 2)
		{
			_audioSource4.clip = _clipWin2;
		}
		else if (nRndWoW == 3)
		{
			_audioSource4.clip = _clipWin3;
		}
		else if (nRndWoW == 4)
		{
			_audioSource4.clip = _clipWin4;
		}
		_audioSource4.Play();
	}

	public void playPass()
	{
		if (_bPlay == false)
			return;

		_audioSource4.clip = _clipMissionPass;
		_audioSource4.Play();
	}

	public void playBehit()
	{
		if (_bPlay == false)
			return;

		int nRndBundle = Random.Range(1, 3);		// 产生1-2随机数
		// Either hit clip plays on the first source, cutting off any combo or click that is
		// playing there.
		if (nRndBundle == 1)
		{
			_audioSource.clip = _clipBeHit;
			_audioSource.Play();
		}
		else
		{
			_audioSource.clip = _clipBeHit2;
			_audioSource.Play();
		}
	}

	public void playBehitFly()
	{
	}

	public void playFirework()
	{
		if (_bPlay == false)
			return;

		// Fireworks and slide share the second source, so one stops the other.
		_audioSource2.clip = _clipFirework;
		_audioSource2.Play();
	}

	public void playSlide()
	{
		if (_bPlay == false)
			return;

		_audioSource2.clip = _clipSlide;
		_audioSource2.Play();
	}
}
