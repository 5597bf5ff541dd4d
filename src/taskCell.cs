/*
 * A mission-selection button that stores its mission id and type and, when pressed, asks
 * gameManager to switch to that mission. Passed missions show the pass icon at full opacity, and
 * the rest are drawn at half alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class taskCell : MonoBehaviour
{
	public Text			_textNum;

	public Image		_imgPass;

	public Button		_btnSelected;
	
	[HideInInspector]
	public int		_nID;

	[HideInInspector]
	public int		_nTypeMission;



	void Start( )
	{
		
	}
	
	void Update( )
	{
	
	}


	public void onBtnSelected( )
	{
		gameManager.changeToMission( _nTypeMission, _nID );
	}


	public void setID( int nID )
	{
		_nID = nID;

		_textNum.text = "" + nID;
	}

	public void setMissionType( int type )
	{
		_nTypeMission = type;
	}

	public void setPass( bool bPass )
	{
		_imgPass.gameObject.SetActive( bPass );

		if ( bPass )
		{
			_btnSelected.GetComponent< Image >( ).color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		}
		else
		{
			_btnSelected.GetComponent< Image >( ).color = new Color( 1.0f, 1.0f, 1.0f, 0.5f );
		}
	}

	public void setBtnEnable( bool bEnable )
	{
		_btnSelected.enabled = bEnable;
	}
}
