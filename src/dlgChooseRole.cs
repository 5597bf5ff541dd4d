/*
 * Role selection screen with one roleCell per role entry, stored in _dicRoleCell by role ID. After
 * building, setContentPos scrolls the list so the focused cell is in view. Each time the panel is
 * enabled, every cell is refreshed through revertShow, and the tip dot is hidden. setFocus moves
 * the single highlight. onClose sets the game state to EGS_GAME and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 选择角色界面
/// </summary>
public class dlgChooseRole : MonoBehaviour
{
    public ScrollRect _scroll;
    public GameObject _preRoleCell;

    /// <summary>
    /// Keyed by INFO_ROLE._nID, so two roles with the same ID would make Add throw during
    /// createScroll.
    /// </summary>
    Dictionary<int, roleCell> _dicRoleCell;  // 角色单元格
    roleCell _focusRoleCell;  // 当前选中的角色

    #region Function

    public void init()
    {
        createScroll();
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void OnEnable()
    {
        updateScroll();
        gameManager.showTipDot(false);
    }

    public void onBtnBack()
    {
        onClose();

        gameManager.showAdsInterstitial();
    }

    public void onClose()
    {
        gameManager._state = E_GAME_STATUS.EGS_GAME;
        gameObject.SetActive(false);
    }

    public void setFocus(int nIDRole)
    {
        if (_dicRoleCell == null)
        {
            return;
        }

        // An ID missing from the dictionary throws KeyNotFoundException here; the null check only
        // catches a stored null.
        roleCell role = _dicRoleCell[nIDRole];
        if (role == null)
        {
            return;
        }

        // The previous highlight is cleared first, so at most one cell is focused.
        if (_focusRoleCell)
        {
            _focusRoleCell.setFocus(false);
        }

        _focusRoleCell = role;
        _focusRoleCell.setFocus(true);
    }

    #endregion

    #region Scroll


    void createScroll()
    {
        _dicRoleCell = new Dictionary<int, roleCell>();

        for (int i = 0; i < gameManager._infoRoleLst._listRole.Count; i++)
        {
            GameObject obj = Instantiate(_preRoleCell, Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.SetParent(_scroll.content.transform);

            roleCell cell = obj.gameObject.GetComponent<roleCell>();

            INFO_ROLE info = gameManager._infoRoleLst.getInfoRoleByIndex(i);

            cell.setRoleInfo(info);

            _dicRoleCell.Add(info._nID, cell);
        }


        // setContentPos runs 0.03 s later, not at once, so it reads cell positions only after that
        // delay.
        Invoke("setContentPos", 0.03f);
    }

    /// <summary>
    /// Destroy only takes effect at the end of the frame, so DetachChildren empties the content
    /// immediately; the dictionary is cleared to match.
    /// </summary>
    void clearScroll()
    {
        for (int i = 0; i < _scroll.content.gameObject.transform.childCount; i++)
        {
            Destroy(_scroll.content.gameObject.transform.GetChild(i).gameObject);
        }

        _scroll.content.DetachChildren();


        _dicRoleCell.Clear();
    }

    void updateScroll()
    {
        if (_dicRoleCell == null)
        {
            return;
        }

        foreach (var kvp in _dicRoleCell)
        {
            roleCell cell = kvp.Value;

            cell.revertShow();
        }
    }

    /// <summary>
    /// Content y is the negated y of the focused cell, minus 360 when it is over 360. E.g. a cell
    /// at -500 gives 140, a cell at -200 gives 200, and with no focus the list returns to 0.
    /// </summary>
    void setContentPos()
    {
        float fRefreshPosY = 0.0f;
        if (_focusRoleCell != null)
        {
            fRefreshPosY = -_focusRoleCell.transform.localPosition.y;


            if (fRefreshPosY > 360)
            {
                fRefreshPosY -= 360;
            }


            _scroll.content.localPosition = new Vector3(_scroll.content.localPosition.x, fRefreshPosY, 0.0f);
        }

        _scroll.content.localPosition = new Vector3(_scroll.content.localPosition.x, fRefreshPosY, 0.0f);
    }




    #endregion




    void enter()
    {

    }
    void leave()
    {

    }

}
