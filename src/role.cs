/*
 * Controls the player character's jump-and-land cycle. init resets jump tuning to the global
 * defaults, setMissionInfo can then override it from mission data, and setRoleID or setRoleInfo
 * loads the character's stand, jump and eye sprites from its resource path. Each frame, Update
 * turns a mouse press into a jump while standing, applies its own speed-dependent gravity while
 * airborne and eases the eyes toward a target offset. OnCollisionEnter2D handles a landing on a
 * block: it scores perfect chains, decides win or loss and puts the character back to standing.
 * beStrike knocks the character away when it is hit, and reset restores it for a new round.
 */
using UnityEngine;
using System.Collections;

public class role : MonoBehaviour
{
	public GameObject		_objEyes;

	[HideInInspector]
	public E_ROLE_STATUS	_state;

	private Rigidbody2D		_rb;
	
	[HideInInspector]
	public float		_fiv = GLOBAL.NORMAL_ROLE_JUMP_INIT_SPEED;		// 初始化 往上走速度
	[HideInInspector]
	public float		_fgav = GLOBAL.NORMAL_GRAVITY;					// 角色 重量
	[HideInInspector]
	public float		_fgavChangeV = GLOBAL.GRAVITY_CHANGE_V;			// V值变换 1
	[HideInInspector]
	public float		_fgavChangeScale = GLOBAL.GRAVITY_CHANGE_SCALE;	// V值变换 1 倍率
	[HideInInspector]
	public float		_fgavChangeV2 = GLOBAL.GRAVITY_CHANGE_V2;		// V值变换 2
	[HideInInspector]
	public float		_fgavChangeScale2 = GLOBAL.GRAVITY_CHANGE_SCALE2;	// V值变换 2 倍率

	/// <summary>
	/// The showEyes methods set this to -0.1, 0 or 0.1, and Update moves the eyes toward it.
	/// </summary>
	private float		_targetEyesPosX;			// 眼睛 x坐标 目标值
	/// <summary>
	/// SmoothDamp's running velocity for the eye movement, carried from frame to frame.
	/// </summary>
	private float		velocity;


	[HideInInspector]
	public INFO_MISSION	_infoMission;	// 关卡内容信息

	private INFO_ROLE		_infoRole;

	private string		_sPathRes;

	private Sprite		_spriteStand;
	private Sprite		_spriteJump;
	private Sprite		_spriteJump2;


	private GameObject		_btnMissionBack;


	public void init( )
	{
		_state = E_ROLE_STATUS.ERS_STAND;

		_rb = gameObject.GetComponent< Rigidbody2D >( );

		_sPathRes = "role/monkey/";

		_fiv = GLOBAL.NORMAL_ROLE_JUMP_INIT_SPEED;		// 初始化 往上走速度
		_fgav = GLOBAL.NORMAL_GRAVITY;
		
		_fgavChangeV = GLOBAL.GRAVITY_CHANGE_V;			// V值变换 1
		_fgavChangeScale = GLOBAL.GRAVITY_CHANGE_SCALE;	// V值变换 1 倍率
		
		_fgavChangeV2 = GLOBAL.GRAVITY_CHANGE_V2;		// V值变换 2
		_fgavChangeScale2 = GLOBAL.GRAVITY_CHANGE_SCALE2;	// V值变换 2 倍率
	}



	/// <summary>
	/// A null mission falls back to the global defaults, so passing null after a mission restores
	/// normal jump tuning.
	/// </summary>
	public void setMissionInfo( INFO_MISSION infoMission )
	{
		_infoMission = infoMission;

		if ( _infoMission != null )
		{
			_fiv = _infoMission._infoRoleJump._fiv;
			_fgav = _infoMission._infoRoleJump._fgav;
			_fgavChangeV = _infoMission._infoRoleJump._fgavChangeV;
			_fgavChangeScale = _infoMission._infoRoleJump._fgavChangeScale;
			_fgavChangeV2 = _infoMission._infoRoleJump._fgavChangeV2;
			_fgavChangeScale2 = _infoMission._infoRoleJump._fgavChangeScale2;
		}
		else
		{
			_fiv = GLOBAL.NORMAL_ROLE_JUMP_INIT_SPEED;		// 初始化 往上走速度
			_fgav = GLOBAL.NORMAL_GRAVITY;
			_fgavChangeV = GLOBAL.GRAVITY_CHANGE_V;			// V值变换 1
			_fgavChangeScale = GLOBAL.GRAVITY_CHANGE_SCALE;	// V值变换 1 倍率
			_fgavChangeV2 = GLOBAL.GRAVITY_CHANGE_V2;		// V值变换 2
			_fgavChangeScale2 = GLOBAL.GRAVITY_CHANGE_SCALE2;	// V值变换 2 倍率
		}

	}


