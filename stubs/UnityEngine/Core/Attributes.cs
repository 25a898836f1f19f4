// Stand-in for the engine's serialization attribute: a non-public script field marked with it is copied
// by Instantiate.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
