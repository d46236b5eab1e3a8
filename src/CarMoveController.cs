using DG.Tweening;
using UnityEngine;

/// <summary>
/// Drives the car along the path GameController switches on (GameController's path objects; the
/// children of a path object are its points, in order) and sets the game's next state at the
/// path's end.
/// </summary>
public class CarMoveController : MonoBehaviour
{
    private static CarMoveController _instance;
    public static CarMoveController Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<CarMoveController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Units per second now; 0 while parked.
    /// </summary>
    public float speed;
    /// <summary>
    /// Top speed is baseSpeed times Part.totalSpeedBonus, but never above maxSpeed.
    /// </summary>
    public float maxSpeed = 300f;
    public float baseSpeed = 100f;
    public float acceleration = 50f;
    /// <summary>
    /// Braking before a path's end never slows the car below this, so it always arrives.
    /// </summary>
    public float minSpeed = 10f;
    /// <summary>
    /// A turn at a point sharper than this many degrees plays the cornering particles.
    /// </summary>
    public float cornerAngle = 30f;
    /// <summary>
    /// Degrees per second the paint shop's turntable turns the car.
    /// </summary>
    public float turntableSpeed = 30f;
    public Transform[] wheels = new Transform[0];

    /// <summary>
    /// Stop when parked or a path has just been set; entering Accelerate plays the acceleration
    /// particles.
    /// </summary>
    public AccelerationState accelerationState = AccelerationState.Stop;
    /// <summary>
    /// True while the car drives back from the race, the paint shop or the dyno.
    /// </summary>
    public bool gettingBack;

    private ActivePath _activePath;
    private Vector3[] points;
    private int target;
    private float raceDistance;
    private bool rotating;
    private Vector3 parkedRotation;

    /// <summary>
    /// Setting a path starts following it from its first point.
    /// </summary>
    public ActivePath activePath
    {
        get { return _activePath; }
        set
        {
            _activePath = value;
            GameController game = GameController.Instance;
            // In ActivePath's order.
            GameObject[] paths = { null, game.driveToRacetrackPath, game.racePath, game.driveFromRacetrackPath,
                game.driveToPaintPath, game.driveFromPaintPath, game.driveToDynoPath, game.driveFromDynoPath };
            points = Points(paths[(int)value]);
            target = 0;
            rotating = false;
            accelerationState = AccelerationState.Stop;
            gettingBack = value == ActivePath.DriveFromRacePath || value == ActivePath.DriveFromPaintPath || value == ActivePath.DriveFromDynoPath;
            if (value == ActivePath.RacePath)
                raceDistance = 0;
        }
    }

    /// <summary>
    /// Distance travelled along the race path since its first point (the full length once the race
    /// is over).
    /// </summary>
    public float GetRaceDistance()
    {
        return raceDistance;
    }

    /// <summary>
    /// The point at this distance along the race path, from its first point; its last point beyond
    /// its end.
    /// </summary>
    public Vector3 GetRacePosition(float distance)
    {
        Vector3[] race = Points(GameController.Instance.racePath);
        for (int i = 1; i < race.Length; i++)
        {
            float length = (race[i] - race[i - 1]).magnitude;
            if (distance < length)
                return Vector3.Lerp(race[i - 1], race[i], distance / length);
            distance -= length;
        }
        return race[race.Length - 1];
    }

    public void StopRotating()
    {
        rotating = false;
    }

    /// <summary>
    /// Turns the car back to the heading it arrived at the paint shop with.
    /// </summary>
    public void RotateBack(float duration)
    {
        transform.DORotate(parkedRotation, duration);
    }

    public void SpinWheels(float speed)
    {
        foreach (Transform wheel in wheels)
            wheel.Rotate(new Vector3(speed * Time.deltaTime * 90f, 0, 0));
    }

    private void Update()
    {
        if (rotating)
            transform.Rotate(new Vector3(0, turntableSpeed * Time.deltaTime, 0));
        if (points == null)
            return;

        float left = 0;
        Vector3 from = transform.position;
        for (int i = target; i < points.Length; i++)
        {
            left += (points[i] - from).magnitude;
            from = points[i];
        }
        // Brakes once the braking distance reaches the path's end, and keeps braking until there.
        float top = Mathf.Min(baseSpeed * Part.totalSpeedBonus, maxSpeed);
        AccelerationState state = accelerationState == AccelerationState.Decelerate || left <= speed * speed / (2 * acceleration)
            ? AccelerationState.Decelerate : speed < top ? AccelerationState.Accelerate : AccelerationState.ConstantSpeed;
        if (state == AccelerationState.Accelerate && accelerationState != AccelerationState.Accelerate)
        {
            ParticlesController.Instance.PlayCarAccelerationParticles();
            ParticlesController.Instance.PlayExhaustAccelerationParticles();
        }
        accelerationState = state;
        speed = state == AccelerationState.Decelerate ? Mathf.Max(speed - acceleration * Time.deltaTime, minSpeed)
            : Mathf.Min(speed + acceleration * Time.deltaTime, top);
        Move(speed * Time.deltaTime);
    }

    private void Move(float step)
    {
        for (; target < points.Length; target++)
        {
            Vector3 to = points[target] - transform.position;
            float distance = to.magnitude;
            if (distance > step)
            {
                transform.position += to * (step / distance);
                transform.LookAt(points[target]);
                CountRace(step);
                return;
            }
            transform.position = points[target];
            step -= distance;
            CountRace(distance);
            if (target > 0 && target + 1 < points.Length)
                Corner(points[target] - points[target - 1], points[target + 1] - points[target]);
        }
        EndOfPath();
    }

    /// <summary>
    /// Race distance counts from the race path's first point on.
    /// </summary>
    private void CountRace(float distance)
    {
        if (_activePath == ActivePath.RacePath && target > 0)
            raceDistance += distance;
    }

    private void Corner(Vector3 before, Vector3 after)
    {
        // The sign of the cross product's y tells the side: below 0 is a left turn.
        if (Vector3.Angle(before, after) > cornerAngle)
            ParticlesController.Instance.PlayCarCorneringParticles(before.z * after.x - before.x * after.z < 0);
    }

    private void EndOfPath()
    {
        ActivePath ended = _activePath;
        activePath = ActivePath.None;
        speed = 0;
        GameController game = GameController.Instance;
        switch (ended)
        {
            case ActivePath.DriveToRacetrackPath:
                game.gameState = GameState.CountdownToRace;
                break;
            case ActivePath.RacePath:
                game.StopTimer();
                game.gameState = GameState.DriveFromRace;
                break;
            case ActivePath.DriveToPaintPath:
                // Parked on the paint shop's turntable.
                parkedRotation = transform.eulerAngles;
                rotating = true;
                game.gameState = GameState.PhotoMode;
                break;
            case ActivePath.DriveToDynoPath:
                // Parked on the dyno's rollers.
                break;
            default:
                game.gameState = GameState.None;
                break;
        }
    }

    private static Vector3[] Points(GameObject path)
    {
        if (path == null)
            return null;
        Vector3[] result = new Vector3[path.transform.childCount];
        for (int i = 0; i < result.Length; i++)
            result[i] = path.transform.GetChild(i).position;
        return result;
    }
}
