/// <summary>
/// Plain data holders for game configuration and progress: achievements, scenes, roles, stages,
/// missions with their block and flyer lists, and jump parameters. The list classes wrap an
/// ArrayList and offer lookups by ID or type that skip null entries, return the first match and
/// return null when nothing matches. They also offer index lookups that return null when out of
/// range. INFO_MISSION hands out blocks and flyers by list position and blockSpawn reads them in
/// that order, so the order sortBlock and sortFlyer set by _nIndex becomes the spawn order.
/// </summary>
public class INFO_ACHIEVEMENT {
    public INFO_ACHIEVEMENT() {
        _nGameScore = 0;
        _nJumpCount = 0;
        // Starts at 1 rather than 0, unlike the other counters.
        _nContinueLogin = 1;
        _nMissionPass = 0;
        _nPerfectJump = 0;
    }

    public int _nGameScore;
    public int _nJumpCount;
    public int _nContinueLogin;
    public int _nMissionPass;
    public int _nPerfectJump;
}

public class INFO_SCENE_LST
{
    public System.Collections.ArrayList _listScene;
    public INFO_SCENE_LST()
    {
        _listScene = new System.Collections.ArrayList();
    }

    /// <summary>
    /// Linear scan; with duplicate IDs the earliest entry wins.
    /// </summary>
    public INFO_SCENE getInfoSceneByID(int nID)
    {
        // The foreach casts each element to INFO_SCENE, so a non-null element of another type
        // throws InvalidCastException.
        foreach (INFO_SCENE nInfoScene in _listScene)
        {
            if (nInfoScene == null)
            {
                continue;
            }
            if (nInfoScene._nID == nID)
            {
                return nInfoScene;
            }
        }
        return null;
    }

    //clear
    public void clear()
    {
        _listScene.Clear();
    }
}

public class INFO_SCENE {
    public INFO_SCENE() {
        _nID = 1;
        // Resource path prefix with a trailing slash; blockSpawn appends block/blockN to it.
        _sPathRes = "scene/scene1/";
        // Number of block sprites to load; also the exclusive upper bound of blockSpawn's random
        // sprite index.
        _nCountBlock = 1;
    }

    public int _nID;
    public string _sPathRes;
    public int _nCountBlock;
}

public class INFO_ROLE_LST {
    public System.Collections.ArrayList _listRole;

    public INFO_ROLE_LST() {
        _listRole = new System.Collections.ArrayList();
    }

    public INFO_ROLE getInfoRoleByID(int nID) {
        foreach (INFO_ROLE nInfoRole in _listRole) {
            if (nInfoRole == null) {
                continue;
            }
            if (nInfoRole._nID == nID)
            {
                return nInfoRole;
            }
        }
        return null;
    }

    public INFO_ROLE getInfoRoleByIndex(int nIndex) {
        // Out-of-range indices, including negative ones, return null instead of throwing.
        if (nIndex < 0 || nIndex >= _listRole.Count)
        {
            return null;
        }
        return (INFO_ROLE)(_listRole[nIndex]);
    }
    //clear
    public void clear() {
        _listRole.Clear();
    }
}

public class INFO_ROLE {
    public INFO_ROLE()
    {
        _nID = 0;
        _sName = "kitty";
        _sDesc = "monkey king is my father";
        _nCollectConditionType = 0;
        _nCollectConditionValue = 0;
        _sCollectConditionName = string.Empty;
        _nIDScene = 0;
        _bCollect = false;
        _sPathRes = "role/monkey/";
    }

    public int _nID;
    public string _sName;
    public string _sDesc;
    public int _nCollectConditionType;
    public int _nCollectConditionValue;
    public string _sCollectConditionName;
    public int _nIDScene;
    public bool _bCollect;
    public string _sPathRes;
}

public class INFO_STAGE_LST
{
    public System.Collections.ArrayList _listStage;
    public INFO_STAGE_LST()
    {
        _listStage = new System.Collections.ArrayList();
    }

    /// <summary>
    /// Returns the first stage whose _type equals the given mission type.
    /// </summary>
    public INFO_STAGE getInfoStageByMissionType(int type)
    {
        foreach (INFO_STAGE nInfoStage in _listStage)
        {
            if (nInfoStage == null)
            {
                continue;
            }
            if (nInfoStage._type == type)
            {
                return nInfoStage;
            }
        }
        return null;
    }

    public INFO_STAGE getInfoStageByIndex(int nIndex)
    {
        if (nIndex < 0 || nIndex >= _listStage.Count)
        {
            return null;
        }
        return _listStage[nIndex] as INFO_STAGE;
    }
    //clear
    public void clear()
    {
        _listStage.Clear();
    }
}

