/*
 * Keeps one counter per achievement type and runs each registered unlock callback once, when its
 * counter reaches the target. Other components call registerNotify and readSave before Start.
 * Start restores the saved counters through initSave, leaves only types that still have an enabled
 * condition able to change, updates the consecutive-login count from gameManager's day values, and
 * then calls flush. setValue and addValue store a counter and pass it to checkAchievement, which
 * fires and disables every matching condition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public delegate void callback();	// 成就完成回调

public delegate void SetInt(int iVal);
public delegate void SetStr(string sVal);
public delegate void SetBool(string sVal, bool bVal);
public delegate void SetFloat(string sVal, float fVal);

/// <summary>
/// Serves two roles: a registered condition (target and callback) in the list, and the per-type
/// counter entry (_nCountCur) in the dictionary.
/// </summary>
public class INFO_ACHIEVEMENT_UNLOCK_CONDITION	// 成就解锁条件信息
{
	public int _nTypeAchievement;
	public int _nCountTarget;
	public int _nCountCur;
	public callback _callbackUnlock;
	/// <summary>
	/// On a condition, false once its callback has fired; on a counter entry, false makes setValue
	/// ignore new values.
	/// </summary>
	public bool _bEnable;

	public INFO_ACHIEVEMENT_UNLOCK_CONDITION()
	{
		_nTypeAchievement = 0;
		_nCountTarget = 0;
		_nCountCur = 0;
		_bEnable = false;
	}
}

public class achievementManager : MonoBehaviour
{
	/// <summary>
	/// Every type passed to setValue gets an entry here, created on first use and enabled.
	/// </summary>
	private Dictionary<ACHIEVEMENT_TYPE, INFO_ACHIEVEMENT_UNLOCK_CONDITION> _dicAchievement;	// 成就数据
	/// <summary>
	/// Kept in registration order; one type may have several conditions, each firing on its own.
	/// </summary>
	private ArrayList _listAchieventmentUnLockCondition;				// 成就解锁条件数据
	/// <summary>
	/// Set only in Start, true when at least one condition was still waiting; flush does nothing
	/// while it is false.
	/// </summary>
	private bool _bValidSave;
	private INFO_ACHIEVEMENT _infoSave;					// 保存状态值

	/// <summary>
	/// Both collections are created in Awake so that other components can register before this
	/// Start runs.
	/// </summary>
	void Awake()
	{
		_dicAchievement = new Dictionary<ACHIEVEMENT_TYPE, INFO_ACHIEVEMENT_UNLOCK_CONDITION>();
		_listAchieventmentUnLockCondition = new ArrayList();
	}

	// Use this for initialization
	void Start()
	{
		// 先恢复存档：连续登录要在存档值上计算
		initSave();

		// Every type is disabled first, and the loop below re-enables only types that still have
		// an unfired condition, so later values for finished types are dropped.
		foreach (KeyValuePair<ACHIEVEMENT_TYPE, INFO_ACHIEVEMENT_UNLOCK_CONDITION> pair in _dicAchievement)
		{
			INFO_ACHIEVEMENT_UNLOCK_CONDITION achievementCondition = pair.Value;
			achievementCondition._bEnable = false;
		}

		_bValidSave = false;
		foreach (INFO_ACHIEVEMENT_UNLOCK_CONDITION condition in _listAchieventmentUnLockCondition)
		{
			if (condition._bEnable == false)
				continue;
			ACHIEVEMENT_TYPE type = (ACHIEVEMENT_TYPE)condition._nTypeAchievement;
			if(_dicAchievement.ContainsKey(type))
			{
				_dicAchievement[type]._bEnable = true;
			}
			_bValidSave = true;
		}

		// 连续登录成就
		int dayTimeToday = gameManager._nDayTimeCurrent;
		int dayTeimLastLogin = gameManager._nDayTimeLastLogin;
		int dayTimeDiff = dayTimeToday - dayTeimLastLogin;
		// A gap of two or more days restarts the streak at 1; a gap of zero or less leaves it
		// unchanged.
		if (dayTimeDiff >= 2)
		{
			setValue(ACHIEVEMENT_TYPE.CONTINUE_LOGIN, 1);
		}
		else if (dayTimeDiff == 1)
		{
			// A stored 0 counts as 1, so the first consecutive day gives 2; a stored 3 becomes 4.
			int nCountContinueLogin = getValue(ACHIEVEMENT_TYPE.CONTINUE_LOGIN);
			if (nCountContinueLogin == 0)
				nCountContinueLogin = 1;
			setValue(ACHIEVEMENT_TYPE.CONTINUE_LOGIN, nCountContinueLogin + 1);
		}

		flush();
	}

	// Update is called once per frame
	void Update()
	{
	}

	// 注册成就解锁回调
	public void registerNotify(int nTypeAchievement, int nCountTarget, callback processCallback)
	{
		// No duplicate check: registering the same type and target twice adds two conditions, and
		// both callbacks run.
		INFO_ACHIEVEMENT_UNLOCK_CONDITION unLockCondition = new INFO_ACHIEVEMENT_UNLOCK_CONDITION();
		unLockCondition._nTypeAchievement = nTypeAchievement;
		unLockCondition._nCountTarget = nCountTarget;
		unLockCondition._callbackUnlock = processCallback;
		unLockCondition._bEnable = true;
		_listAchieventmentUnLockCondition.Add(unLockCondition);
	}

	// 成就判断
	private void checkAchievement(ACHIEVEMENT_TYPE type, int nValue)
	{
		// A single value can fire several conditions in one pass, for example targets 10 and 50
		// both fire at a score of 60.
		foreach (INFO_ACHIEVEMENT_UNLOCK_CONDITION condition in _listAchieventmentUnLockCondition)
		{
			if (condition._bEnable == false)
				continue;

			if (condition._nTypeAchievement != (int)type)
				continue;

			if (condition._nTypeAchievement == (int)ACHIEVEMENT_TYPE.PERFECT_JUMP)
			{
				// 由于是使用位判断，做一个转换
				int nCheckValue = (int)Mathf.Pow(2, condition._nCountTarget);
				if ((nCheckValue & nValue) != 0)
				{
					condition._callbackUnlock();
					condition._bEnable = false;
				}
			}
			else if(condition._nCountTarget <= nValue)
			{
				condition._callbackUnlock();
				condition._bEnable = false;
			}
		}
	}

	// set成就值
	public void setValue(ACHIEVEMENT_TYPE type, int nValue)
	{
		// Only an existing, disabled entry blocks the write; an unknown type gets a new enabled
		// entry.
		if (_dicAchievement.ContainsKey(type))
		{
			if (_dicAchievement[type]._bEnable == false)
				return;
		}

		if (_dicAchievement.ContainsKey(type))
		{
			_dicAchievement[type]._nCountCur = nValue;
		}
		else
		{
			INFO_ACHIEVEMENT_UNLOCK_CONDITION condition = new INFO_ACHIEVEMENT_UNLOCK_CONDITION();
			condition._nTypeAchievement = (int)type;
			condition._nCountCur = nValue;
			condition._bEnable = true;
			_dicAchievement[type] = condition;
		}

		checkAchievement(type, nValue);
	}

	// add成就值
	public void addValue(ACHIEVEMENT_TYPE type, int nAddValue)
	{
		// A type with no entry starts from 0, so adding 5 sets it to 5.
		int allCount = nAddValue;
		if (_dicAchievement.ContainsKey(type))
			allCount = _dicAchievement[type]._nCountCur + nAddValue;
		
		setValue(type, allCount);
	}

	// get成就值
	public int getValue(ACHIEVEMENT_TYPE type)
	{
		// An absent type and a real counter of 0 both return 0.
		if (_dicAchievement.ContainsKey(type))
			return _dicAchievement[type]._nCountCur;
		else
			return 0;	// 返回0表示异常
	}

	/// <summary>
	/// Only stores the record; initSave reads its fields during Start, so this must be called
	/// before then.
	/// </summary>
	public void readSave(INFO_ACHIEVEMENT infoSave)
	{
		// Start 里恢复，在所有解锁条件注册之后
		_infoSave = infoSave;
	}

	/// <summary>
	/// Conditions already met by the saved values fire here and are disabled before Start's enable
	/// pass runs.
	/// </summary>
	public void initSave()
	{
		setValue(ACHIEVEMENT_TYPE.GAME_SCORE, _infoSave._nGameScore);
		setValue(ACHIEVEMENT_TYPE.JUMP_COUNT, _infoSave._nJumpCount);
		setValue(ACHIEVEMENT_TYPE.CONTINUE_LOGIN, _infoSave._nContinueLogin);
		setValue(ACHIEVEMENT_TYPE.MISSION_PASS, _infoSave._nMissionPass);
		setValue(ACHIEVEMENT_TYPE.PERFECT_JUMP, _infoSave._nPerfectJump);
	}

	public void flush()		// 写入保存，随时调用
	{
		if (_bValidSave == false)
			return;

		gameData.writeSave();
	}
}
