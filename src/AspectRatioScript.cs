using UnityEngine;

public static class AspectRatioScript
{
    /// <summary>
    /// Reduces width:height by their greatest common divisor, so 1080x1920 gives (9, 16) and
    /// 720x1080 gives (2, 3).
    /// </summary>
    public static Vector2 GetAspectRatio(int width, int height)
    {
        int a = width, b = height;
        while (b != 0)
        {
            int rest = a % b;
            a = b;
            b = rest;
        }
        return new Vector2(width / a, height / a);
    }
}