	public void setRoleID( int nID )
	{
		INFO_ROLE infoRole = gameManager._infoRoleLst.getInfoRoleByID( nID );
		setRoleInfo( infoRole );
	}

	/// <summary>
	/// A null role is ignored and the previous sprites stay. Resource names are built by appending
	/// stand, jump, jump2 and eyes to the role's path.
	/// </summary>
	public void setRoleInfo( INFO_ROLE infoRole )
	{
		if ( infoRole == null )
			return;

		_infoRole = infoRole;

		_sPathRes = _infoRole._sPathRes;

		_spriteStand = Resources.Load< Sprite >( _sPathRes + "stand" );
		_spriteJump = Resources.Load< Sprite >( _sPathRes + "jump" );
		_spriteJump2 = Resources.Load< Sprite >( _sPathRes + "jump2" );
		_objEyes.GetComponent< SpriteRenderer >().sprite = Resources.Load< Sprite >( _sPathRes + "eyes" );
	}


	void Start( )
	{
		// Cached because the mission-state click check in Update reads this button's position.
		_btnMissionBack = gameManager._canvas_DlgMission.GetComponent< dlgMission >( )._btnBack;
	}
	
	void Update( )
	{
		if ( Input.GetMouseButtonDown( 0 ) )
		{
			if ( gameManager._state == E_GAME_STATUS.EGS_GAME )
			{
				if ( _state == E_ROLE_STATUS.ERS_STAND )
				{
					jumpEx( );
				}
			}
			else if ( gameManager._state == E_GAME_STATUS.EGS_MISSION )
			{
				bool	bClick = true;

				// 和按钮处于同 y坐标上
				if ( Input.mousePosition.y > _btnMissionBack.transform.position.y - 30.0f )
				{
					// A press whose y is above the button's y minus 30 is ignored, so a tap at the
					// back button's height does not also make the character jump.
					bClick = false;
				}

				if ( bClick && _state == E_ROLE_STATUS.ERS_STAND )
				{
					jumpEx( );
				}
			}
		}


		if ( _state == E_ROLE_STATUS.ERS_JUMP && _rb )
		{
			// Engine gravity is normally off (reset sets gravityScale to 0), so this hand-applied
			// deceleration is what brings the character down. The V2 band is tested first, so a
			// speed below both thresholds takes scale 2 and keeps the current sprite. Otherwise a
			// speed below V takes scale 1 with the jump sprite, and a faster one takes full
			// gravity with jump2. For example, with _fgav 10 and a 0.02 s frame in the full band,
			// velocity.y drops by 0.2.
			float	y = _fgav;

			if ( Mathf.Abs( _rb.velocity.y ) < _fgavChangeV2 )
			{
				y = _fgav * _fgavChangeScale2;
			}
			else if ( Mathf.Abs( _rb.velocity.y ) < _fgavChangeV )
			{
				y = _fgav * _fgavChangeScale;

				gameObject.GetComponent< SpriteRenderer >().sprite = _spriteJump;
			}
			else
			{
				y = _fgav;

				gameObject.GetComponent< SpriteRenderer >().sprite = _spriteJump2;
			}

			_rb.velocity = new Vector2( _rb.velocity.x, _rb.velocity.y - y * Time.deltaTime );
		}



		// 转眼睛时，有移动过程
		if ( Mathf.Abs( _objEyes.transform.localPosition.x - _targetEyesPosX ) > 0.001f )
		{
			// The smoothing time scales with frame time: at 1/66 s per frame it is 0.05 s. Once
			// the eyes are within 0.001 of the target, the else branch snaps them exactly onto it.
			float		ff = Mathf.SmoothDamp( _objEyes.transform.localPosition.x, _targetEyesPosX, ref velocity, 0.05f * 66.0f * Time.deltaTime );
			_objEyes.transform.localPosition = new Vector3( ff, _objEyes.transform.localPosition.y, _objEyes.transform.localPosition.z );
		}
		else
		{
			_objEyes.transform.localPosition = new Vector3( _targetEyesPosX, _objEyes.transform.localPosition.y, _objEyes.transform.localPosition.z );
		}
	}


