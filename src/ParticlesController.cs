/*
 * Plays groups of particle systems assigned in the Inspector for building upgrades, car paint
 * changes, car acceleration and cornering, and screen touches. Each public method picks one or
 * more groups and calls Play on every system in them. The car paint method first tints the
 * renderers' materials from three parallel color palettes, then reports how long the effect lasts.
 * Instance finds the scene's controller on first access.
 */
using UnityEngine;

/// <summary>
/// Handles all particles in the game (including car exhausts).
/// </summary>
public class ParticlesController : MonoBehaviour
{
    public ParticleSystem[] garageParticles;
    public ParticleSystem[] paintParticles;
    public ParticleSystem[] dynoParticles;
    public ParticleSystem[] windTunnelParticles;
    public ParticleSystem[] officeParticles;

    public ParticleSystem[] carPaintParticles1;
    public ParticleSystemRenderer[] carPaintParticleRenderer1;
    public ParticleSystem[] carPaintParticles2;
    public ParticleSystemRenderer[] carPaintParticleRenderer2;
    public ParticleSystem[] carPaintParticles3;
    public ParticleSystemRenderer[] carPaintParticleRenderer3;

    public ParticleSystem[] carAccelerationParticles;
    public ParticleSystem exhaustAccelerationParticles;



    public ParticleSystem[] carCorneringParticlesL;
    public ParticleSystem[] carCorneringParticlesR;


    public ParticleSystem TouchParticles;

    /// <summary>
    /// Three palettes indexed by the same paint number: colors tints the first renderer group,
    /// colors2 the second and colors3 the third, so each needs an entry for every paint number
    /// used.
    /// </summary>
    public Color[] colors;
    public Color[] colors2;
    public Color[] colors3;

    private static ParticlesController _instance;

    public static ParticlesController Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<ParticlesController>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Plays particles in garage building after upgrade
    /// </summary>
    /// <param name="building"></param>
    public void PlayParticlesForBuilding(Buildings building)
    {
        // Garage particles are the fallback: Shop, and any value without a case, keep this array,
        // so those upgrades play the garage effect.
        ParticleSystem[] particleSystems = garageParticles;
        switch (building)
        {
            case Buildings.Garage:
                particleSystems = garageParticles;
                break;
            case Buildings.Paint:
                particleSystems = paintParticles;
                break;
            case Buildings.Dyno:
                particleSystems = dynoParticles;
                break;
            case Buildings.Aero:
                particleSystems = windTunnelParticles;
                break;
            case Buildings.Office:
                particleSystems = officeParticles;
                break;
            case Buildings.Shop:
                break;
            default:
                break;
        }

        foreach (var particleSystem in particleSystems)
        {
            particleSystem.Play();
        }
    }

    /// <summary>
    /// Plays particle effect on car in the game after each corner
    /// </summary>
    /// <param name="left">True for left exhaust, false for right exhaust</param>
    public void PlayCarCorneringParticles(bool left)
    {
        // left chooses between the two sides' arrays; only one side plays per call.
        if (left)
        {
            foreach (var carCorneringParticle in carCorneringParticlesL)
            {
                carCorneringParticle.Play();
            }
        }
        else
        {
            foreach (var carCorneringParticle in carCorneringParticlesR)
            {
                carCorneringParticle.Play();
            }
        }
    }

    /// <summary>
    /// Plays particle effect on car in tuning after car upgrade
    /// </summary>
    public void PlayCarAccelerationParticles()
    {
        foreach (var accelerationParticle in carAccelerationParticles)
        {
            accelerationParticle.Play();
        }
    }

    /// <summary>
    /// Plays particle effect on car exhaust in tuning after car upgrade
    /// </summary>
    public void PlayExhaustAccelerationParticles()
    {
        exhaustAccelerationParticles.Play();
    }

    /// <summary>
    /// Plays car light
    /// </summary>
    /// <param name="no"></param>
    /// <returns></returns>
    public float PlayParticlesForCarPaint(int no)
    {
        // Tinting happens before any Play call, so the new colors are set when emission starts.
        // Example: no = 2 applies colors[2], colors2[2] and colors3[2], so no must be a valid
        // index in all three palettes.
        foreach (var carPaintParticleRenderer in carPaintParticleRenderer1)
        {
            carPaintParticleRenderer.material.color = colors[no];
        }
        foreach (var carPaintParticleRenderer in carPaintParticleRenderer2)
        {
            carPaintParticleRenderer.material.color = colors2[no];
        }
        foreach (var carPaintParticleRenderer in carPaintParticleRenderer3)
        {
            carPaintParticleRenderer.material.color = colors3[no];
        }

        foreach (var carPaintParticle in carPaintParticles1)
        {
            carPaintParticle.Play();
        }

        foreach (var carPaintParticle in carPaintParticles2)
        {
            carPaintParticle.Play();
        }

        foreach (var carPaintParticle in carPaintParticles3)
        {
            carPaintParticle.Play();
        }

        // The returned length comes from the first system of the first group alone, so
        // carPaintParticles1 needs at least one element.
        return carPaintParticles1[0].duration;
    }

    public void PlayTouchParticles(Vector3 pos)
    {
        // One shared system serves every touch: each new touch moves it to the new point before
        // replaying it.
        TouchParticles.transform.position = pos;
        TouchParticles.Play();
    }
}
