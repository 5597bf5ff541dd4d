/*
 * Mission selection screen that builds one scroll page of task cells per stage type, plus a row of
 * page dots. A swipe of more than 50 pixels or an arrow button calls setScoll. setScoll clamps the
 * page index, toggles the arrows and tweens one shared parent node sideways. About 0.4 s later,
 * setScrollResult updates the title, the highlighted dot and the scene. updateScroll marks each
 * cell passed, playable or locked from its stage's pass count. init must run before onOpen,
 * because onOpen reads the first two entries of _listScroll.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using Umeng;

/// <summary>
/// 选择关卡界面
/// </summary>
public class dlgChooseMission : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned once per stage type by createScroll; each clone becomes one page.
    /// </summary>
    public ScrollRect _preScroll;
    /// <summary>
    /// Prefab for one task cell; it must carry a taskCell component, because its return is used
    /// without a null check.
    /// </summary>
    public GameObject _preCell;

    /// <summary>
    /// Dot prefab cloned once per stage; setPageDot highlights it only if it has an imgDot
    /// component.
    /// </summary>
    public Image _preDot;

    public Image _imgTitle;

    public Button _btnArrowLeft;
    public Button _btnArrowRight;

    public GameObject _objPageDot;

    Dictionary<int, taskCell> _dicCell;  // 任务单元格

    roleCell _focusCell;  // 当前选中的角色


    /// <summary>
    /// Runtime-created parent of every page; moving this single node is what scrolls between pages.
    /// </summary>
    GameObject _objScrollNode;
    /// <summary>
    /// Zero-based index of the page in view; onClose resets it so the screen reopens on the first
    /// page.
    /// </summary>
    int _nIndexFocusScroll;

    /// <summary>
    /// Local x spacing used to lay the pages out, and the fallback tween distance when onOpen
    /// cannot measure one.
    /// </summary>
    int _nDistanceScroll = 720;
    /// <summary>
    /// World-space spacing between two pages, measured in onOpen and multiplied by the page index
    /// to get the tween target.
    /// </summary>
    float _fDistance;

    ArrayList _listImgDot;

    /// <summary>
    /// Pages in creation order; _dicScroll maps each stage type to its cells, ordered by cell ID.
    /// </summary>
    ArrayList _listScroll;
    Dictionary<int, ArrayList> _dicScroll;

    /// <summary>
    /// World position of the scroll node at creation, which is where page 0 sits.
    /// </summary>
    Vector3 _vecPosSrollNode;

    float _posXMouseBtnDown;

    #region Function

    public void init()
    {
        createScroll();

        createPageDot();
    }

    void Start()
    {
    }

    void Update()
    {
        // Swipe detection compares the press and release x; e.g. press at 300 and release at 400
        // is a 100-pixel right swipe, so the previous page is shown. A move of exactly 50 pixels
        // does nothing.
        if (Input.GetMouseButtonDown(0))
        {
            _posXMouseBtnDown = Input.mousePosition.x;
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (Input.mousePosition.x - _posXMouseBtnDown > 50)
            {
                setScoll(_nIndexFocusScroll - 1);
            }
            else if (_posXMouseBtnDown - Input.mousePosition.x > 50)
            {
                setScoll(_nIndexFocusScroll + 1);
            }
        }
    }

    public void onBtnBack()
    {
        onClose();

        gameManager.showAdsInterstitial();
    }

    /// <summary>
    /// Requires at least two pages, because it indexes _listScroll[0] and [1].
    /// </summary>
    public void onOpen()
    {
        gameObject.SetActive(true);


        ScrollRect first = _listScroll[0] as ScrollRect;
        ScrollRect second = _listScroll[1] as ScrollRect;
        if (first && second)
        {
            // Spacing is measured in world space so the tween, which moves in world x, matches the
            // laid-out pages at any canvas scale.
            _fDistance = second.gameObject.transform.position.x - first.gameObject.transform.position.x;
            _fDistance = Mathf.Abs(_fDistance);
        }
        else
        {
            _fDistance = _nDistanceScroll;
        }


        // Re-applying the current index resets the arrows and the node position; the index is
        // unchanged, so no slide sound plays.
        setScoll(_nIndexFocusScroll);
        // Called directly so the title, dot and scene are correct at once, not only after the 0.4
        // s delay that setScoll schedules.
        setScrollResult();


        updateScroll();

        enter();
    }

    public void onClose()
    {
        leave();

        _nIndexFocusScroll = 0;

        gameManager.changeToLogin();
    }

    public void onBtnArrowLeft()
    {
        setScoll(_nIndexFocusScroll - 1);
    }

    public void onBtnArrowRight()
    {
        setScoll(_nIndexFocusScroll + 1);
    }

    /// <summary>
    /// With _nPassCount 2 and five cells, cells 0 and 1 are passed and clickable, cell 2 is the
    /// next playable one, and cells 3 and 4 are locked.
    /// </summary>
    public void updateScroll()
    {
        if (_dicScroll == null)
        {


            return;
        }

        foreach (var kvp in _dicScroll)
        {
            // 获得角色列表
            int nType = kvp.Key;

            // 获得关卡信息
            INFO_STAGE info = gameManager._infoStageLst.getInfoStageByMissionType(nType);

            ArrayList list = kvp.Value;
            for (int i = 0; i < list.Count; i++)
            {
                taskCell cell = list[i] as taskCell;

                if ((i + 1) <= info._nPassCount)
                {
                    cell.setPass(true);
                    cell.setBtnEnable(true);
                }
                else if (i == info._nPassCount)
                {
                    cell.setBtnEnable(true);
                    cell.setPass(false);
                }
                else
                {
                    cell.setBtnEnable(false);
                    cell.setPass(false);
                }
            }
        }
    }

    #endregion

    #region Scroll

    /// <summary>
    /// Stage types are taken as 1 to the stage count. A type with no stage info is skipped, but
    /// idxRoles still advances, so its slot stays empty in the layout.
    /// </summary>
    void createScroll()
    {
        _nIndexFocusScroll = 0;

        _objScrollNode = new GameObject();
        _objScrollNode.transform.SetParent(transform);
        _objScrollNode.transform.localPosition = Vector3.zero;

        _vecPosSrollNode = _objScrollNode.transform.position;

        _dicScroll = new Dictionary<int, ArrayList>();

        _listScroll = new ArrayList();

        for (int idxRoles = 0; idxRoles < gameManager._infoStageLst._listStage.Count; ++idxRoles)
        {
            int nType = idxRoles + 1;

            INFO_STAGE info = gameManager._infoStageLst.getInfoStageByMissionType(nType);
            if (info == null)
            {
                continue;
            }

            // scroll
            ScrollRect scroll = Instantiate(_preScroll, Vector3.zero, Quaternion.identity) as ScrollRect;
            scroll.transform.SetParent(_objScrollNode.transform);
            // Pages sit _nDistanceScroll apart in local x; e.g. idxRoles 2 lands at x 1440.
            scroll.transform.localPosition = new Vector3((float)idxRoles * _nDistanceScroll, 0.0f, 0.0f);

            // cell list for dic
            ArrayList listCell = new ArrayList();

            // create cell
            for (int i = 0; i < info._nCount; i++)
            {
                GameObject objCell = Instantiate(_preCell, Vector3.zero, Quaternion.identity) as GameObject;
                objCell.transform.SetParent(scroll.content.transform);

                taskCell cell = objCell.gameObject.GetComponent<taskCell>();
                cell.setMissionType(nType);
                // Cell IDs start at 1, so the cell at list position i has ID i + 1.
                cell.setID(i + 1);

                listCell.Add(cell);
            }

            _listScroll.Add(scroll);
            // Keyed by the stage's own _type, which updateScroll then uses to look the stage up
            // again.
            _dicScroll.Add(info._type, listCell);
        }
    }

    void createPageDot()
    {
        _listImgDot = new ArrayList();

        int iCount = gameManager._infoStageLst._listStage.Count;

        int nDis = 50;
        for (int i = 0; i < iCount; i++)
        {
            Image img = Instantiate(_preDot, Vector3.zero, Quaternion.identity) as Image;
            img.transform.SetParent(_objPageDot.transform);
            // Dots sit nDis apart, centred on 0; with 3 dots they land at -50, 0 and 50.
            img.transform.localPosition = new Vector3((float)(i) * nDis - (iCount - 1) * nDis / 2, 0.0f, 0.0f);

            _listImgDot.Add(img);
        }
    }

    /// <summary>
    /// Clamps to the range 0 to stage count - 1 and hides the arrow at the reached end; e.g. with 3
    /// stages, index 5 becomes 2, and only the left arrow is shown.
    /// </summary>
    void setScoll(int nIndex)
    {
        if (nIndex <= 0)
        {
            nIndex = 0;

            _btnArrowLeft.gameObject.SetActive(false);
            _btnArrowRight.gameObject.SetActive(true);
        }
        else if (nIndex >= gameManager._infoStageLst._listStage.Count - 1)
        {
            nIndex = gameManager._infoStageLst._listStage.Count - 1;

            _btnArrowLeft.gameObject.SetActive(true);
            _btnArrowRight.gameObject.SetActive(false);
        }
        else
        {
            _btnArrowLeft.gameObject.SetActive(true);
            _btnArrowRight.gameObject.SetActive(true);
        }

        if (_nIndexFocusScroll != nIndex)
        {
            // The slide sound plays only when the page actually changes, so a clamped swipe at
            // either end is silent.
            gameManager._scriptAudioManager.playSlide();
        }

        _nIndexFocusScroll = nIndex;


        // move
        iTween.MoveTo(_objScrollNode, iTween.Hash("x", _vecPosSrollNode.x - _nIndexFocusScroll * _fDistance, "y", _vecPosSrollNode.y, "easeType", "easeInOutExpo", "time", 0.5f));
        // Set for 0.4 s, just before the 0.5 s tween ends, so the title and dot switch while the
        // page is still settling.
        Invoke("setScrollResult", 0.4f);
    }

    /// <summary>
    /// Looks the stage up by page position, not by type, and switches the scene to that stage's
    /// _nIDScene.
    /// </summary>
    void setScrollResult()
    {
        // set title
        setTitle(_nIndexFocusScroll);


        // set pagedot.
        setPageDot(_nIndexFocusScroll);

        // set map
        INFO_STAGE info = gameManager._infoStageLst.getInfoStageByIndex(_nIndexFocusScroll);
        if (info != null)
        {
            gameManager.setScene(info._nIDScene);
        }
    }




    #endregion


    #region UI

    void setTitle(int nIndex)
    {
        INFO_STAGE info = gameManager._infoStageLst.getInfoStageByIndex(nIndex);
        if (info == null)
        {
            return;
        }

        // SetNativeSize resizes the title image to the pixel size of the newly loaded sprite,
        // since titles can differ in size.
        _imgTitle.GetComponent<Image>().sprite = Resources.Load<Sprite>(info._sPathResName);
        _imgTitle.GetComponent<Image>().SetNativeSize();
    }

    /// <summary>
    /// Only the dot whose position equals nIndex is selected; all others are cleared.
    /// </summary>
    void setPageDot(int nIndex)
    {
        for (int i = 0; i < _listImgDot.Count; i++)
        {
            Image img = _listImgDot[i] as Image;

            imgDot dot = img.GetComponent<imgDot>();
            if (dot)
            {
                dot.setSelected(nIndex == i);
            }
        }
    }

    #endregion























    /// <summary>
    /// Empty hooks: onOpen calls enter last, and onClose calls leave first.
    /// </summary>
    void enter()
    {

    }
    void leave()
    {

    }

}
