using UnityEngine;
using UnityEngine.UI;

// 翻页小圆点
public class imgDot : MonoBehaviour
{
	// The current page's dot is opaque, the others half transparent.
	public void setSelected( bool bSelected )
	{
		GetComponent< Image >( ).color = new Color( 1.0f, 1.0f, 1.0f, bSelected ? 1.0f : 0.5f );
	}
}