public class INFO_STAGE {
    public INFO_STAGE() {
        _type = 0;
        _nCount = 0;
        _nPassCount = 0;
        _sName = "dojo";
        _sPathResName = "UI/ChooseMission/title/dojo";
        _bPerfect = false;
    }

    public int _type;
    public string _sName;
    public string _sPathResName;
    public int _nCount;
    public int _nPassCount;
    /// <summary>
    /// Not set in the constructor, so it defaults to 0.
    /// </summary>
    public int _nIDScene;
    public bool _bPerfect;
}

public class INFO_MISSION {
    public INFO_MISSION() {
        _type = 0;
        _nID = 0;
        _bPerfect = false;
        _listBlock = new System.Collections.ArrayList();
        _listFlyer = new System.Collections.ArrayList();
        _infoRoleJump = new INFO_ROLE_JUMP();
    }

    public INFO_BLOCK getInfoBlockByIndex(int index) {
        // blockSpawn passes _index - 1 here, and the null past the end stops its spawn loop.
        if (index < 0 || index >= _listBlock.Count) {
            return null;
        }
        return _listBlock[index] as INFO_BLOCK;
    }

    public INFO_FLYER getInfoFlyerByIndex(int index) {
        if (index < 0 || index >= _listFlyer.Count) {
            return null;
        }
        return _listFlyer[index] as INFO_FLYER;
    }

    public void sortBlock() {
        // ArrayList.Sort is not stable, so entries with equal _nIndex can end up in any order.
        _listBlock.Sort(new SortBlockByIndex());
    }

    public void sortFlyer()
    {
        _listFlyer.Sort(new SortFlyerByIndex());
    }

    private class SortBlockByIndex : System.Collections.IComparer
    {
        public int Compare(object a, object b)
        {
            INFO_BLOCK nInfoBlockA = (INFO_BLOCK)a;
            INFO_BLOCK nInfoBlockB = (INFO_BLOCK)b;
            // Subtraction gives the negative, zero or positive result the comparer needs; e.g.
            // indices 2 and 5 give -3, so 2 sorts first.
            return nInfoBlockA._nIndex - nInfoBlockB._nIndex;
        }
    }

    private class SortFlyerByIndex : System.Collections.IComparer
    {
        public int Compare(object a, object b)
        {
            INFO_FLYER nInfoFlyerA = (INFO_FLYER)a;
            INFO_FLYER nInfoFlyerB = (INFO_FLYER)b;
            return nInfoFlyerA._nIndex - nInfoFlyerB._nIndex;
        }
    }

    public int _type;
    public int _nID;
    public bool _bPerfect;
    public System.Collections.ArrayList _listBlock;
    public System.Collections.ArrayList _listFlyer;
    public INFO_ROLE_JUMP _infoRoleJump;
}

public class INFO_FLYER
{
    public INFO_FLYER()
    {
        _nIndex = 0;
        _posX = 0;
        _posY = 0;
        _fiv = 0;
        _fav = 0;
        _delayTime = 0;
        _posXTarget = 0;
        _posYTarget = 0;
        // Empty means blockSpawn leaves the flyer's own default sprite path.
        _sPathRes = string.Empty;
    }

    public int _nIndex;
    public float _posX;
    public float _posY;
    public float _posXTarget;
    public float _posYTarget;
    public float _fiv;
    public float _fav;
    public float _delayTime;
    public string _sPathRes;
}

public class INFO_BLOCK {
    public INFO_BLOCK() {
        _nIndex = 0;
        _fiv = 0;
        _fav = 0;
        _dir = DIR.LEFT;
        _delayTime = 0;
        _bFinal = false;
    }

    /// <summary>
    /// blockSpawn uses it as the block's Y row.
    /// </summary>
    public int _nIndex;
    public float _fiv;
    public float _fav;
    public DIR _dir;
    /// <summary>
    /// Seconds blockSpawn waits before creating this block; the next entry is read 0.01 s after
    /// that.
    /// </summary>
    public float _delayTime;
    public bool _bFinal;
}

public class INFO_ROLE_JUMP
{
    public INFO_ROLE_JUMP()
    {
        _fiv = 0;
        _fgav = 0;
        // Only the first change pair has non-zero defaults, 5 and 0.5.
        _fgavChangeV = 5;
        _fgavChangeScale = 0.5f;
        _fgavChangeV2 = 0;
        _fgavChangeScale2 = 0;
    }

    public float _fiv;
    public float _fgav;
    public float _fgavChangeV;
    public float _fgavChangeScale;
    public float _fgavChangeV2;
    public float _fgavChangeScale2;
}
