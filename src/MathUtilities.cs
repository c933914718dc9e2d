/*
 * Small numeric helpers: squaring and a random sign.
 */
using UnityEngine;

public static class MathUtilities
{
    public static float Square(float a)
    {
        return a * a;
    } 
    public static int GetRandomSign()
    {
        // The int Range excludes 2, giving 0 or 1, which maps to -1 or 1.
        return Random.Range(0, 2) * 2 - 1;
    }
}
