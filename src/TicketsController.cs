using UnityEngine;

/// <summary>
/// The tickets left: each pays an ad's reward without the video (bought in the shop, saved).
/// </summary>
public class TicketsController : MonoBehaviour {
    public int NumberOfTicketsLeft { get; set; }

    private static TicketsController _instance;
    public static TicketsController Instance {
        get {
            if (!_instance) {
                _instance = FindObjectOfType<TicketsController>();
            }
            return _instance;
        }
    }
}
