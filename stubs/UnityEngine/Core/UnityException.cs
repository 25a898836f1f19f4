// Stand-in for the engine's UnityException, the exception type scripts catch.
using System;

namespace UnityEngine
{
    public class UnityException : Exception
    {
    }
}
