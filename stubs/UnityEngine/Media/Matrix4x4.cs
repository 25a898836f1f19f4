// Stand-in for the engine's Matrix4x4: the scripts only save and restore GUI.matrix and nothing is
// drawn, so it holds no values.
namespace UnityEngine
{
    public struct Matrix4x4
    {
        public static Matrix4x4 identity
        {
            get { return new Matrix4x4(); }
        }
    }
}
