/// <summary>
/// None is 0; the other values name driving, countdown, racing and photo modes.
/// </summary>
public enum GameState
{
    None,
    DriveToRace,
    CountdownToRace,
    Race,
    DriveFromRace,
    DriveToPaint,
    DriveFromPaint,
    DriveToDyno,
    DriveFromDyno,
    PhotoMode
}
