/*
 * Spawns a level's moving blocks and flyers and tracks the block chain, level lines and block
 * sprites. startSpawn and continueSpawn start two self-rescheduling Invoke loops. spawnBlock reads
 * the next INFO_BLOCK into _curInfoBlock, from the mission given to setMissionInfo or from
 * randomCreate when none is set, then queues createBlockEx after its delay and requeues itself
 * 0.01 s later. spawnFlyer does the same for flyers, in mission mode only. setScene must run
 * before the first block is created, since createBlock takes its sprite from the list
 * loadAllBlocks fills, and stopAllBlock and findFirstMoveBlock walk the block chain back from the
 * newest block.
 */
using UnityEngine;
using System.Collections;

public class blockSpawn : MonoBehaviour {

    public GameObject _block, _flyer, _line;
    
    private INFO_MISSION _curInfoMission = null;

    private GameObject _lastBlock = null;
    private int _distance = GLOBAL.NORMAL_BLOCK_DISTANCE;
    /// <summary>
    /// 1-based number of the next block; mission data is read at _index - 1.
    /// </summary>
    private int _index = 1;
    private int _indexFlyer = 1;

    private INFO_BLOCK _curInfoBlock = null;
    private INFO_FLYER _curInfoFlyer = null;
    private INFO_SCENE _curInfoScene = null;
    private ArrayList _listObjLine = null;
    private ArrayList _listSprite = null;
    // Use this for initialization
    void Start () {
        // Seeds from the time since startup, scaled by 10000 so fractions of a second change the
        // seed.
        Random.InitState((int)(Time.time * 10000));

        _listObjLine = new ArrayList();
        _listSprite = new ArrayList();
    }

    // Update is called once per frame
    void Update () {
	
	}

    public GameObject getFinalBlock() {
        return _lastBlock;
    }

    public void setMissionInfo(INFO_MISSION infoMission) {
        _curInfoMission = infoMission;
    }

    public void startSpawn() {
        _index = 1;
        spawnBlock();

        _indexFlyer = 1;
        spawnFlyer();
    }

    public void reset() {
        clearLine();
        stopSpawn();
        for (int i = 0; i < transform.childCount; ++i ) {
            Transform child = transform.GetChild(i);
            Destroy(child.gameObject);
        }
        // Destroy is deferred to the end of the frame, so detaching empties childCount at once.
        transform.DetachChildren();
    }

    public void stopSpawn() {
        // 还在排队、没有创建的方块和飞行物，继续时重新读取
        if (IsInvoking("createBlockEx"))
        {
            // spawnBlock already read this entry and advanced _index, so stepping back makes
            // continueSpawn read it again rather than skip it.
            _index--;
        }
        if (IsInvoking("createFlyerEx"))
        {
            _indexFlyer--;
        }
        CancelInvoke();
    }

    public void continueSpawn() {
        spawnBlock();
        spawnFlyer();
    }

    private void spawnBlock()
    {
        if (_curInfoMission != null)
        {
            _curInfoBlock = _curInfoMission.getInfoBlockByIndex(_index - 1);
            if (_curInfoBlock == null)
            {
                return;
            }
        }
        else
        {
            _curInfoBlock = randomCreate(_index);
        }
        _index++;

        // The requeue runs 0.01 s after creation because spawnBlock overwrites _curInfoBlock,
        // which createBlockEx reads only when it fires; e.g. a 1.5 s delay creates the block at
        // 1.5 s and reads the next entry at 1.51 s.
        Invoke("createBlockEx", _curInfoBlock._delayTime);
        Invoke("spawnBlock", _curInfoBlock._delayTime + 0.01f);
    }

    private void spawnFlyer()
    {
        if (_curInfoMission == null)
        {
            return;
        }

        _curInfoFlyer = _curInfoMission.getInfoFlyerByIndex(_indexFlyer - 1);
        if (_curInfoFlyer == null)
        {
            return;
        }
        
        _indexFlyer++;

        Invoke("createFlyerEx", _curInfoFlyer._delayTime);
        Invoke("spawnFlyer", _curInfoFlyer._delayTime + 0.01f);
    }

    private GameObject createBlockEx() {
        GameObject newBlock = createBlock(_curInfoBlock);
        return newBlock;
    }

    private GameObject createFlyerEx()
    {
        GameObject newFlyer = createFlyer(_curInfoFlyer);
        return newFlyer;
    }

