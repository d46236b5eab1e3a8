/*
 * Plays the explosion particle system on request, reached through Instance, which finds the
 * component in the scene once and keeps it until it is destroyed.
 */
using UnityEngine;

/// <summary>
/// The explosion the year reset plays.
/// </summary>
public class ExplosionController : MonoBehaviour {
    public ParticleSystem explosion;

    private static ExplosionController _instance;
    public static ExplosionController Instance {
        get {
            if (!_instance) {
                _instance = FindObjectOfType<ExplosionController>();
            }
            return _instance;
        }
    }

    public void StartExplosion() {
        explosion.Play();
    }
}
