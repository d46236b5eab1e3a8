/*
 * Swaps the meshes and materials on two duplicate sets of car part objects (suffix R and suffix L)
 * to match upgraded parts, and recolours the garage to match the paint job. ChangeModel is the
 * entry point. Its custom path applies a part at once, as Start and SetPaintJob do. Otherwise it
 * runs the ShowNewPart coroutine, which drives the panel, camera and sound singletons through a
 * timed sequence. The sequence lifts the R set, moves the changed part out and back, and swaps its
 * model in between. Resource paths are built from the part's model number, GameController's year
 * and StateController's temporary or saved paint number.
 */
using System;
using UnityEngine;
using DG.Tweening;
using System.Collections;

//This script sets the model for the car
public class CarModelController : MonoBehaviour
{
    /// <summary>
    /// Cached scene instance; the Instance getter fills it on first use.
    /// </summary>
    private static CarModelController _instance;
    /// <summary>
    /// Seconds used both as the duration of every part tween and as the wait between steps of
    /// ShowNewPart, so changing it keeps tweens and waits in step.
    /// </summary>
    public float partMoveTime = 0.3f;
    public delegate void OnCarPartChangeEvent();
    /// <summary>
    /// Raised as soon as ShowNewPart starts, before the part type is checked.
    /// </summary>
    public event OnCarPartChangeEvent OnPartChangeStart;
    /// <summary>
    /// Raised when ShowNewPart ends, even for a part type that triggers no animation.
    /// </summary>
    public event OnCarPartChangeEvent OnPartShown;

