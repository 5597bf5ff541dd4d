/*
 * Starts the scene and ends each run. Awake copies the inspector references of the scene scripts
 * and dialogs into gameManager's static fields, reads the config and then the save, and sets up
 * the role and every dialog. Start applies the saved role and opens the login screen. When
 * gameManager ends a run it calls winGame or lostGame here. Both wait two seconds and then return
 * to the mission chooser or to the login screen.
 */
using UnityEngine;

/// <summary>
/// 场景的入口：把场景中的脚本和界面交给 gameManager，读取配置和存档，然后进入主菜单
/// </summary>
public class gameController : MonoBehaviour
{
	public role						_role;
	public blockSpawn				_spawn;
	public cameraController			_camera;
	public backgroundController		_background;
	public audioManager				_audioManager;
	public achievementManager		_achievementManager;
	public effectManager			_effectManager;
	public tipManager				_tipManager;

	public GameObject		_canvas_DlgLogin;
	public GameObject		_canvas_DlgGame;
	public GameObject		_canvas_DlgMission;
	public GameObject		_canvas_DlgChooseRole;
	public GameObject		_canvas_DlgChooseMission;
	public GameObject		_canvas_DlgRate;

	/// <summary>
	/// Taken from the game state when the run ends, so it still holds the finished run's mode when
	/// back runs two seconds later.
	/// </summary>
	private bool			_bBackToMission;	// 结束后回到关卡选择

	void Awake( )
	{
		gameManager._scriptRole = _role;
		gameManager._scriptSpawn = _spawn;
		gameManager._scriptCamera = _camera;
		gameManager._scriptBackground = _background;
		gameManager._scriptAudioManager = _audioManager;
		gameManager._scriptAchievementManager = _achievementManager;
		gameManager._scriptEffectManager = _effectManager;
		gameManager._scriptTipManager = _tipManager;
		gameManager._scriptGameController = this;

		gameManager._canvas_DlgLogin = _canvas_DlgLogin;
		gameManager._canvas_DlgGame = _canvas_DlgGame;
		gameManager._canvas_DlgMission = _canvas_DlgMission;
		gameManager._canvas_DlgChooseRole = _canvas_DlgChooseRole;
		gameManager._canvas_DlgChooseMission = _canvas_DlgChooseMission;
		gameManager._canvas_DlgRate = _canvas_DlgRate;

		// The config comes before the save because readSave takes the first role's ID as its
		// default and walks the role and stage lists that readConfig fills. readSave also calls
		// the audio and achievement scripts assigned just above.
		gameData.readConfig( );
		gameData.readSave( );

		_role.init( );

		// Role cells register their unlock conditions here, before achievementManager.Start.
		_canvas_DlgLogin.GetComponent< dlgLogin >( ).init( );
		_canvas_DlgGame.GetComponent< dlgGame >( ).init( );
		_canvas_DlgMission.GetComponent< dlgMission >( ).init( );
		_canvas_DlgChooseRole.GetComponent< dlgChooseRole >( ).init( );
		_canvas_DlgChooseMission.GetComponent< dlgChooseMission >( ).init( );
	}

	// blockSpawn makes its lists in Start, so the scene is set once every Start before this one has run.
	void Start( )
	{
		gameManager.setRole( gameManager._nIDRole );
		gameManager.changeToLogin( );
	}

	public void winGame( )
	{
		gameManager._scriptAudioManager.playWoW( );

		backLater( );
	}

	public void lostGame( )
	{
		backLater( );
	}

	// 2 秒后返回
	void backLater( )
	{
		_bBackToMission = ( gameManager._state == E_GAME_STATUS.EGS_MISSION );

		// Invoke finds the method by its name string, so renaming back would stop the return
		// without any compile error.
		Invoke( "back", 2.0f );
	}

	void back( )
	{
		// 已经开始新的一局
		if ( gameManager.isGamePlay( ) )
			return;

		if ( _bBackToMission )
		{
			gameManager.changeToChooseMission( );
		}
		else
		{
			gameManager.changeToLogin( );
		}
	}
}
