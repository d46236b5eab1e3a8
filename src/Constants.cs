/// <summary>
/// Values shared across the game.
/// </summary>
public static class Constants {
    /// <summary>
    /// Height of the camera when the game starts, set by SaveController.Load.
    /// </summary>
    public static float START_CAMERA_HEIGHT;
}
