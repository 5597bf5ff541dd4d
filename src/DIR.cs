/*
 * Horizontal direction with two values, LEFT and RIGHT, implicitly numbered 0 and 1.
 */
using UnityEngine;

public enum DIR
{
    LEFT,
    RIGHT
}
