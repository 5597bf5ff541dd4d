/*
 * Spawns floating digit tips. Start loads sprites for the digits 0 to 9. showTipNum creates a
 * tipNum from the prefab, parents it to the target when one is set, and passes on the stored
 * destination and the digit sprite.
 */
using UnityEngine;
using System.Collections;


public class tipManager : MonoBehaviour
{
	public GameObject		_preTipNum;		// 每个跳跃数字示意

	public GameObject		_objTarget;		// 计数 目标


	Vector3					_vecDestPos;


	private ArrayList			_listSpriteNum;		// 数字图片




	void Start( )
	{
		_listSpriteNum = new ArrayList( );

		for ( int n = 0; n < 10; n ++ )
		{
			Sprite	spr = Resources.Load< Sprite >( "Sprite/num/" + n );

			_listSpriteNum.Add( spr );
		}

	}
	
	void Update( )
	{
	
	}


	public void setDestPos( Vector3 position )
	{
		_vecDestPos = position;
	}
	
	public void setTarget( GameObject objTarget )
	{
		_objTarget = objTarget;
	}


	public void showTipNum( int nNum, Vector3 position )
	{
		// Zero or negative counts show nothing, and values above 9 show 9, so 12 displays as 9.
		if ( nNum <= 0 )
			return;

		if ( nNum > 9 )
		{
			nNum = 9;
		}


		Sprite		spr = _listSpriteNum[ nNum ] as Sprite;

		GameObject		objTip = GameObject.Instantiate( _preTipNum );

		if ( _objTarget != null )
		{
			objTip.transform.SetParent( _objTarget.transform );
		}

		objTip.transform.localPosition = Vector3.zero;

		tipNum	trptipNum = objTip.GetComponent< tipNum >( );

		trptipNum.setDestPosition( _vecDestPos );
		trptipNum.setSprite( spr );
		trptipNum.show( position );
	}
}
