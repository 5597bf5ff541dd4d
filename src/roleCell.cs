/*
 * Shows one character slot in the character-choice dialog. setRoleInfo fills it from a role
 * record: icon, click handler, locked or collected look and unlock-condition text. For a locked
 * role it also registers processUnLock with the achievement manager, so the cell updates itself,
 * saves and shows the tip dot once the condition is met. setFocus swaps the highlight sprite, and
 * the detail button and image toggle the condition panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class roleCell : MonoBehaviour
{
	public Button		_btnRole;

	public Button		_btnDetail;

	public Image		_imgDetail;

	public Image		_imgRole;

	public Button		_btnOK;

	public Text			_textCondition;			// 解锁条件 单纯文本

	public Text			_textConditionValue;	// 解锁条件 值 文本


	private string		_sPathGreen = "UI/ChooseRole/role_cell";
	private string		_sPathYellow = "UI/ChooseRole/focus";
	
	private Sprite		_spriteGreen;
	private Sprite		_spriteYellow;


	public bool				_bFocus = false;            // 当前是否选中

	private INFO_ROLE		_infoRole;		// 角色信息

	void Awake( )
	{
		_spriteGreen = Resources.Load< Sprite >( _sPathGreen );
		_spriteYellow= Resources.Load< Sprite >( _sPathYellow );
	}

	void Start( )
	{

	}
	
	void Update( )
	{
	
	}




	public void setIcon( string sImgRes )
	{
		_imgRole.sprite = Resources.Load< Sprite >( sImgRes );
	}

	/// <summary>
	/// Tints the button's image and those of its direct children only; deeper descendants keep
	/// their colour.
	/// </summary>
	public void setAlpha( float alpha )
	{
		_btnRole.gameObject.GetComponent< Image >( ).color = new Color( 1.0f, 1.0f, 1.0f, alpha );

		for ( int n = 0; n < _btnRole.transform.childCount; n ++ )
		{
			Transform	trans = _btnRole.transform.GetChild( n );

			if ( trans )
			{
				trans.gameObject.GetComponent< Image >( ).color = new Color( 1.0f, 1.0f, 1.0f, alpha );
			}
		}
	}

	/// <summary>
	/// A locked role gets a disabled button at half alpha and shows the detail button. In both
	/// cases the detail image starts hidden.
	/// </summary>
	public void setCollected( bool bCollect )
	{
		_btnRole.enabled = bCollect;

		if ( bCollect )
		{
			setAlpha( 1.0f );

			_btnDetail.gameObject.SetActive( false );
			_imgDetail.gameObject.SetActive( false );
		}
		else
		{
			setAlpha( 0.5f );

			_btnDetail.gameObject.SetActive( true );
			_imgDetail.gameObject.SetActive( false );
		}
	}



	public void setRoleInfo( INFO_ROLE infoRole )
	{
		_infoRole = infoRole;

		setIcon( _infoRole._sPathRes + "icon" );

		//role主要信息
		_btnRole.onClick.AddListener(()=>{

			// 若原来就选中，再单击则退出界面
			if ( _bFocus )
			{
				gameManager._canvas_DlgChooseRole.gameObject.GetComponent< dlgChooseRole >( ).onClose( );
			}
			else
			{
				// Clicking a cell that is not focused selects this role and saves straight away.
				gameManager.setRole( infoRole._nID );

				gameData.writeSave( );

				gameManager._scriptAudioManager.playClick( );
			}

		});

		setCollected( _infoRole._bCollect );

		_textCondition.text = _infoRole._sCollectConditionName;



		// The condition value is read according to its type. For MISSION_PASS it is a mission
		// type, shown as that stage's name. For CONTINUE_LOGIN it is a count, shown as, for
		// example, 3 day. Otherwise the number itself is shown.
		ACHIEVEMENT_TYPE	type = ( ACHIEVEMENT_TYPE ) _infoRole._nCollectConditionType;

		if ( type == ACHIEVEMENT_TYPE.MISSION_PASS )
		{
			int					nMissionType = _infoRole._nCollectConditionValue;

			INFO_STAGE		infoStage = gameManager._infoStageLst.getInfoStageByMissionType( nMissionType );

			_textConditionValue.text = infoStage._sName;
		}
		else if ( type == ACHIEVEMENT_TYPE.CONTINUE_LOGIN )
		{
			_textConditionValue.text = string.Format( "{0} day", _infoRole._nCollectConditionValue );
		}
		else
		{
			_textConditionValue.text = _infoRole._nCollectConditionValue.ToString( );
		}


		// 若没收集到，注册解锁 监听
		if ( !_infoRole._bCollect )
		{
			// Only locked roles register, so collected roles never receive unlock callbacks.
			callback	cb = new callback( processUnLock );

			gameManager._scriptAchievementManager.registerNotify( _infoRole._nCollectConditionType, _infoRole._nCollectConditionValue, cb );
		}
	}


	// 解锁实现的处理
	public void processUnLock( )
	{
		_infoRole._bCollect = true;

		print( "角色解锁成功 : " + _infoRole._nID );

		setCollected( true );

		gameData.writeSave( );

		// 显示提示小红点
		gameManager.showTipDot( true );
	}




	/// <summary>
	/// Focus changes only the background sprite; the click handler reads _bFocus to close the
	/// dialog on a second click.
	/// </summary>
	public void setFocus( bool bFocus )
	{
		_bFocus = bFocus;

		if ( bFocus )
		{
			_btnRole.gameObject.GetComponent< Image >().sprite = _spriteYellow;
		}
		else
		{
			_btnRole.gameObject.GetComponent< Image >().sprite = _spriteGreen;
		}
	}






	public void onBtnDetail( )
	{
		_btnDetail.gameObject.SetActive( false );
		_imgDetail.gameObject.SetActive( true );

		gameManager._scriptAudioManager.playClick( );
	}

	public void onBtnOK( )
	{
		_btnDetail.gameObject.SetActive( true );
		_imgDetail.gameObject.SetActive( false );

		gameManager._scriptAudioManager.playClick( );
	}





	// 恢复 没有解锁
	public void revertShow( )
	{
		// Re-reads the collected flag, returning the cell to its recorded state.
		setCollected( _infoRole._bCollect );
	}

}
