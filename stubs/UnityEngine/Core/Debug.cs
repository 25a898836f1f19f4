// Stand-in for the engine's Debug: each call prints its message text as one line.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Print(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            Log(message);
        }

        public static void LogException(System.Exception exception)
        {
            Host.PrintException(exception);
        }
    }
}
