/// <summary>
/// EGS_GAME covers the menu and the endless run; the others are the mission and the two choosers.
/// </summary>
public enum E_GAME_STATUS
{
    EGS_GAME,
    EGS_MISSION,
    EGS_CHOOSE_ROLE,
    EGS_CHOOSE_MISSION
}
