// Stand-in for the Unity engine: KeyCode, the keys the game reads.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        A = 97,
        J = 106,
        S = 115
    }
}
