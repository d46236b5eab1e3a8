/*
 * Keeps a fixed set of inactive traffic cars and releases them one at a time onto four lanes.
 * Awake builds the pool. Update counts a random cooldown down; each time it expires, Update takes
 * the first pooled car, places and rotates it at the current lane's spawn point, gives it a random
 * speed and activates it. It then moves on to the next lane.
 */
using System.Collections.Generic;
using UnityEngine;

public class PublicCarPoolController : MonoBehaviour
{
    private static PublicCarPoolController _instance;

    public GameObject parent;
    private List<PublicCarMoveScript> _pool;
    public int poolSize;
    public GameObject[] prefabs;

    public Vector3 spawnPositionTopRight;
    public Vector3 spawnPositionTopLeft;
    public Vector3 topRotation;

    public Vector3 spawnPositionBottomRight;
    public Vector3 spawnPositionBottomLeft;
    public Vector3 bottomRotation;

    public float cooldownMin;
    public float cooldownMax;

    public float speedMin;
    public float speedMax;

    private float cooldown;

    private Lanes _laneNumber;

    public static PublicCarPoolController Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<PublicCarPoolController>();
            }

            return _instance;
        }
    }

    public List<PublicCarMoveScript> Pool
    {
        get
        {
            return _pool;
        }
    }

    private Lanes LaneNumber
    {
        get
        {
            return _laneNumber;
        }
        set
        {
            // Values past BottomLeft wrap back to TopRight, so the increment in Update cycles
            // through the lanes in the enum's declared order.
            if (value > Lanes.BottomLeft)
            {
                _laneNumber = Lanes.TopRight;
            }
            else
            {
                _laneNumber = value;
            }
        }
    }

    void Awake()
    {
        _pool = new List<PublicCarMoveScript>();
        for (int i = 0; i < poolSize; i++)
        {
            // Prefabs are used in turn: with 3 prefabs and poolSize 7, the pool holds prefabs 0,
            // 1, 2, 0, 1, 2, 0. prefabs must not be empty, since the modulo would then divide by
            // zero.
            GameObject obj = Instantiate(prefabs[i % (prefabs.Length)]);

            obj.transform.SetParent(parent.transform);
            obj.layer = 9;
            obj.SetActive(false);
            _pool.Add(obj.GetComponent<PublicCarMoveScript>());
        }

        // The first car appears after cooldownMin seconds; later gaps are random between
        // cooldownMin and cooldownMax.
        cooldown = cooldownMin;
    }

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
        cooldown -= Time.deltaTime;

        if (cooldown < 0)
        {
            cooldown = Random.Range(cooldownMin, cooldownMax);

            // Cars taken out are not put back here, so once Pool is empty the timer keeps running
            // but nothing spawns.
            if (Pool.Count > 0)
            {
                var removedObject = Pool.RemoveAtAndReturn(0);

                switch (LaneNumber)
                {
                    case Lanes.TopRight:

                        removedObject.transform.position = spawnPositionTopRight;
                        removedObject.transform.rotation = Quaternion.Euler(topRotation);
                        break;
                    case Lanes.BottomRight:

                        removedObject.transform.position = spawnPositionBottomRight;
                        removedObject.transform.rotation = Quaternion.Euler(bottomRotation);
                        break;
                    case Lanes.TopLeft:

                        removedObject.transform.position = spawnPositionTopLeft;
                        removedObject.transform.rotation = Quaternion.Euler(topRotation);
                        break;
                    case Lanes.BottomLeft:

                        removedObject.transform.position = spawnPositionBottomLeft;
                        removedObject.transform.rotation = Quaternion.Euler(bottomRotation);
                        break;
                    default:
                        break;
                }

                // Speed is random between speedMin and speedMax and is set on the x component
                // only.
                removedObject.speed = new Vector3(Random.Range(speedMin, speedMax), 0, 0);
                removedObject.gameObject.SetActive(true);
                LaneNumber++;
            }
        }
    }
}
