// Stand-in for the Mathfx helper script, not among the game's files: Hermite (smooth-step)
// interpolation from start to end.
using UnityEngine;

public static class Mathfx
{
    public static float Hermite(float start, float end, float value)
    {
        return start + (end - start) * value * value * (3f - 2f * value);
    }
}
