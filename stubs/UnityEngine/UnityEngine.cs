// Stand-in for the Unity engine's UnityEngine.dll: only the members that src/ calls, so that the
// ad library builds and runs outside Unity. It is not the engine.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    namespace Tizen
    {
        public static class Window
        {
            /// <summary>
            /// The game window's native handle; here a fixed non-zero value, as no window exists.
            /// </summary>
            public static IntPtr windowHandle
            {
                get { return new IntPtr(1); }
            }
        }
    }
}
