/// <summary>
/// Three states the role can be in: standing, jumping or ERS_BE_STRIKE.
/// </summary>
public enum E_ROLE_STATUS
{
    ERS_STAND,
    ERS_JUMP,
    ERS_BE_STRIKE
}
