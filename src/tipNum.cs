/*
 * A single floating digit. show places it 3 units above the given point at half size and half
 * alpha and sends it upward at 2 units per second. It fades out over 0.5 s after a 1 s delay and
 * is destroyed after 2 s.
 */
using UnityEngine;

public class tipNum : MonoBehaviour
{
	SpriteRenderer		_sr;

	Vector3				_posDest;

	Rigidbody2D			_rb;

	void Awake( )
	{
		_sr = gameObject.GetComponent< SpriteRenderer >( );
		_rb = gameObject.GetComponent< Rigidbody2D >( );
	}

	void Start( )
	{
	
	}
	
	/// <summary>
	/// Rightward speed decays by 5 per second while upward speed grows by 5 per second. Once x
	/// speed reaches 0 or below, it is pinned at 0.
	/// </summary>
	void Update( )
	{
		if ( _rb != null )
		{
			if ( _rb.velocity.x <= 0.0f )
			{
				_rb.velocity = new Vector2( 0.0f, _rb.velocity.y );
			}
			else
			{
				_rb.velocity = new Vector2( _rb.velocity.x - ( 5.0f * Time.deltaTime ), _rb.velocity.y + 5.0f * Time.deltaTime );
			}
		}
	}


	public void setSprite( Sprite spr )
	{
		_sr.sprite = spr;
	}

	public void setDestPosition( Vector3 position )
	{
		_posDest = position;
	}


	public void show( Vector3 position )
	{
		gameObject.SetActive( true );

		// 方向只能向上
		transform.position = new Vector3( position.x, position.y + 3.0f, position.z );

		_sr.material.color = new Color( 1.0f, 1.0f, 1.0f, 0.5f );

		gameObject.transform.localScale = new Vector3( 0.5f, 0.5f, 0.5f );

		_rb.velocity = new Vector2( 0.0f, 2.0f );

		// 变淡消失
		iTween.FadeTo( gameObject, iTween.Hash( "alpha", 0, "time", 0.5f, "delay", 1.0f ) );

		Invoke( "killSelf", 2.0f );
	}


	void killSelf( )
	{
		Destroy( gameObject );
	}
}