    private GameObject createBlock(INFO_BLOCK infoBlock)
    {
        GameObject newBlock = (GameObject)Instantiate(_block);
        newBlock.transform.SetParent(transform);

        block scriptBlock = newBlock.GetComponent<block>();
        scriptBlock._dir = infoBlock._dir;
        if (infoBlock._dir == DIR.LEFT)
        {
            scriptBlock._posX = -_distance;
        }
        else
        {
            scriptBlock._posX = _distance;
        }
        scriptBlock._fInitSpeed = infoBlock._fiv;
        scriptBlock._fASpeed = infoBlock._fav;
        scriptBlock._posY = infoBlock._nIndex;
        scriptBlock._bFinal = infoBlock._bFinal;

        scriptBlock._delay = infoBlock._delayTime;

        // Integer Range excludes the top, so a count of 3 gives 0 to 2, one per sprite
        // loadAllBlocks added; setScene must have set _curInfoScene.
        int nIndex = UnityEngine.Random.Range(0, _curInfoScene._nCountBlock);
        Sprite sp = _listSprite[nIndex] as Sprite;
        scriptBlock.setSprite(sp);

        scriptBlock.Init();
        // Links the new block after the previous newest one in both directions, then makes it the
        // newest.
        scriptBlock._lastBlock = _lastBlock;
        if (scriptBlock._lastBlock != null)
        {
            scriptBlock._lastBlock.GetComponent<block>()._nextBlock = newBlock;
        }
        _lastBlock = newBlock;

        // The target is clamped at 0 so this call never sends the camera below Y 0.
        float posY = scriptBlock._vecTargetPos.y - GLOBAL.OFFSET_CAMERA;
        if (posY < 0)
        {
            posY = 0;
        }
        gameManager._scriptCamera.ToMoveY(posY);

        // The eyes turn toward the block's side only while the role stands and the previous block
        // is absent or stopped.
        if (gameManager._scriptRole._state == E_ROLE_STATUS.ERS_STAND) {
            if (scriptBlock._lastBlock == null || scriptBlock._lastBlock.GetComponent<block>()._state == E_BLOCK_STATUS.EBS_STOP)
            {
                if (infoBlock._dir == DIR.LEFT)
                {
                    gameManager._scriptRole.showEyesLeft();
                }
                else {
                    gameManager._scriptRole.showEyesRight();
                }
            }
        }

        return newBlock;
    }

    private GameObject createFlyer(INFO_FLYER infoFlyer)
    {
        GameObject newFlyer = (GameObject)Instantiate(_flyer);
        newFlyer.transform.SetParent(transform);

        flyer scriptFlyer = newFlyer.GetComponent<flyer>();
        scriptFlyer._index = infoFlyer._nIndex;
        scriptFlyer._fInitSpeed = infoFlyer._fiv;
        scriptFlyer._fASpeed = infoFlyer._fav;
        scriptFlyer._posX = infoFlyer._posX;
        scriptFlyer._posY = infoFlyer._posY;
        scriptFlyer._posXTarget = infoFlyer._posXTarget;
        scriptFlyer._posYTarget = infoFlyer._posYTarget;
        if (infoFlyer._sPathRes != string.Empty)
        {
            scriptFlyer._sPathRes = infoFlyer._sPathRes;
        }
        scriptFlyer.Init();

        return null;
    }

    private INFO_BLOCK randomCreate(int index)
    {
        float createDis = 0;
        float lastDelay = 0;
        if (_lastBlock != null)
        {
            block lastBlock = _lastBlock.GetComponent<block>();
            createDis = GLOBAL.NORMAL_BLOCK_DISTANCE / lastBlock._fInitSpeed;
            lastDelay = lastBlock._delay;
            
            float lastSpeed = lastBlock._fInitSpeed;
            float lastASpeed = lastBlock._fASpeed;
            float dis = GLOBAL.NORMAL_BLOCK_DISTANCE;
            // Solving d = v·t + a·t²/2 for t gives (sqrt(v² + 2ad) − v) / a, or d / v when a is 0;
            // e.g. d 4, v 2, a 2 gives (4.47 − 2) / 2 ≈ 1.24 s.
            if (lastASpeed == 0)
            {
                createDis = dis / lastSpeed;
            }
            else
            {
                createDis = (Mathf.Sqrt(lastSpeed * lastSpeed + 2 * lastASpeed * dis) - lastSpeed) / (lastASpeed);
            }
        }

        INFO_BLOCK newInfoBlock = new INFO_BLOCK();
        newInfoBlock._nIndex = index;

        //dir
        int dirRand = UnityEngine.Random.Range(1, 5);
        if (dirRand == 1 || dirRand == 3)
        {
            newInfoBlock._dir = DIR.LEFT;
        }
        else
        {
            newInfoBlock._dir = DIR.RIGHT;
        }

        //delay
        float nMaxDelay = 2.5f;
        float newDelay = UnityEngine.Random.Range(0.77f, nMaxDelay);
        // After a delay of 1.2 s or more comes 0.55 s; otherwise a draw in [0.77, 2.5) under 1.2
        // becomes 0.77, under 1.5 becomes 1, and higher draws stay.
        if (lastDelay >= 1.2f)
        {
            newDelay = 0.55f;
        }
        else if (newDelay < 1.2f)
        {
            newDelay = 0.77f;
        }
        else if (newDelay < 1.5f)
        {
            newDelay = 1;
        }

        //iv av  左右位置 范围
        newInfoBlock._fiv = UnityEngine.Random.Range(1.0f, 3.5f);
        // Slow starts (below 1.5) get acceleration 0.5 to 2, fast ones (above 2.5) 0 to 1, the
        // rest 0 to 2.
        if (newInfoBlock._fiv < 1.5f)
        {
            newInfoBlock._fav = UnityEngine.Random.Range(0.5f, 2.0f);
        }else if (newInfoBlock._fiv > 2.5f)
        {
            newInfoBlock._fav = UnityEngine.Random.Range(0f, 1f);
        }else
        {
            newInfoBlock._fav = UnityEngine.Random.Range(0.0f, 2.0f);
        }

        // The first five blocks get a 1.2 to 2 s delay and a steady speed of 3 to 3.5; after block
        // 20 the speed ranges 1 to 6.5 with acceleration up to 1.
        if (index <= 5)
        {
            newDelay = UnityEngine.Random.Range(1.2f, 2f);
            newInfoBlock._fiv = UnityEngine.Random.Range(3, 3.5f);
            newInfoBlock._fav = 0;
        }else if (index > 20)
        {
            newInfoBlock._fiv = UnityEngine.Random.Range(1.0f, 6.5f);
            newInfoBlock._fav = UnityEngine.Random.Range(0f, 1f);
        }

        float nextCreateDis = GLOBAL.NORMAL_BLOCK_DISTANCE / newInfoBlock._fiv;
        float speed = newInfoBlock._fiv;
        float aspeed = newInfoBlock._fav;
        float dis1 = GLOBAL.NORMAL_BLOCK_DISTANCE;
        if (aspeed == 0)
        {
            nextCreateDis = dis1 / speed;
        }
        else
        {
            nextCreateDis = (Mathf.Sqrt(speed * speed + 2 * aspeed * dis1) - speed) / (aspeed);
        }
        //delay 
        if (createDis > nextCreateDis)
        {
            // Adds the previous block's extra travel time so the new one arrives about newDelay
            // after it: previous 3 s, new 2 s and newDelay 1 s give a delay of 2, arriving at 4 s.
            newInfoBlock._delayTime = createDis - nextCreateDis + newDelay;
        }
        else {
            newInfoBlock._delayTime = newDelay;
        }

        return newInfoBlock;
    }

