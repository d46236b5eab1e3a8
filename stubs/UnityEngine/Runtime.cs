// Stand-in for Unity's Time, Debug, Application, SystemLanguage and inspector attributes (engine: not rebuilt).
// Time advances only when EngineHost.Tick runs a frame; Debug prints to standard output.
using System;

namespace UnityEngine
{
    public static class Time
    {
        // Scaled game time as a double, so long runs keep WaitForSeconds exact.
        internal static double now;
        static double unscaledNow;
        static float _timeScale = 1f;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time => (float)now;
        public static float unscaledTime => (float)unscaledNow;
        public static float realtimeSinceStartup => (float)unscaledNow;
        public static int frameCount { get; internal set; }
        // 0 freezes scaled time: deltaTime, WaitForSeconds and tweens.
        public static float timeScale { get => _timeScale; set => _timeScale = value < 0 ? 0 : value; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * _timeScale;
            now += deltaTime;
            unscaledNow += dt;
        }

        internal static void Reset()
        {
            now = unscaledNow = 0;
            deltaTime = unscaledDeltaTime = 0;
            frameCount = 0;
            _timeScale = 1f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[Log] " + message);
        public static void LogWarning(object message) => Console.WriteLine("[Warning] " + message);
        public static void LogError(object message) => Console.WriteLine("[Error] " + message);
        public static void LogException(Exception exception) => Console.WriteLine("[Exception] " + exception);
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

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
