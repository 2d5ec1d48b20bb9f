using UnityEngine;

namespace com.selredor.salvation.scene.gamescene
{
    /// <summary>
    /// Holds a reference to the sewage manager; it has no behaviour of its own.
    /// </summary>
    public class Sweage : MonoBehaviour {

        [Header("污水管理器:")]
        public Transform Manager;

        // Use this for initialization
        void Start () {
            
        }
        
        // Update is called once per frame
        void Update () {
            
        }
    }
}
