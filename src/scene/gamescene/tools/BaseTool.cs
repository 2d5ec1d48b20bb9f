using UnityEngine;

namespace com.selredor.salvation.scene.gamescene.tools
{
    /// <summary>
    /// 道具基类
    /// </summary>
    public abstract class BaseTool : MonoBehaviour
    {
        [Header("道具名称:")]
        public string Name;

        /// <summary>
        /// 执行道具效果
        /// </summary>
        public abstract void Excute();

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// 当前对象是否在摄像机范围内
        /// </summary>
        /// <param name="bounds"></param>
        /// <returns></returns>
        public bool IsInCamera(Bounds bounds)
        {
            Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
            return GeometryUtility.TestPlanesAABB(planes, bounds);
        }
    }
}
