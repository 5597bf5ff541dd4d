/*
 * Moves game data between its stores and gameManager. readConfig parses the scene, role and stage
 * XML from Resources into gameManager's three info lists. readSave then lays saved PlayerPrefs
 * values over those lists, gameManager and the achievement manager, so it must run after
 * readConfig. writeSave stores the same keys back, and readMission parses one mission when asked.
 * Numbers are read through toInt or toFloat, where a missing attribute counts as 0.
 */
using UnityEngine;
using System.Globalization;
using System.Xml;

/// <summary>
/// 配置数据 (Resources/config/*.xml) 和存档 (PlayerPrefs)
/// </summary>
public class gameData
{
	// 读取场景、角色、关卡配置
	public static void readConfig( )
	{
		gameManager._infoSceneLst.clear( );
		foreach ( XmlElement e in readXml( "config/scene" ) )
		{
			INFO_SCENE	info = new INFO_SCENE( );
			info._nID = toInt( e, "id" );
			info._sPathRes = e.GetAttribute( "path" );
			info._nCountBlock = toInt( e, "countBlock" );
			gameManager._infoSceneLst._listScene.Add( info );
		}

		gameManager._infoRoleLst.clear( );
		foreach ( XmlElement e in readXml( "config/role" ) )
		{
			INFO_ROLE	info = new INFO_ROLE( );
			info._nID = toInt( e, "id" );
			info._sName = e.GetAttribute( "name" );
			info._sDesc = e.GetAttribute( "desc" );
			info._nCollectConditionType = toInt( e, "conditionType" );
			info._nCollectConditionValue = toInt( e, "conditionValue" );
			info._sCollectConditionName = e.GetAttribute( "conditionName" );
			info._nIDScene = toInt( e, "scene" );
			info._sPathRes = e.GetAttribute( "path" );
			// Only the value 1 marks a role as collected, and this is just the default: readSave
			// replaces it when a saved value exists.
			info._bCollect = ( toInt( e, "collect" ) == 1 );
			gameManager._infoRoleLst._listRole.Add( info );
		}

		gameManager._infoStageLst.clear( );
		foreach ( XmlElement e in readXml( "config/stage" ) )
		{
			INFO_STAGE	info = new INFO_STAGE( );
			info._type = toInt( e, "type" );
			info._sName = e.GetAttribute( "name" );
			info._sPathResName = e.GetAttribute( "title" );
			info._nCount = toInt( e, "count" );
			info._nIDScene = toInt( e, "scene" );
			gameManager._infoStageLst._listStage.Add( info );
		}
	}

	// 读取一个任务; null when mission.xml has no such mission
	public static INFO_MISSION readMission( int nType, int nID )
	{
		// mission.xml is loaded and parsed again on every call, and the first element whose type
		// and id both match is used.
		foreach ( XmlElement e in readXml( "config/mission" ) )
		{
			if ( toInt( e, "type" ) != nType || toInt( e, "id" ) != nID )
				continue;

			INFO_MISSION	info = new INFO_MISSION( );
			info._type = nType;
			info._nID = nID;
			info._bPerfect = ( toInt( e, "perfect" ) == 1 );

			// GetElementsByTagName searches all descendants. With several jump elements the last
			// one's values stand, and an attribute that is left out sets its field to 0.
			foreach ( XmlElement jump in e.GetElementsByTagName( "jump" ) )
			{
				info._infoRoleJump._fiv = toFloat( jump, "iv" );
				info._infoRoleJump._fgav = toFloat( jump, "gav" );
				info._infoRoleJump._fgavChangeV = toFloat( jump, "gavChangeV" );
				info._infoRoleJump._fgavChangeScale = toFloat( jump, "gavChangeScale" );
				info._infoRoleJump._fgavChangeV2 = toFloat( jump, "gavChangeV2" );
				info._infoRoleJump._fgavChangeScale2 = toFloat( jump, "gavChangeScale2" );
			}

			foreach ( XmlElement block in e.GetElementsByTagName( "block" ) )
			{
				INFO_BLOCK	infoBlock = new INFO_BLOCK( );
				infoBlock._nIndex = toInt( block, "index" );
				infoBlock._fiv = toFloat( block, "iv" );
				infoBlock._fav = toFloat( block, "av" );
				// Parsed by name with case ignored, so the attribute may use any letter case of a
				// DIR member's name. A missing or unknown name makes Enum.Parse throw.
				infoBlock._dir = ( DIR )System.Enum.Parse( typeof( DIR ), block.GetAttribute( "dir" ), true );
				infoBlock._delayTime = toFloat( block, "delay" );
				infoBlock._bFinal = ( toInt( block, "final" ) == 1 );
				info._listBlock.Add( infoBlock );
			}

			foreach ( XmlElement flyer in e.GetElementsByTagName( "flyer" ) )
			{
				INFO_FLYER	infoFlyer = new INFO_FLYER( );
				infoFlyer._nIndex = toInt( flyer, "index" );
				infoFlyer._posX = toFloat( flyer, "x" );
				infoFlyer._posY = toFloat( flyer, "y" );
				infoFlyer._posXTarget = toFloat( flyer, "xTarget" );
				infoFlyer._posYTarget = toFloat( flyer, "yTarget" );
				infoFlyer._fiv = toFloat( flyer, "iv" );
				infoFlyer._fav = toFloat( flyer, "av" );
				infoFlyer._delayTime = toFloat( flyer, "delay" );
				infoFlyer._sPathRes = flyer.GetAttribute( "path" );
				info._listFlyer.Add( infoFlyer );
			}

			info.sortBlock( );
			info.sortFlyer( );
			return info;
		}
		// changeToMission returns on null before it changes any state or dialog.
		return null;
	}

