/// <summary>
/// Two states a block can be in: EBS_MOVE or EBS_STOP.
/// </summary>
public enum E_BLOCK_STATUS
{
    EBS_MOVE,
    EBS_STOP
}