	void OnCollisionEnter2D( Collision2D coll )
	{
		switch ( _state )
		{
			case E_ROLE_STATUS.ERS_STAND :
			{

				break;
			}
			case E_ROLE_STATUS.ERS_JUMP :
			{
				// With no next block, the character lands looking straight ahead.
				E_ROLE_ACTION	actionAfterDown = E_ROLE_ACTION.ERA_STAND;

				if ( coll.gameObject.tag == "block" )
				{
					bool	bPerfect = false;

					block			curBlock = ( coll.gameObject.GetComponent< block >( ) );
					GameObject	lastblock = curBlock._lastBlock;

					// A landing is perfect only when a previous block exists and both the landed
					// collider and that block sit exactly at x 0, so the first block never counts.
					if ( lastblock )
					{
						if ( coll.collider.transform.position.x == 0.0f )
						{
							if ( lastblock.transform.position.x == 0.0f )
							{
								bPerfect = true;
							}
						}
					}


					if ( bPerfect )
					{
						gameManager._scriptAchievementManager.addValue( ACHIEVEMENT_TYPE.PERFECT_JUMP, 1 );
					}



					GameObject nextblock = curBlock._nextBlock;

					if ( nextblock )
					{
						int		nx = nextblock.GetComponent< block >( )._posX;

						if ( nx < 0 )
						{
							actionAfterDown = E_ROLE_ACTION.ERA_STAND_SEE_LEFT;
						}
						else
						{
							actionAfterDown = E_ROLE_ACTION.ERA_STAND_SEE_RIGHT;
						}
					}


					playJumpDownEffect( bPerfect );


					int		perfectCount = 0;				// 角色完美起跳连续积累数

					if ( bPerfect )
					{
						// This walks back from the landed block along _lastBlock for at most _posY
						// steps. It lights each block centred at x 0 and stops at the first
						// off-centre block or at the end of the chain. For example, if the landed
						// block and the one before it are centred but the third is not,
						// perfectCount is 2.
						GameObject		lastBlock = coll.gameObject;

						for ( int n = 0; n < curBlock._posY; n ++ )
						{
							if ( lastBlock )
							{
								if ( lastBlock.transform.position.x != 0.0f )		// 此块不在中间点
									break;

								lastBlock.GetComponent< block >( ).playLight( );
								perfectCount ++;
							}

							lastBlock = lastBlock.GetComponent< block >( )._lastBlock;

							if ( lastBlock == null )
								break;
						}
					}


					int		nScore = gameManager.countScore( perfectCount );


					if ( _infoMission == null )
					{
						// 跳过几个板子，分多少
						gameManager.addScore( nScore, curBlock._posY );
					}


					gameManager._scriptAudioManager.playCombo( perfectCount );

					// In a perfect-only mission, any non-perfect landing after the first block
					// loses. Otherwise the final block wins and checkLine gets -1, and any other
					// block passes its row to checkLine.
					if (( _infoMission != null ) && ( _infoMission._bPerfect ) && (lastblock != null) && ( !bPerfect ))		// 限定完美
					{
						gameManager.lostGame( );
					}
					else if ( curBlock._bFinal )
					{
						gameManager.winGame( _infoMission._type, _infoMission._nID );
						gameManager._scriptSpawn.checkLine( -1 );
					}
					else
					{
						gameManager._scriptSpawn.checkLine( curBlock._posY );
					}
				}

				// This runs for every collision while jumping, block or not, so any contact ends
				// the jump.
				stand( actionAfterDown );
				break;
			}
			case E_ROLE_STATUS.ERS_BE_STRIKE :
			{
				break;
			}
		}
	}




	/// <summary>
	/// Zeroes velocity and snaps local x back to 0, so each landing leaves the character centred.
	/// </summary>
	public void stand( E_ROLE_ACTION action = E_ROLE_ACTION.ERA_STAND )
	{
		_state = E_ROLE_STATUS.ERS_STAND;

		showAction( action );

		_rb.velocity = Vector2.zero;

		transform.localPosition = new Vector3( 0.0f, transform.localPosition.y, transform.localPosition.z );
	}




	void jumpEx( )
	{
		if ( !( gameManager.isGamePlay( ) ) )
			return;

		jump( );
	}

	/// <summary>
	/// Calls made while airborne are ignored. The jump is a fixed upward speed _fiv with no
	/// horizontal part.
	/// </summary>
	public void jump( )
	{
		if ( _state == E_ROLE_STATUS.ERS_JUMP )
			return;

		_state = E_ROLE_STATUS.ERS_JUMP;

		showAction( E_ROLE_ACTION.ERA_JUMP );

		
		_rb.velocity = new Vector2( 0.0f, _fiv );

		gameManager._scriptAchievementManager.addValue( ACHIEVEMENT_TYPE.JUMP_COUNT, 1 );
		gameManager._scriptAudioManager.playJumpUp( );
	}




