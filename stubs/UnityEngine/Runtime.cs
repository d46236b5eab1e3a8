// Stand-in for Unity's Time, Debug, Application, SystemLanguage and inspector attributes (engine: not rebuilt).
// Time advances only when EngineHost.Tick runs a frame; Debug prints to standard output.
using System;

namespace UnityEngine
{
    public static class Time
    {
        // Scaled game time as a double, so long runs keep WaitForSeconds exact.
        internal static double now;
        static float _timeScale = 1f;

        public static float deltaTime { get; private set; }
        public static int frameCount { get; internal set; }
        // 0 freezes scaled time: deltaTime, WaitForSeconds and tweens.
        public static float timeScale { get => _timeScale; set => _timeScale = value < 0 ? 0 : value; }

        internal static void Advance(float dt)
        {
            deltaTime = dt * _timeScale;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = 0;
            deltaTime = 0;
            frameCount = 0;
            _timeScale = 1f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[Log] " + message);
        public static void LogError(object message) => Console.WriteLine("[Error] " + message);
        public static void LogException(Exception exception) => Console.WriteLine("[Exception] " + exception);
    }

    // The languages the scripts tell apart by name.
    public enum SystemLanguage { English, Polish, ChineseSimplified, ChineseTraditional }

    public static class Application
    {
        // The device language; the host may set EngineHost.Language (English by default).
        public static SystemLanguage systemLanguage => EngineHost.Language;

        public static void OpenURL(string url) => Console.WriteLine("[Application] OpenURL " + url);

        // Never ends the process: the host sees EngineHost.QuitRequested.
        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            EngineHost.QuitRequested = true;
        }
    }

    // Inspector attributes: markers only.
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    // GameObject.AddComponent adds the required components first, as the engine does.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] types;
        public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
    }
}
