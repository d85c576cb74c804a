/*
 * Carries a shot's horizontal direction, set by setDir, and a doNotHit tag.
 */
using UnityEngine;

public class ShotScript : MonoBehaviour
{
    // directional integer, -1 == left, 1 == right
    public int dirInt;
    public string doNotHit;

    public void setDir(int dir)
    {
        dirInt = dir;
    }
}