    /// <summary>
    /// Lazily finds the controller in the scene and caches it. Unity's overloaded bool test also
    /// treats a destroyed instance as missing, so the lookup runs again in that case.
    /// </summary>
    public static CarModelController Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<CarModelController>();
            }
            return _instance;
        }
    }

    //Models
    public GameObject BodyModelR;
    public GameObject FrontRightSuspensionModelR;
    public GameObject FrontLeftSuspensionModelR;
    public GameObject RearRightSuspensionModelR;
    public GameObject RearLeftSuspensionModelR;
    public GameObject FrontRightTiresModelR;
    public GameObject FrontLeftTiresModelR;
    public GameObject RearRightTiresModelR;
    public GameObject RearLeftTiresModelR;
    public GameObject FrontWingModelR;
    public GameObject RearWingModelR;

    /// <summary>
    /// Garage front-wing objects that only receive materials, from model numbers 1 and 6, in
    /// SetGaragePartsMaterials.
    /// </summary>
    public GameObject FWing1R;
    public GameObject FWing1L;

    public GameObject FWing6R;
    public GameObject FWing6L;

    /// <summary>
    /// Every entry gets the same garage material each time SetGaragePartsMaterials runs.
    /// </summary>
    public GameObject[] GarageParts;

    //Models
    public GameObject BodyModelL;
    public GameObject FrontRightSuspensionModelL;
    public GameObject FrontLeftSuspensionModelL;
    public GameObject RearRightSuspensionModelL;
    public GameObject RearLeftSuspensionModelL;
    public GameObject FrontRightTiresModelL;
    public GameObject FrontLeftTiresModelL;
    public GameObject RearRightTiresModelL;
    public GameObject RearLeftTiresModelL;
    public GameObject FrontWingModelL;
    public GameObject RearWingModelL;

    //Car Upgrade Variables
    public Vector3 FTiresCameraPos;
    /// <summary>
    /// Each part type has a camera position and Euler rotation pair that ShowNewPart flies the
    /// camera to before animating that part.
    /// </summary>
    public Vector3 FTiresCameraRot;
    public Vector3 FSusCameraPos;
    public Vector3 FSusCameraRot;
    public Vector3 FWingCameraPos;
    public Vector3 FWingCameraRot;
    public Vector3 RTiresCameraPos;
    public Vector3 RTiresCameraRot;
    public Vector3 RSusCameraPos;
    public Vector3 RSusCameraRot;
    public Vector3 RWingCameraPos;
    public Vector3 RWingCameraRot;
    public Vector3 AeroCameraPos;
    public Vector3 AeroCameraRot;
    /// <summary>
    /// True from the start of an animated part change until the upgrades panel is reopened at its
    /// end.
    /// </summary>
    public bool changingPart;

    void Start()
    {
        // Passing true applies the stored parts directly, with no animation.
        SetPaintJob(true);
        SetTiresThickness();
    }

    public void SetPaintJob(bool custom = false)
    {
        // Nothing is applied until StateController holds an Aerodynamics part. Only the body,
        // front wing and rear wing are set here, since those are the parts whose materials depend
        // on the paint job.
        if (StateController.Instance.Aerodynamics != null)
        {
            //Sets the correct models for the parts of the car
            ChangeModel(StateController.Instance.Aerodynamics, custom);
            ChangeModel(StateController.Instance.FWing, custom);
            ChangeModel(StateController.Instance.RWing, custom);

            // SetFrontWingModel above already refreshes the garage materials as well, so they are
            // set twice in one call.
            SetGaragePartsMaterials();
        }
    }

    /// <summary>
    /// For any year other than 2016, widens the tires along x: front tires by 1.2 and rear tires by
    /// 1.6. On each side, the scale is read from that side's front tire of the L set and applied to
    /// all four objects, so the rear tires end up at 1.6 times the front tire's original x scale.
    /// It multiplies the current scale, so each extra call widens them again.
    /// </summary>
    public void SetTiresThickness()
    {
        if (GameController.Instance.year != 2016)
        {
            Vector3 scale;

            scale = FrontRightTiresModelL.gameObject.transform.localScale;
            FrontRightTiresModelL.gameObject.transform.localScale = new Vector3(scale.x * 1.2f, scale.y * 1f, scale.z * 1);
            FrontRightTiresModelR.gameObject.transform.localScale = new Vector3(scale.x * 1.2f, scale.y * 1f, scale.z * 1);
            RearRightTiresModelL.gameObject.transform.localScale = new Vector3(scale.x * 1.6f, scale.y * 1f, scale.z * 1);
            RearRightTiresModelR.gameObject.transform.localScale = new Vector3(scale.x * 1.6f, scale.y * 1f, scale.z * 1);

            scale = FrontLeftTiresModelL.gameObject.transform.localScale;
            FrontLeftTiresModelL.gameObject.transform.localScale = new Vector3(scale.x * 1.2f, scale.y * 1f, scale.z * 1);
            FrontLeftTiresModelR.gameObject.transform.localScale = new Vector3(scale.x * 1.2f, scale.y * 1f, scale.z * 1);
            RearLeftTiresModelL.gameObject.transform.localScale = new Vector3(scale.x * 1.6f, scale.y * 1f, scale.z * 1);
            RearLeftTiresModelR.gameObject.transform.localScale = new Vector3(scale.x * 1.6f, scale.y * 1f, scale.z * 1);
        }
    }

    /// <summary>
    /// Runs the animated swap of one part. The switch picks the setter and the camera pose, and
    /// unmatched types skip straight to OnPartShown.
    /// </summary>
    IEnumerator ShowNewPart(Part part)
    {
        OnPartChangeStart();

        bool doChange = true;
        Action<Part, bool> f;
        Vector3 pos = Vector3.zero;
        Vector3 rot = Vector3.zero;

        switch (part.Type)
        {
            case Parts.FrontTires:
                f = SetFrontTiresModel;
                pos = FTiresCameraPos;
                rot = FTiresCameraRot;
                break;
            case Parts.FrontSuspension:
                f = SetFrontSuspensionModel;
                pos = FSusCameraPos;
                rot = FSusCameraRot;
                break;
            case Parts.RearSuspension:
                f = SetRearSuspensionModel;
                pos = RSusCameraPos;
                rot = RSusCameraRot;
                break;
            case Parts.RearTires:
                f = SetRearTiresModel;
                pos = RTiresCameraPos;
                rot = RTiresCameraRot;
                break;
            case Parts.FrontWing:
                f = SetFrontWingModel;
                pos = FWingCameraPos;
                rot = FWingCameraRot;
                break;
            case Parts.RearWing:
                f = SetRearWingModel;
                pos = RWingCameraPos;
                rot = RWingCameraRot;
                break;
            case Parts.Aerodynamics:
                f = SetBodyModel;
                pos = AeroCameraPos;
                rot = AeroCameraRot;
                break;
            default:
                f = delegate (Part p, bool b) { };
                doChange = false;
                break;
        }

        //Check if a part does change
        if (doChange)
        {
            // The steps below rely on scrapCar and movePartOnChange being undone in reverse order
            // after each tween has had time to finish. Each move is relative to the object's
            // current position, so starting the reverse move mid-tween would leave parts
            // displaced.
            changingPart = true;

            //Get current camera position
            Vector3 cameraPosition = Camera.main.transform.position;
            // Saved so the camera can return to this pose once the part is back.
            Vector3 cameraRotation = Camera.main.transform.rotation.eulerAngles;

            //We close the CarUpgradesPanel if Open
            AnimationController.Instance.ToggleCarUpgradesPanel();

            //Wait for panel close animation
            yield return new WaitForSeconds(partMoveTime);

            //Move camera to position
            CameraMoveController.Instance.SetCameraPosition(pos, rot, false, false, true, 0.5f);

            //Wait for camera to reach
            yield return new WaitForSeconds(0.4f);

            // With partMoveTime at 0.3, the sound plays 0.7 seconds after the panel toggle: 0.3
            // for the panel and 0.4 into the camera move.
            SoundsController.Instance.PlayPartChangeSound();

            // Polls once per frame until the camera tween reports it has stopped.
            while (CameraMoveController.Instance.playingTween)
            { yield return null; }

            //Scrap Car
            scrapCar(true);

            // Lets the lift finish before the changed part moves, so the two tweens don't overlap.
            yield return new WaitForSeconds(partMoveTime);

            //Move part
            movePartOnChange(part.Type, true);

            //Wait for part to move away
            yield return new WaitForSeconds(partMoveTime);

            // The mesh or material is swapped while the part is out of place, using the part's
            // current model number, since prevMod is false.
            f(part, false);

            //Move part
            movePartOnChange(part.Type, false);

            //Wait for part to return
            yield return new WaitForSeconds(0.5f);

            //Return Car to Position
            scrapCar(false);

            //Move camera back to default position
            CameraMoveController.Instance.SetCameraPosition(cameraPosition, cameraRotation, false, false, true, 0.5f);

            // The panel is only reopened once the camera is back.
            while (CameraMoveController.Instance.playingTween)
            { yield return null; }

            //We Open the CarUpgradesPanel
            AnimationController.Instance.ToggleCarUpgradesPanel();

            changingPart = false;
        }
        // Also reached for the default case, so listeners get both events for every call.
        OnPartShown();
    }

    /// <summary>
    /// Either applies a part immediately (custom true) or, when the part's IsThreshold check
    /// passes, animates the change. A non-custom part that fails that check changes nothing. The
    /// custom switch has no default, so other part types are ignored.
    /// </summary>
    public void ChangeModel(Part part, bool custom = false)
    {
        if (custom)
        {
            switch (part.Type)
            {
                case Parts.FrontSuspension:
                    SetFrontSuspensionModel(part);
                    break;
                case Parts.RearSuspension:
                    SetRearSuspensionModel(part);
                    break;
                case Parts.FrontTires:
                    SetFrontTiresModel(part);
                    break;
                case Parts.RearTires:
                    SetRearTiresModel(part);
                    break;
                case Parts.FrontWing:
                    SetFrontWingModel(part);
                    break;
                case Parts.RearWing:
                    SetRearWingModel(part);
                    break;
                case Parts.Aerodynamics:
                    SetBodyModel(part);
                    break;
            }
        }
        else if (!custom && part.IsThreshold())
        {
            // Runs on this MonoBehaviour, so the sequence stops if the object is disabled or
            // destroyed.
            StartCoroutine(ShowNewPart(part));
        }
    }
    //This scraps the car off the grid
    private void scrapCar(bool there)
    {
        // Each R part rises 5 units in y. Tires also spread 6 units left or right in x, suspension
        // 3 units, and the front and rear wings 3 units forward and back in z. The two-argument
        // vectors leave z at 0. Calling it with false moves by the negated offsets, so a true call
        // followed by a false call returns every part to its start.
        int height = 5;
        movePart(FrontLeftTiresModelR, new Vector3(-6, height), there);
        movePart(FrontRightTiresModelR, new Vector3(6, height), there);
        movePart(FrontLeftSuspensionModelR, new Vector3(-3, height), there);
        movePart(FrontRightSuspensionModelR, new Vector3(3, height), there);
        movePart(FrontWingModelR, new Vector3(0, height, 3), there);
        movePart(BodyModelR, new Vector3(0, height, 0), there);
        movePart(RearWingModelR, new Vector3(0, height, -3), there);
        movePart(RearRightSuspensionModelR, new Vector3(3, height), there);
        movePart(RearLeftSuspensionModelR, new Vector3(-3, height), there);
        movePart(RearRightTiresModelR, new Vector3(6, height), there);
        movePart(RearLeftTiresModelR, new Vector3(-6, height), there);
    }

    private void movePart(GameObject go, Vector3 move, bool there)
    {
        // The target is computed from the position at call time and tweened over partMoveTime, so
        // away and back only cancel when the first tween has completed.
        go.transform.DOMove(go.transform.position + (there ? move : -move), partMoveTime);
    }

    private void movePartOnChange(Parts part, bool away)
    {
        // These defaults only take effect for a part type the switch does not match. In that case
        // both refer to the front-left tire, which moves by (1, 1, 1) once.
        GameObject firstPart = FrontLeftTiresModelR;
        GameObject secondPart = FrontLeftTiresModelR;
        Vector3 firstOffset = Vector3.one;
        Vector3 secondOffset = Vector3.one;
        // Negative, so for front tires the left one moves x -50 and the right one moves x +50,
        // pushing both outward. Suspension and the body go y +50, and the rear suspension and rear
        // wing go y +75 (-1.5 × -50).
        int moveAmount = -50;


        switch (part)
        {
            case Parts.FrontTires:
                firstPart = FrontLeftTiresModelR;
                secondPart = FrontRightTiresModelR;
                firstOffset = new Vector3(moveAmount, 0, 0);
                secondOffset = new Vector3(-moveAmount, 0, 0);
                break;
            case Parts.FrontSuspension:
                firstPart = FrontLeftSuspensionModelR;
                secondPart = FrontRightSuspensionModelR;
                firstOffset = new Vector3(0, -moveAmount, 0);
                secondOffset = new Vector3(0, -moveAmount, 0);
                break;
            case Parts.RearSuspension:
                firstPart = RearLeftSuspensionModelR;
                secondPart = RearRightSuspensionModelR;
                firstOffset = new Vector3(0, -1.5f * moveAmount, 0);
                secondOffset = new Vector3(0, -1.5f * moveAmount, 0);
                break;
            case Parts.RearTires:
                firstPart = RearLeftTiresModelR;
                secondPart = RearRightTiresModelR;
                firstOffset = new Vector3(moveAmount, 0, 0);
                secondOffset = new Vector3(-moveAmount, 0, 0);
                break;
            case Parts.FrontWing:
                firstPart = FrontWingModelR;
                secondPart = FrontWingModelR;
                firstOffset = new Vector3(0, 0, -moveAmount);
                break;
            case Parts.RearWing:
                firstPart = RearWingModelR;
                secondPart = RearWingModelR;
                firstOffset = new Vector3(0, -1.5f * moveAmount, 0);
                break;
            case Parts.Aerodynamics:
                firstPart = BodyModelR;
                secondPart = BodyModelR;
                firstOffset = new Vector3(0, -moveAmount, 0);
                break;
        }

        // As in movePart, the reverse call relies on the away tween having finished.
        firstPart.transform.DOMove(firstPart.transform.position + (away ? firstOffset : -firstOffset), partMoveTime);

        // The wings and the body use a single object for both firstPart and secondPart, so it moves
        // only once and secondOffset is never applied.
        if (firstPart != secondPart)
        { secondPart.transform.DOMove(secondPart.transform.position + (away ? secondOffset : -secondOffset), partMoveTime); }
    }

    /// <summary>
    /// Paths combine the year and the temporary paint number when tempPaintJob is set, otherwise
    /// the saved paint number. For example, year 2017 with paint 3 loads
    /// "Models/F1/2017/3/Materials/Front Wing Model 1" and "Models/Buildings/Garage/3/Material".
    /// </summary>
    private void SetGaragePartsMaterials()
    {
        //FW1
        string path = string.Format("{0}{1}/{2}/{3}{4} {5}", "Models/F1/", GameController.Instance.year, StateController.Instance.tempPaintJob ? StateController.Instance.tempPaintJobNumber.ToString() : StateController.Instance.paintJobNumber.ToString(), "Materials/", "Front Wing Model", 1);
        FWing1R.gameObject.GetComponent<MeshRenderer>().material = Resources.Load<Material>(path);
        FWing1L.gameObject.GetComponent<MeshRenderer>().material = Resources.Load<Material>(path);

        //FW6
        path = string.Format("{0}{1}/{2}/{3}{4} {5}", "Models/F1/", GameController.Instance.year, StateController.Instance.tempPaintJob ? StateController.Instance.tempPaintJobNumber.ToString() : StateController.Instance.paintJobNumber.ToString(), "Materials/", "Front Wing Model", 6);
        FWing6R.gameObject.GetComponent<MeshRenderer>().material = Resources.Load<Material>(path);
        FWing6L.gameObject.GetComponent<MeshRenderer>().material = Resources.Load<Material>(path);

        // The garage path uses only the paint number, not the year.
        path = string.Format("{0}{1}{2}/{3}", "Models/Buildings/", "Garage/", StateController.Instance.tempPaintJob ? StateController.Instance.tempPaintJobNumber.ToString() : StateController.Instance.paintJobNumber.ToString(), "Material");
        // Loaded once and assigned to every garage part.
        Material garageMaterial = Resources.Load<Material>(path);
        foreach(GameObject part in GarageParts)
        {
            part.gameObject.GetComponent<MeshRenderer>().material = garageMaterial;
        }
    }

    /// <summary>
    /// Tires change only material, not mesh, and the tire material path does not depend on the
    /// year. With model number 4 and prevMat true, it loads "Models/F1/Materials/Tire Model 3".
    /// Both the R and the L front tires get it.
    /// </summary>
    private void SetFrontTiresModel(Part part, bool prevMat = false)
    {
        string path = string.Format("{0}{1}{2} {3}", "Models/F1/", "Materials/", "Tire Model", part.GetModelNumber() - (prevMat ? 1 : 0));
        Material material = Resources.Load<Material>(path);

        FrontRightTiresModelR.GetComponent<MeshRenderer>().material = material;
        FrontLeftTiresModelR.GetComponent<MeshRenderer>().material = material;
        FrontRightTiresModelL.GetComponent<MeshRenderer>().material = material;
        FrontLeftTiresModelL.GetComponent<MeshRenderer>().material = material;
    }

    /// <summary>
    /// Takes the shared mesh from the first MeshFilter in the loaded prefab and its children, then
    /// assigns it to all four front suspension objects. The path has no year or paint component.
    /// </summary>
    private void SetFrontSuspensionModel(Part part, bool prevMod = false)
    {
        string path = string.Format("{0}{1} {2}", "Models/F1/", "Front Suspension Model", part.GetModelNumber() - (prevMod ? 1 : 0));
        Mesh mesh = Resources.Load<GameObject>(path).GetComponentInChildren<MeshFilter>().sharedMesh;

        FrontRightSuspensionModelR.GetComponent<MeshFilter>().mesh = mesh;
        FrontLeftSuspensionModelR.GetComponent<MeshFilter>().mesh = mesh;
        FrontRightSuspensionModelL.GetComponent<MeshFilter>().mesh = mesh;
        FrontLeftSuspensionModelL.GetComponent<MeshFilter>().mesh = mesh;
    }

    /// <summary>
    /// Same lookup as the front tires, applied to the four rear tire objects, so front and rear
    /// share one material for a given model number.
    /// </summary>
    private void SetRearTiresModel(Part part, bool prevMat = false)
    {
        string path = string.Format("{0}{1}{2} {3}", "Models/F1/", "Materials/", "Tire Model", part.GetModelNumber() - (prevMat ? 1 : 0));
        Material material = Resources.Load<Material>(path);

        RearRightTiresModelR.GetComponent<MeshRenderer>().material = material;
        RearLeftTiresModelR.GetComponent<MeshRenderer>().material = material;
        RearRightTiresModelL.GetComponent<MeshRenderer>().material = material;
        RearLeftTiresModelL.GetComponent<MeshRenderer>().material = material;
    }

    /// <summary>
    /// Same prefab-mesh lookup as the front suspension, applied to the four rear suspension
    /// objects.
    /// </summary>
    private void SetRearSuspensionModel(Part part, bool prevMod = false)
    {
        string path = string.Format("{0}{1} {2}", "Models/F1/", "Rear Suspension Model", part.GetModelNumber() - (prevMod ? 1 : 0));
        Mesh mesh = Resources.Load<GameObject>(path).GetComponentInChildren<MeshFilter>().sharedMesh;

        RearRightSuspensionModelR.GetComponent<MeshFilter>().mesh = mesh;
        RearLeftSuspensionModelR.GetComponent<MeshFilter>().mesh = mesh;
        RearRightSuspensionModelL.GetComponent<MeshFilter>().mesh = mesh;
        RearLeftSuspensionModelL.GetComponent<MeshFilter>().mesh = mesh;
    }

    /// <summary>
    /// Wing model and material both come from the year folder, and the material also from the paint
    /// number folder. Both use the same model number, so a mesh and its material always match.
    /// </summary>
    private void SetFrontWingModel(Part part, bool prevMod = false)
    {
        string modelPath = string.Format("{0}{1}/{2} {3}", "Models/F1/", GameController.Instance.year, "Front Wing Model", part.GetModelNumber() - (prevMod ? 1 : 0));
        string materialPath = string.Format("{0}{1}/{2}/{3}{4} {5}", "Models/F1/", GameController.Instance.year, StateController.Instance.tempPaintJob ? StateController.Instance.tempPaintJobNumber.ToString() : StateController.Instance.paintJobNumber.ToString(), "Materials/", "Front Wing Model", part.GetModelNumber() - (prevMod ? 1 : 0));
        Mesh mesh = Resources.Load<GameObject>(modelPath).GetComponentInChildren<MeshFilter>().sharedMesh;
        Material material = Resources.Load<Material>(materialPath);

        FrontWingModelR.GetComponent<MeshFilter>().mesh = mesh;
        FrontWingModelR.GetComponent<MeshRenderer>().material = material;

        FrontWingModelL.GetComponent<MeshFilter>().mesh = mesh;
        FrontWingModelL.GetComponent<MeshRenderer>().material = material;

        // The front wing setter is the only part setter that also refreshes the garage materials.
        SetGaragePartsMaterials();
    }

    /// <summary>
    /// Mirrors SetFrontWingModel with the rear wing resources, without refreshing the garage.
    /// </summary>
    private void SetRearWingModel(Part part, bool prevMod = false)
    {
        string modelPath = string.Format("{0}{1}/{2} {3}", "Models/F1/", GameController.Instance.year, "Rear Wing Model", part.GetModelNumber() - (prevMod ? 1 : 0));
        string materialPath = string.Format("{0}{1}/{2}/{3}{4} {5}", "Models/F1/", GameController.Instance.year, StateController.Instance.tempPaintJob ? StateController.Instance.tempPaintJobNumber.ToString() : StateController.Instance.paintJobNumber.ToString(), "Materials/", "Rear Wing Model", part.GetModelNumber() - (prevMod ? 1 : 0));
        Mesh mesh = Resources.Load<GameObject>(modelPath).GetComponentInChildren<MeshFilter>().sharedMesh;
        Material material = Resources.Load<Material>(materialPath);

        RearWingModelR.GetComponent<MeshFilter>().mesh = mesh;
        RearWingModelR.GetComponent<MeshRenderer>().material = material;

        RearWingModelL.GetComponent<MeshFilter>().mesh = mesh;
        RearWingModelL.GetComponent<MeshRenderer>().material = material;
    }

    /// <summary>
    /// Same path scheme as the wings, using the body resources, applied to the R and L bodies.
    /// </summary>
    private void SetBodyModel(Part part, bool prevMod = false)
    {
        string modelPath = string.Format("{0}{1}/{2} {3}", "Models/F1/", GameController.Instance.year, "Body Model", part.GetModelNumber() - (prevMod ? 1 : 0));
        string materialPath = string.Format("{0}{1}/{2}/{3}{4} {5}", "Models/F1/", GameController.Instance.year, StateController.Instance.tempPaintJob ? StateController.Instance.tempPaintJobNumber.ToString() : StateController.Instance.paintJobNumber.ToString(), "Materials/", "Body Model", part.GetModelNumber() - (prevMod ? 1 : 0));
        Mesh mesh = Resources.Load<GameObject>(modelPath).GetComponentInChildren<MeshFilter>().sharedMesh;
        Material material = Resources.Load<Material>(materialPath);

        BodyModelR.GetComponent<MeshFilter>().mesh = mesh;
        BodyModelR.GetComponent<MeshRenderer>().material = material;

        BodyModelL.GetComponent<MeshFilter>().mesh = mesh;
        BodyModelL.GetComponent<MeshRenderer>().material = material;
    }
}
