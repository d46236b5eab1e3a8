/// <summary>
/// None is 0, so an unset field reads as None; the other seven values name race, paint and dyno
/// routes.
/// </summary>
public enum ActivePath
{
    None,
    DriveToRacetrackPath,
    RacePath,
    DriveFromRacePath,
    DriveToPaintPath,
    DriveFromPaintPath,
    DriveToDynoPath,
    DriveFromDynoPath
}
