using UnityEngine;

public class Statics {

    /// <summary>
    /// Quintic ease-in: t is divided by duration b, c is the start and d the change, so t = b
    /// returns c + d.
    /// </summary>
    public static Vector3 Ease_In_Quintic(float t, float b, Vector3 c, Vector3 d) {
        t /= b;
        return d * t * t * t * t * t + c;
    }
}
