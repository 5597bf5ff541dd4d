/*
 * A static hub shared by every script: gameController fills the script and dialog references in
 * its Awake, and gameData fills the info lists and saved values. The change methods move between
 * the login screen with its endless run, the mission chooser and a mission, showing and hiding
 * dialogs and resetting the spawner and role. Both kinds of run start through startRun. During a
 * run addScore keeps the score and best score, and lostGame or winGame end it once, save, and hand
 * the return to gameController or to the rating dialog.
 */
using UnityEngine;

/// <summary>
/// 全局管理：场景中的脚本、界面、配置数据和一局的状态
/// </summary>
public class gameManager
{
	public static E_GAME_STATUS			_state = E_GAME_STATUS.EGS_GAME;

	public static role					_scriptRole;
	public static blockSpawn			_scriptSpawn;
	public static cameraController		_scriptCamera;
	public static backgroundController	_scriptBackground;
	public static audioManager			_scriptAudioManager;
	public static achievementManager	_scriptAchievementManager;
	public static effectManager			_scriptEffectManager;
	public static tipManager			_scriptTipManager;
	public static gameController		_scriptGameController;

	public static GameObject			_canvas_DlgLogin;
	public static GameObject			_canvas_DlgGame;
	public static GameObject			_canvas_DlgMission;
	public static GameObject			_canvas_DlgChooseRole;
	public static GameObject			_canvas_DlgChooseMission;
	public static GameObject			_canvas_DlgRate;

	public static INFO_ROLE_LST			_infoRoleLst = new INFO_ROLE_LST( );
	public static INFO_STAGE_LST		_infoStageLst = new INFO_STAGE_LST( );
	public static INFO_SCENE_LST		_infoSceneLst = new INFO_SCENE_LST( );

	public static int		_bestScore;
	public static int		_nScore;				// 本局分数
	public static int		_nIDRole;				// 当前角色
	public static int		_nDayTimeCurrent;		// 今天 (1970年起的天数)
	public static int		_nDayTimeLastLogin;		// 上次登录

	/// <summary>
	/// True from the end of startRun until a run ends or the login screen or mission chooser opens.
	/// lostGame and winGame return at once while it is false, so each run ends only once.
	/// </summary>
	static bool		_bGamePlay;				// 一局进行中
	static bool		_bBreakRecord;			// 本局已破纪录
	static int		_nIndexScored;			// 最后得分的块行数


	public static void changeToLogin( )
	{
		_state = E_GAME_STATUS.EGS_GAME;
		_bGamePlay = false;

		_canvas_DlgGame.SetActive( false );
		_canvas_DlgMission.SetActive( false );
		_canvas_DlgChooseRole.SetActive( false );
		_canvas_DlgChooseMission.SetActive( false );
		_canvas_DlgRate.SetActive( false );

		// The spawner and role lose their mission info here; changeToChooseMission keeps it, and
		// changeToMission replaces it.
		_scriptSpawn.setMissionInfo( null );
		_scriptSpawn.reset( );
		_scriptRole.setMissionInfo( null );
		_scriptRole.reset( );

		// An unknown role ID leaves the scene as it was.
		INFO_ROLE	infoRole = _infoRoleLst.getInfoRoleByID( _nIDRole );
		if ( infoRole != null )
		{
			setScene( infoRole._nIDScene );
		}
		_scriptBackground.reset( );

		_scriptCamera.ToLogin( );

		// OnEnable shows the best score
		_canvas_DlgLogin.SetActive( true );
		_canvas_DlgLogin.GetComponent< dlgLogin >( ).enter( );
	}

	public static void changeToGame( )
	{
		_state = E_GAME_STATUS.EGS_GAME;

		_canvas_DlgLogin.SetActive( false );
		_canvas_DlgGame.SetActive( true );
		_canvas_DlgGame.GetComponent< dlgGame >( )._textScore.text = "0";

		startRun( );
	}

	public static void changeToChooseMission( )
	{
		_state = E_GAME_STATUS.EGS_CHOOSE_MISSION;
		_bGamePlay = false;

		_canvas_DlgLogin.SetActive( false );
		_canvas_DlgGame.SetActive( false );
		_canvas_DlgMission.SetActive( false );
		_canvas_DlgRate.SetActive( false );

		_scriptSpawn.reset( );
		_scriptRole.reset( );

		_scriptCamera.ToLogin( );

		// 打开时设置关卡的场景
		_canvas_DlgChooseMission.GetComponent< dlgChooseMission >( ).onOpen( );
	}

	public static void changeToMission( int nType, int nID )
	{
		// A mission missing from mission.xml leaves the chooser open and the state unchanged.
		INFO_MISSION	infoMission = gameData.readMission( nType, nID );
		if ( infoMission == null )
			return;

		_state = E_GAME_STATUS.EGS_MISSION;

		_canvas_DlgChooseMission.SetActive( false );
		_canvas_DlgMission.SetActive( true );

		_scriptRole.setMissionInfo( infoMission );
		_scriptSpawn.setMissionInfo( infoMission );

		// 目标线在最后一块
		INFO_STAGE	infoStage = _infoStageLst.getInfoStageByMissionType( nType );
		foreach ( INFO_BLOCK infoBlock in infoMission._listBlock )
		{
			if ( infoBlock._bFinal )
			{
				// Every block marked final gets a line titled with the stage name and mission ID,
				// e.g. stage name "A" and ID 3 give "A 3".
				_scriptSpawn.createLine( infoBlock._nIndex, infoStage._sName + " " + nID );
			}
		}

		startRun( );
	}

