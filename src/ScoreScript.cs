/*
 * Keeps one running score shared by every instance through a static field.
 */
using UnityEngine;

public class ScoreScript : MonoBehaviour
{
    public static int scoreValue = 0;
}
