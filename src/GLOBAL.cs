// 全局常量
public class GLOBAL
{
	public const int	GROUND_EDGE = 5;					// 块的 x 范围 ±5
	public const int	NORMAL_BLOCK_DISTANCE = 5;			// 块从 ±5 滑向中线
	public const int	MAX_SCORE = 6;						// 一次落地最多得分 (六个连击音效)

	public const float	BLOCK_HEIGHT = 1.0f;				// 每行块的高度
	public const float	OFFSET_CAMERA = 2.0f;				// 镜头在最新块下方的距离

	// A jump of 8 under gravity 20 (halved below speed 5) rises about 2.2 rows and stays above the next
	// block's top for about a second.
	public const float	NORMAL_ROLE_JUMP_INIT_SPEED = 8.0f;
	public const float	NORMAL_GRAVITY = 20.0f;
	public const float	GRAVITY_CHANGE_V = 5.0f;
	public const float	GRAVITY_CHANGE_SCALE = 0.5f;
	public const float	GRAVITY_CHANGE_V2 = 0.0f;
	public const float	GRAVITY_CHANGE_SCALE2 = 0.0f;
}
