using UnityEngine;

/// <summary>
/// The shadows setting (saved): switches the scene's shadows object on or off.
/// </summary>
public class GraphicsController : MonoBehaviour {
    public GameObject shadowsObject;

    private bool _showShadows;
    public bool showShadows {
        get => _showShadows;
        set {
            _showShadows = value;
            shadowsObject.SetActive(value);
        }
    }

    private static GraphicsController _instance;
    public static GraphicsController Instance {
        get {
            if (!_instance) {
                _instance = FindObjectOfType<GraphicsController>();
            }
            return _instance;
        }
    }
}
