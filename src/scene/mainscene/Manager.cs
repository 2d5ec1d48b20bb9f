using UnityEngine;
using UnityEngine.SceneManagement;
using com.selredor.salvation.common;

namespace com.selredor.salvation.scene.mainscene
{
    /// <summary>
    /// 主场景控制器,游戏从这里开始
    /// </summary>
    public class Manager : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            //初始化游戏
            GlobalManager.Instance().GameInit();
            //播放背景音乐
            MusicPlayer.Instance.Play(MusicPlayer.MUSIC.UIMusic);
        }

        /// <summary>
        /// 开始按钮,进入章节选择
        /// </summary>
        public void OnClick()
        {
            SceneManager.LoadScene("Chapter Select");
        }
    }
}
