/*
 * Places a titled target line on a block row; playReach plays the firework sound and the win
 * effect there.
 */
using UnityEngine;
using UnityEngine.UI;

// 目标线
public class line : MonoBehaviour
{
	public Text			_textTitle;

	[HideInInspector]
	public int			_nHeight;		// 块的行数

	[HideInInspector]
	public string		_sTitle;

	/// <summary>
	/// Row _nHeight 3 gives y = 2 × 1.0 + 0.5 = 2.5. Both fields are read only here, so later
	/// changes neither move nor retitle the line.
	/// </summary>
	void Start( )
	{
		// Sits on the top of block row _nHeight.
		transform.localPosition = new Vector3( 0.0f, ( _nHeight - 1 ) * GLOBAL.BLOCK_HEIGHT + GLOBAL.BLOCK_HEIGHT / 2, transform.localPosition.z );

		_textTitle.text = _sTitle;
	}

	public void playReach( )
	{
		gameManager._scriptAudioManager.playFirework( );
		gameManager._scriptEffectManager.playEffectWin( transform.position );
	}
}