	void playJumpDownEffect( bool bPerfect )
	{
		gameManager._scriptEffectManager.playEffectJumpDown( transform.position );

		if ( bPerfect )
		{
			gameManager._scriptEffectManager.playEffectAureole( transform.position );
		}
	}



	void showAction( E_ROLE_ACTION action )
	{
		switch ( action )
		{
			case E_ROLE_ACTION.ERA_STAND :
			{
				gameObject.GetComponent< SpriteRenderer >().sprite = _spriteStand;
				showNormalEyes( );
				break;
			}
			case E_ROLE_ACTION.ERA_STAND_SEE_LEFT :
			{
				gameObject.GetComponent< SpriteRenderer >().sprite = _spriteStand;
				showEyesLeft( );
				break;
			}
			case E_ROLE_ACTION.ERA_STAND_SEE_RIGHT :
			{
				gameObject.GetComponent< SpriteRenderer >().sprite = _spriteStand;
				showEyesRight( );
				break;
			}
			case E_ROLE_ACTION.ERA_JUMP :
			{
				gameObject.GetComponent< SpriteRenderer >().sprite = _spriteJump2;
				showNormalEyes( );
				break;
			}
		}
	}


	public void showEyesLeft( )
	{
		_targetEyesPosX = -0.1f;
	}

	public void showEyesRight( )
	{
		_targetEyesPosX = 0.1f;
	}

	void showNormalEyes( )
	{
		_targetEyesPosX = 0.0f;
	}



	/// <summary>
	/// Releases the position and rotation locks and hands the fall to engine gravity at scale 2.
	/// The push is three times the cube of the striking block's horizontal speed and keeps its
	/// sign: a speed of 2 gives 24, and a speed of 4 gives 192, which exceeds 100 and plays the
	/// flying sound. If the parent has no block rigidbody, the push stays 3. The round is lost
	/// either way.
	/// </summary>
	public void beStrike( bool bLeft, GameObject obj )
	{
		_state = E_ROLE_STATUS.ERS_BE_STRIKE;

		_rb.constraints = RigidbodyConstraints2D.None;
		_rb.gravityScale = 2.0f;

		float	ff = 3.0f;

		Transform	trans = obj.transform.parent;

		if ( trans )
		{
			block	bk = trans.gameObject.GetComponent< block >( );

			if ( bk && bk._rb )
			{
				ff = bk._rb.velocity.x * bk._rb.velocity.x * bk._rb.velocity.x * 3.0f;
			}
		}

		gameManager._scriptAudioManager.playBehit( );

		if ( Mathf.Abs( ff ) > 100.0f )
		{
			gameManager._scriptAudioManager.playBehitFly( );
		}


		if ( bLeft )
		{
			_rb.AddForce( new Vector2( ff, 0.0f ) );
		}
		else
		{
			_rb.AddForce( new Vector2( ff, 0.0f ) );
		}



		// 失败
		gameManager.lostGame( );
	}


	/// <summary>
	/// Refreezes x and rotation, turns engine gravity off and puts the character at the local
	/// origin, standing. Body and eyes then fade from transparent to opaque over one second, and
	/// resetEx runs after that same second to force full opacity.
	/// </summary>
	public void reset( )
	{
		_rb.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
		_rb.gravityScale = 0.0f;

		_rb.velocity = Vector2.zero;
		transform.localPosition = new Vector3( 0.0f, 0.0f, transform.localPosition.z );
		transform.localRotation = Quaternion.identity;

		stand( E_ROLE_ACTION.ERA_STAND );

		_objEyes.transform.localPosition = new Vector3( 0.0f, _objEyes.transform.localPosition.y, _objEyes.transform.localPosition.z );


		gameObject.GetComponent< SpriteRenderer >( ).material.color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );

		Hashtable	args0 = new Hashtable( );
		args0.Add( "alpha", 1 );
		args0.Add( "time", 1.0f );
		iTween.FadeTo( gameObject, args0 );




		_objEyes.GetComponent< SpriteRenderer >( ).material.color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );

		Hashtable	args1 = new Hashtable( );
		args1.Add( "alpha", 1 );
		args1.Add( "time", 1.0f );
		iTween.FadeTo( _objEyes, args1 );





		Invoke( "resetEx", 1.0f );
	}

	void resetEx( )
	{
		gameObject.GetComponent< SpriteRenderer >( ).material.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		_objEyes.GetComponent< SpriteRenderer >( ).material.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
	}

}
