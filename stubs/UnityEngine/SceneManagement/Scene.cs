// Stand-in for the Unity engine: Scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public readonly string name;

        internal Scene(string name)
        {
            this.name = name;
        }
    }
}
