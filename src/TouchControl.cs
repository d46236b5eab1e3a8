using System;
using UnityEngine;

/// <summary>
/// Turns the player's touches into the game's input events: a touch start and a tap with the
/// object under the finger (null when nothing is there), drags, swipes, pinches and the back key.
/// A tap on the car outside a race earns research points. While the modal panel is open only the
/// back key passes.
/// </summary>
public class TouchControl : MonoBehaviour
{
    private static TouchControl _instance;
    public static TouchControl Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<TouchControl>();
            }
            return _instance;
        }
    }

    public event Action<GameObject, Vector2> OnTouchStart;
    public event Action<GameObject, Vector2> OnTouch;
    public event Action<GameObject, Vector3> OnDrag;
    public event Action<Vector3> OnSwipe;
    public event Action<float> OnPinch;
    public event Action OnBackButtonPressed;

    /// <summary>
    /// How far in pixels a finger may move from where it touched down and still make a tap.
    /// </summary>
    public float tapThreshold = 10f;

    private Vector2 startPosition;
    private GameObject startObject;
    private bool moved;
    private float pinchDistance;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && OnBackButtonPressed != null)
            OnBackButtonPressed();
        // The open modal panel covers the screen: a touch lands on it, not on the scene.
        if (ModalPanelController.Instance.modalPanelObject.activeSelf)
            return;

        if (Input.touchCount == 2)
        {
            // Two fingers pinch by the change of their distance, and never end in a tap.
            moved = true;
            float distance = (Input.GetTouch(0).position - Input.GetTouch(1).position).magnitude;
            if (pinchDistance > 0 && distance != pinchDistance && OnPinch != null)
                OnPinch(distance - pinchDistance);
            pinchDistance = distance;
            return;
        }
        pinchDistance = 0;
        if (Input.touchCount != 1)
            return;

        Touch touch = Input.GetTouch(0);
        switch (touch.phase)
        {
            case TouchPhase.Began:
                startPosition = touch.position;
                moved = false;
                startObject = ObjectAt(touch.position, out _);
                if (OnTouchStart != null)
                    OnTouchStart(startObject, touch.position);
                break;
            case TouchPhase.Moved:
                if ((touch.position - startPosition).magnitude > tapThreshold)
                    moved = true;
                if (!moved)
                    break;
                // A move that started on an object drags it; one that started on nothing swipes.
                Vector3 delta = touch.deltaPosition;
                if (startObject != null)
                {
                    if (OnDrag != null)
                        OnDrag(startObject, delta);
                }
                else if (OnSwipe != null)
                    OnSwipe(delta);
                break;
            case TouchPhase.Ended:
                if (!moved)
                    Tap(touch.position);
                break;
        }
    }

    private void Tap(Vector2 position)
    {
        RaycastHit hit;
        GameObject g = ObjectAt(position, out hit);
        StatsController.Instance.Stats.taps++;
        if (OnTouch != null)
            OnTouch(g, position);

        if (g == null)
        {
            SoundsController.Instance.PlayTapOnGroundSound();
            return;
        }
        // During a race GameController's own OnTouch turns taps into the race score.
        if (GameController.Instance.gameState == GameState.Race || !IsCar(g.transform))
            return;

        Stats stats = StatsController.Instance.Stats;
        stats.tapsOnCar++;
        // The "+N" text pays MoneyController.rppt when it lands; none flies when the pool is used up.
        if (UIController.Instance.PlusTexts.GetObject(position) != null)
            stats.RPEarnedFromTapping += MoneyController.Instance.rppt;
        SoundsController.Instance.PlayClickSound();
        ParticlesController.Instance.PlayTouchParticles(hit.point);

        if (TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep == TutorialSteps.ClickCar)
            TutorialController.Instance.stepDone = true;
    }

    private static bool IsCar(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            if (t == CarMoveController.Instance.transform)
                return true;
        }
        return false;
    }

    /// <summary>
    /// The object whose collider the camera sees at this screen point, or null.
    /// </summary>
    private static GameObject ObjectAt(Vector2 position, out RaycastHit hit)
    {
        Ray ray = Camera.main.ScreenPointToRay(position);
        return Physics.Raycast(ray, out hit) ? hit.collider.gameObject : null;
    }
}