	public static void readSave( )
	{
		gameManager._bestScore = PlayerPrefs.GetInt( "bestScore", 0 );

		if ( PlayerPrefs.GetInt( "sound", 1 ) == 1 )
		{
			gameManager._scriptAudioManager.soundOn( );
		}
		else
		{
			gameManager._scriptAudioManager.soundOff( );
		}

		// 没有存档时用第一个角色
		INFO_ROLE	infoFirst = gameManager._infoRoleLst.getInfoRoleByIndex( 0 );
		// With no saved role, the default is the first configured role's ID, so a fresh install
		// starts with that role.
		gameManager._nIDRole = PlayerPrefs.GetInt( "role", infoFirst._nID );

		foreach ( INFO_ROLE info in gameManager._infoRoleLst._listRole )
		{
			// A saved roleCollect key overrides the config. For example, collect="1" in the XML
			// with roleCollect3 saved as 0 leaves role 3 uncollected.
			info._bCollect = ( PlayerPrefs.GetInt( "roleCollect" + info._nID, info._bCollect ? 1 : 0 ) == 1 );
		}

		foreach ( INFO_STAGE info in gameManager._infoStageLst._listStage )
		{
			// Stage progress is keyed by stage type, e.g. stagePass2 for type 2, and starts at 0
			// missions passed.
			info._nPassCount = PlayerPrefs.GetInt( "stagePass" + info._type, 0 );
		}

		INFO_ACHIEVEMENT	infoAchievement = new INFO_ACHIEVEMENT( );
		infoAchievement._nGameScore = PlayerPrefs.GetInt( "gameScore", infoAchievement._nGameScore );
		infoAchievement._nJumpCount = PlayerPrefs.GetInt( "jumpCount", infoAchievement._nJumpCount );
		infoAchievement._nContinueLogin = PlayerPrefs.GetInt( "continueLogin", infoAchievement._nContinueLogin );
		infoAchievement._nMissionPass = PlayerPrefs.GetInt( "missionPass", infoAchievement._nMissionPass );
		infoAchievement._nPerfectJump = PlayerPrefs.GetInt( "perfectJump", infoAchievement._nPerfectJump );
		gameManager._scriptAchievementManager.readSave( infoAchievement );

		// Counts whole days since the epoch this line names, using the local date. .Date drops the
		// time of day, so every launch on one calendar day gives the same number.
		gameManager._nDayTimeCurrent = ( int )( System.DateTime.Now.Date - new System.DateTime( 1970, 1, 1 ) ).TotalDays;
		// With no saved value the last login is today, so on a first launch both day numbers are
		// equal.
		gameManager._nDayTimeLastLogin = PlayerPrefs.GetInt( "lastLogin", gameManager._nDayTimeCurrent );
	}

	// 写入存档，今天记为最后登录
	public static void writeSave( )
	{
		PlayerPrefs.SetInt( "bestScore", gameManager._bestScore );
		PlayerPrefs.SetInt( "sound", gameManager._scriptAudioManager.isPlay( ) ? 1 : 0 );
		PlayerPrefs.SetInt( "role", gameManager._nIDRole );

		foreach ( INFO_ROLE info in gameManager._infoRoleLst._listRole )
		{
			PlayerPrefs.SetInt( "roleCollect" + info._nID, info._bCollect ? 1 : 0 );
		}

		foreach ( INFO_STAGE info in gameManager._infoStageLst._listStage )
		{
			PlayerPrefs.SetInt( "stagePass" + info._type, info._nPassCount );
		}

		achievementManager	manager = gameManager._scriptAchievementManager;
		PlayerPrefs.SetInt( "gameScore", manager.getValue( ACHIEVEMENT_TYPE.GAME_SCORE ) );
		PlayerPrefs.SetInt( "jumpCount", manager.getValue( ACHIEVEMENT_TYPE.JUMP_COUNT ) );
		PlayerPrefs.SetInt( "continueLogin", manager.getValue( ACHIEVEMENT_TYPE.CONTINUE_LOGIN ) );
		PlayerPrefs.SetInt( "missionPass", manager.getValue( ACHIEVEMENT_TYPE.MISSION_PASS ) );
		PlayerPrefs.SetInt( "perfectJump", manager.getValue( ACHIEVEMENT_TYPE.PERFECT_JUMP ) );

		PlayerPrefs.SetInt( "lastLogin", gameManager._nDayTimeCurrent );

		PlayerPrefs.Save( );
	}

	static XmlNodeList readXml( string sPath )
	{
		XmlDocument	doc = new XmlDocument( );
		// Resources.Load takes the path inside a Resources folder, without the file extension.
		doc.LoadXml( Resources.Load< TextAsset >( sPath ).text );
		// Returns only the root's direct child elements; the root's own name is not checked.
		return doc.DocumentElement.SelectNodes( "*" );
	}

	static int toInt( XmlElement e, string sName )
	{
		string	s = e.GetAttribute( sName );
		// GetAttribute gives an empty string for a missing attribute, which counts as 0.
		// InvariantCulture makes the parse the same in every device locale, and text that is not a
		// number throws.
		return s == string.Empty ? 0 : int.Parse( s, CultureInfo.InvariantCulture );
	}

	static float toFloat( XmlElement e, string sName )
	{
		string	s = e.GetAttribute( sName );
		return s == string.Empty ? 0.0f : float.Parse( s, CultureInfo.InvariantCulture );
	}
}
