// Stand-in for Unity's UnityEngine.SceneManagement namespace (engine: not rebuilt): imported by the scripts, none of its members is called.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
