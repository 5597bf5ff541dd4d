/*
 * Achievement kinds numbered from 1: score, jumps, login streak, missions, perfect jumps.
 */
using UnityEngine;

public enum ACHIEVEMENT_TYPE
{
    GAME_SCORE = 1,
    JUMP_COUNT = 2,
    CONTINUE_LOGIN = 3,  // 当前帐号连续登陆天数
    MISSION_PASS = 4,  // 成就内任务完成数量
    PERFECT_JUMP = 5,  // 累积次无踩边掉落
}