    public void stopAllBlock() {
        GameObject nObj = getFinalBlock();
        // Stops moving blocks from the newest back, ending at the first one not in EBS_MOVE.
        while (nObj != null) {
            block nBlock = nObj.GetComponent<block>();
            if (nBlock == null) {
                break;
            }
            if (nBlock._state != E_BLOCK_STATUS.EBS_MOVE) {
                break;
            }
            nBlock.enterState(E_BLOCK_STATUS.EBS_STOP);
            nObj = nBlock._lastBlock;
        }
    }

    /// <summary>
    /// Returns the _nextBlock of the newest non-moving block, which is the oldest of the trailing
    /// moving run; null when the walk runs off the chain without finding one.
    /// </summary>
    public GameObject findFirstMoveBlock() {
        GameObject nObj = getFinalBlock();
        while (nObj != null)
        {
            block nBlock = nObj.GetComponent<block>();
            if (nBlock == null)
            {
                break;
            }
            if (nBlock._state != E_BLOCK_STATUS.EBS_MOVE)
            {
                return nBlock._nextBlock;
            }
            nObj = nBlock._lastBlock;
        }
        return null;
    }

    public void setScene(int nID) {
        _curInfoScene = gameManager._infoSceneLst.getInfoSceneByID(nID);
        if (_curInfoScene != null)
        {
            // An unknown ID leaves _curInfoScene null and the old sprites loaded.
            loadAllBlocks(_curInfoScene._sPathRes, _curInfoScene._nCountBlock);
        }
    }

    public void createLine(int nIndex, string sTitle = "") {
        GameObject objLine = (GameObject)Instantiate(_line);
        line scriptLine = objLine.GetComponent<line>();
        scriptLine._nHeight = nIndex;
        scriptLine._sTitle = sTitle;
        objLine.transform.SetParent(transform);
        _listObjLine.Add(scriptLine);
    }

    public void clearLine() {
        _listObjLine.Clear();
    }

    public bool checkLine(int nIndex = -1) {
        if (_listObjLine.Count == 0) {
            return false;
        }

        // -1 triggers and drops every line; otherwise only the first line at that height is
        // triggered and removed, and returning right away keeps the foreach valid after Remove.
        if (nIndex == -1)
        {
            foreach (line scriptLine in _listObjLine)
            {
                scriptLine.playReach();
            }
            clearLine();
            return true;
        }
        else {
            foreach (line scriptLine in _listObjLine)
            {
                if (scriptLine._nHeight == nIndex)
                {
                    scriptLine.playReach();
                    _listObjLine.Remove(scriptLine);
                    return true;
                }
            }
            return false;
        }
    }

    private void loadAllBlocks(string sPathRes, int nNum) {
        _listSprite.Clear();
        for (int i = 1; i <= nNum; ++i)
        {
            // With the INFO_SCENE defaults the first path is scene/scene1/block/block1.
            string sPath = sPathRes + "block/block" + i;
            Sprite sp = Resources.Load<Sprite>(sPath);
            _listSprite.Add(sp);
        }
    }
}
