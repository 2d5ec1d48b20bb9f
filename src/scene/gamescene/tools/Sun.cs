using UnityEngine;

namespace com.selredor.salvation.scene.gamescene.tools
{
    /// <summary>
    /// 阳光道具
    /// </summary>
    public class Sun : BaseTool
    {

        [Header("污水对象:")]
        public Transform Sewage;

        [Header("下降高度：")]
        public float DropDistance;

        /// <summary>
        /// 执行道具效果
        /// </summary>
        public override void Excute()
        {
            // Once used, the sun falls under gravity and becomes a trigger, so it passes through
            // objects until it touches the sewage.
            transform.GetComponent<Rigidbody2D>().gravityScale = 1;
            //设置碰撞体为触发器
            transform.GetComponent<BoxCollider2D>().isTrigger = true;
        }
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// 碰到某物体
        /// </summary>
        /// <param name="collision"></param>
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.CompareTag("Sewage"))
            {
                // Destroy takes effect at the end of the frame, so the sound and Drop calls below
                // still run.
                Destroy(gameObject);
                SoundPlayer.Instance().Play(SoundPlayer.SOUND.SewageFall);
                Sewage.GetComponent<SewageManager>().Drop(DropDistance);
            }
        }
    }
}
