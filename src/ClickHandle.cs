/*
 * Drives one tappable building: a tap on its object while the camera is up marks it as clicked,
 * opens its panel, moves the camera to the stored pose and fades the listed objects toward low
 * opacity. Camera events carry the rest. Camera down slides in the building UI unless a car part
 * is being shown; going up hides the panel, fades back and, for Paint or Dyno, may send the car
 * back; camera up clears the clicked state and re-enables the collider. The back button, a new
 * tutorial step and later touches lower the panel or the camera.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class ClickHandle : MonoBehaviour {
    public Vector3 cameraPosition;
    public Vector3 cameraRotation;
    public Buildings building;
    public GameObject[] objectsToFade;
    /// <summary>
    /// Filled in Awake with one material per faded object, in the same order, and stays null when
    /// the array is empty, which makes Fade do nothing. Each entry is the renderer's own material
    /// instance, so opacity changes affect only that object.
    /// </summary>
    private Material[] objectsMaterialToFade;
    public float fadeDuration = 0.8f;

    private bool fadingOut;
    /// <summary>
    /// True from the tap that focuses this building until OnCameraUp; the panel, camera and car
    /// handlers act for this building only while it is set.
    /// </summary>
    private bool clickedThisBuilding;
    /// <summary>
    /// Set once the camera has come down onto this building; OnTouch then treats taps as a request
    /// to leave.
    /// </summary>
    private bool cameraFocus;
    /// <summary>
    /// Opacity the faded objects approach when fading out; fading in targets 1.
    /// </summary>
    private float alpha = 0.1f;

    private BoxCollider thisBoxCollider;

    /// <summary>
    /// True from a part change starting until the part is shown; blocks the UI slide-in in
    /// OnCameraDown.
    /// </summary>
    private bool showingPart;

    /// <summary>
    /// The tutorial, touch and camera singletons must already exist here, since their Instance is
    /// used directly.
    /// </summary>
    private void Awake() {
        TutorialController.Instance.OnNewStep += OnNewStep;
        TouchControl.Instance.OnTouch += OnTouch;

        CameraMoveController.Instance.OnCameraDown += OnCameraDown;
        CameraMoveController.Instance.OnCameraUp += OnCameraUp;
        CameraMoveController.Instance.OnCameraGoingUp += OnCameraGoingUp;
        thisBoxCollider = GetComponent < BoxCollider > ();

        if (objectsToFade.Length > 0) {
            objectsMaterialToFade = new Material[objectsToFade.Length];
            for (int i = 0; i < objectsToFade.Length; i++)
                objectsMaterialToFade[i] = objectsToFade[i].GetComponent < MeshRenderer > ().material;
        }
    }

    /// <summary>
    /// When the tutorial moves on while this building is focused, its panel closes and the camera
    /// goes back up.
    /// </summary>
    private void OnNewStep() {
        if (clickedThisBuilding) {
            AnimationController.Instance.HideBuildingPanel(building);
            CameraMoveController.Instance.GoUp();
        }
    }

    private void Start() {
        BuildingModelController.Instance.OnBuildingChangeStart += OnBuildingChangeStart;
        BuildingModelController.Instance.OnBuildingShown += OnBuildingShown;

        CarModelController.Instance.OnPartChangeStart += OnPartChangeStart;
        CarModelController.Instance.OnPartShown += OnPartShown;

        TouchControl.Instance.OnTouchStart += OnTouchStart;
        TouchControl.Instance.OnBackButtonPressed += OnBackButtonPressed;
    }

    /// <summary>
    /// Works in two stages: the first press hides the panel, and once panels are hidden, the camera
    /// is down and the tutorial allows camera moves, a press sends the camera up.
    /// </summary>
    private void OnBackButtonPressed() {
        if (clickedThisBuilding) {
            if (AnimationController.Instance.ArePanelsHidden(building) && CameraMoveController.Instance.IsCameraDown
             && TutorialController.Instance.canMoveCamera)
                CameraMoveController.Instance.GoUp();
            else
                AnimationController.Instance.HideBuildingPanel(building);
        }
    }

    /// <summary>
    /// A touch that hits any object closes this building's panel; a touch on empty space, where g
    /// is null, leaves it open.
    /// </summary>
    private void OnTouchStart(GameObject g, Vector2 coordinates) {
        if (g != null && clickedThisBuilding)
            AnimationController.Instance.HideBuildingPanel(building);
    }

    private void OnPartChangeStart() {
        showingPart = true;
    }

    private void OnPartShown() {
        showingPart = false;
    }

    private void OnBuildingChangeStart() {
        if (thisBoxCollider != null)
            thisBoxCollider.enabled = false;
    }

    private void OnBuildingShown() {
        if (thisBoxCollider != null)
            thisBoxCollider.enabled = true;
    }

    /// <summary>
    /// Final step of leaving: hides the panel, makes the building tappable again and clears both
    /// flags.
    /// </summary>
    private void OnCameraUp() {
        if (clickedThisBuilding) {
            UIController.Instance.ShowHidePanel(building, show: false);
            thisBoxCollider.enabled = true;

            clickedThisBuilding = false;
            cameraFocus = false;
        }
    }

    /// <summary>
    /// If a part is being shown, cameraFocus stays false, so taps will not send the camera up.
    /// </summary>
    private void OnCameraDown() {
        if (clickedThisBuilding && !showingPart) {
            UIController.Instance.SlideOutUIForBuilding(building);
            cameraFocus = true;
        }
    }

    /// <summary>
    /// The car is sent back for Paint or Dyno only while no building model is changing.
    /// </summary>
    private void OnCameraGoingUp() {
        if (clickedThisBuilding) {
            if (building == Buildings.Paint || building == Buildings.Dyno)
                if (!BuildingModelController.Instance.modelChanging)
                    StartCoroutine(GetCarBack());

            AnimationController.Instance.HideBuildingPanel(building);
            StartCoroutine(Fade(fadeOut: false));
        }
    }

    /// <summary>
    /// Paint cancels painting, stops the rotation and, in photo mode, rotates the car back and
    /// waits the length of the first paint particle system before setting DriveFromPaint. Dyno
    /// switches straight to DriveFromDyno. Nothing happens while a purchase is in progress or the
    /// drive condition fails.
    /// </summary>
    private IEnumerator GetCarBack() {
        if (clickedThisBuilding && building == Buildings.Paint && StateController.Instance.CanDriveToPaint && !IAPController.Instance.buying) {
            StateController.Instance.CancelPaint();
            CarMoveController.Instance.StopRotating();

            float wait = ParticlesController.Instance.carPaintParticles1[0].duration;
            if (GameController.Instance.gameState == GameState.PhotoMode) {
                CarMoveController.Instance.RotateBack(wait);
                yield return new WaitForSeconds(wait);
            }

            GameController.Instance.gameState = GameState.DriveFromPaint;
        }
        else if (clickedThisBuilding && building == Buildings.Dyno && StateController.Instance.CanDriveToDyno && !IAPController.Instance.buying) {
            GameController.Instance.gameState = GameState.DriveFromDyno;
        }
    }

    private void OnTouch(GameObject g, Vector2 coordinates) {
        // While focused, a tap on empty space or the car sends the camera up unless a race is
        // under way or the tutorial locks the camera; any tap while focused starts fading back in.
        if (cameraFocus) {
            if (g == null || g == CarMoveController.Instance.gameObject) {
                if (CameraMoveController.Instance.IsCameraDown
                 && GameController.Instance.gameState != GameState.Race
                 && GameController.Instance.gameState != GameState.DriveToRace
                 && TutorialController.Instance.canMoveCamera)
                    CameraMoveController.Instance.GoUp();
            }

            StopCoroutine("Fade");
            StartCoroutine(Fade(fadeOut: false));
        }

        // During the tutorial's part-panel steps no building can be focused.
        if (TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep >= TutorialSteps.OpenPartPanel && TutorialController.Instance.currentStep < TutorialSteps.ClosePartPanel) {
            return;
        }
        if (g == gameObject && CameraMoveController.Instance.IsCameraUp
         && GameController.Instance.gameState != GameState.DriveToRace && GameController.Instance.gameState != GameState.Race) {
            // Tapping Aero right after leaving the office jumps the tutorial to ClickAero and
            // completes it.
            if (TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep == TutorialSteps.ExitedOffice && building == Buildings.Aero) {
                TutorialController.Instance.currentStep = TutorialSteps.ClickAero;
                TutorialController.Instance.stepDone = true;
            }
            // The steps that ask for a tap on a building are named Click and the building.
            if (TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep.ToString() == "Click" + building)
                TutorialController.Instance.stepDone = true;

            CameraMoveController.Instance.goingUp = false;
            clickedThisBuilding = true;

            // Paint and Dyno also start the car driving there when the state controller allows it.
            if (building == Buildings.Paint && StateController.Instance.CanDriveToPaint)
                GameController.Instance.gameState = GameState.DriveToPaint;

            if (building == Buildings.Dyno && StateController.Instance.CanDriveToDyno)
                GameController.Instance.gameState = GameState.DriveToDyno;

            UIController.Instance.ShowHidePanel(building, show: true);

            CameraMoveController.Instance.SetCameraPosition(cameraPosition, cameraRotation, canMoveCamera: false);

            // Stays off while focused; OnCameraUp or a finished building change turns it back on.
            thisBoxCollider.enabled = false;
            StopCoroutine("Fade");
            StartCoroutine(Fade(fadeOut: true));
        }
    }

    /// <summary>
    /// Fading back in is blocked while the tutorial locks the camera; fadingOut stops a repeated
    /// fade in the same direction and ends a running fade once one in the other direction begins,
    /// as StopCoroutine by name stops none started from an enumerator.
    /// </summary>
    private IEnumerator Fade(bool fadeOut) {
        if (!fadeOut && !TutorialController.Instance.canMoveCamera) {
            yield break;
        }

        if (objectsMaterialToFade != null && fadingOut != fadeOut) {
            fadingOut = fadeOut;
            float target = fadeOut ? alpha : 1;
            // Each frame every material moves a fraction Time.deltaTime * fadeDuration * 8 of the
            // remaining gap, so a larger fadeDuration fades faster; at 60 fps and 0.8 that is
            // about 0.107 per frame. Only the first material is checked for being within 0.01 of
            // the target.
            while (fadingOut == fadeOut && Math.Abs(target - objectsMaterialToFade[0].GetFloat("_Opacity")) > 0.01f) {
                foreach (Material mat in objectsMaterialToFade)
                    mat.SetFloat("_Opacity", Mathf.Lerp(mat.GetFloat("_Opacity"), target, Time.deltaTime * fadeDuration * 8f));
                yield return null;
            }
        }
    }

    private void Update() {
        // While Dyno is focused with the car stopped, a Dyno model above 1 and two cars, wheels
        // and rollers spin at 100 every frame.
        if (clickedThisBuilding && CarMoveController.Instance.speed == 0f && building == Buildings.Dyno
         && StateController.Instance.Dyno.GetModelNumber() > 1 && StateController.Instance.HaveTwoCars) {
            int speed = 100;
            CarMoveController.Instance.SpinWheels(speed);
            GameController.Instance.SpinRollers(speed);
        }
    }
}
