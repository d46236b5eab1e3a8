// Stands in for the Facebook SDK (Facebook.Unity.FB): Init succeeds at once and calls back; each
// call is printed.
using System;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            Console.WriteLine("[Facebook] initialized");
            if (onInitComplete != null)
                onInitComplete();
        }

        public static void ActivateApp() { Console.WriteLine("[Facebook] app activated"); }
    }
}
