using UnityEngine;

public class Statics {

    /// <summary>
    /// Quintic ease-in from start by change over duration, so time = duration returns
    /// start + change.
    /// </summary>
    public static Vector3 Ease_In_Quintic(float time, float duration, Vector3 start, Vector3 change) {
        time /= duration;
        return change * time * time * time * time * time + start;
    }
}
