// Stand-in for the Unity engine: Behaviour, a component that can be enabled or disabled.
namespace UnityEngine
{
    /// <summary>
    /// A component with an enabled flag; disabled behaviours get no Update.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }
}
