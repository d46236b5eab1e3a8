// Stands in for UnityStandardAssets.ImageEffects.Twirl, a camera render effect: only its angle.
namespace UnityStandardAssets.ImageEffects
{
    public class Twirl : UnityEngine.MonoBehaviour
    {
        public float angle = 50;
    }
}