	static void startRun( )
	{
		_nScore = 0;
		// Row 0 counts as already scored, so the first row that can score is row 1.
		_nIndexScored = 0;
		_bBreakRecord = false;

		_scriptCamera.ToGame( );
		_scriptSpawn.startSpawn( );

		_bGamePlay = true;
		_scriptAudioManager.playGameStart( );
	}

	public static void openDlgChooseRole( )
	{
		_state = E_GAME_STATUS.EGS_CHOOSE_ROLE;

		_canvas_DlgChooseRole.SetActive( true );
		// The login dialog stays active underneath; only the role chooser is shown, focused on the
		// current role.
		_canvas_DlgChooseRole.GetComponent< dlgChooseRole >( ).setFocus( _nIDRole );
	}

	public static void showTipDot( bool bShow )
	{
		_canvas_DlgLogin.GetComponent< dlgLogin >( )._imgDot.gameObject.SetActive( bShow );
	}

	public static void showAdsInterstitial( )
	{
		AdsInterstitial.show( );
	}

	public static void setRole( int nID )
	{
		_nIDRole = nID;

		_scriptRole.setRoleID( nID );
		_scriptRole.stand( );
		_canvas_DlgChooseRole.GetComponent< dlgChooseRole >( ).setFocus( nID );

		INFO_ROLE	infoRole = _infoRoleLst.getInfoRoleByID( nID );
		if ( infoRole != null )
		{
			setScene( infoRole._nIDScene );
		}
	}

	public static void setScene( int nID )
	{
		_scriptBackground.setScene( nID );
		_scriptSpawn.setScene( nID );
	}

	public static bool isGamePlay( )
	{
		return _bGamePlay;
	}

	// 普通落地 1 分，完美落地得连续完美数，最多 MAX_SCORE
	public static int countScore( int nPerfectCount )
	{
		// A count of 0 or fewer perfect landings in a row gives 1, 4 gives 4, and 9 is capped at
		// 6.
		if ( nPerfectCount <= 0 )
			return 1;

		if ( nPerfectCount > GLOBAL.MAX_SCORE )
			return GLOBAL.MAX_SCORE;

		return nPerfectCount;
	}

	// Each block row scores once: a row at or below the last scored one adds nothing.
	public static void addScore( int nScore, int nIndex )
	{
		// With row 4 last scored, another landing on row 4 or lower adds nothing. Row 5 adds its
		// score and becomes the last scored row.
		if ( nIndex <= _nIndexScored )
			return;

		_nIndexScored = nIndex;
		_nScore += nScore;

		_canvas_DlgGame.GetComponent< dlgGame >( ).updateScore( _nScore );
		_scriptTipManager.showTipNum( nScore, _scriptRole.transform.position );
		_scriptAchievementManager.setValue( ACHIEVEMENT_TYPE.GAME_SCORE, _nScore );

		// The best score updates during the run but reaches PlayerPrefs only when writeSave runs
		// at the end.
		if ( _nScore > _bestScore )
		{
			_bestScore = _nScore;

			// 本局第一次破纪录
			if ( !_bBreakRecord )
			{
				_bBreakRecord = true;
				_scriptAudioManager.playBreakRecord( );
			}
		}
	}

	public static void lostGame( )
	{
		if ( !_bGamePlay )
			return;

		// Cleared first, so a second call during the same run returns at the guard above.
		_bGamePlay = false;

		_scriptSpawn.stopSpawn( );
		_scriptSpawn.stopAllBlock( );

		_scriptEffectManager.playEffectSpark( _scriptRole.transform.position );

		// Saved before gameController starts its two-second wait.
		gameData.writeSave( );

		_scriptGameController.lostGame( );
	}

	public static void winGame( int nType, int nID )
	{
		if ( !_bGamePlay )
			return;

		_bGamePlay = false;

		_scriptSpawn.stopSpawn( );
		_scriptAudioManager.playPass( );

		// 通过新任务；完成整个关卡时记录成就
		bool			bStagePass = false;
		INFO_STAGE		infoStage = _infoStageLst.getInfoStageByMissionType( nType );
		// Progress only grows. With 2 passed, winning mission 3 sets it to 3, while winning
		// mission 2 changes nothing; a stage with a count of 3 is then fully passed.
		if ( infoStage != null && nID > infoStage._nPassCount )
		{
			infoStage._nPassCount = nID;

			if ( infoStage._nPassCount >= infoStage._nCount )
			{
				bStagePass = true;

				// MISSION_PASS keeps the highest stage type fully passed: at 2, passing all of
				// type 1 leaves it at 2.
				if ( _scriptAchievementManager.getValue( ACHIEVEMENT_TYPE.MISSION_PASS ) < nType )
				{
					_scriptAchievementManager.setValue( ACHIEVEMENT_TYPE.MISSION_PASS, nType );
				}
			}
		}

		gameData.writeSave( );

		if ( bStagePass )
		{
			// 先打开评价界面，它的按钮继续胜利流程
			_canvas_DlgRate.SetActive( true );
			_canvas_DlgRate.GetComponent< dlgRate >( ).enter( );
		}
		else
		{
			_scriptGameController.winGame( );
		}
	}
}
