using LitJson;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.selredor.utils;
using com.selredor.salvation.common;

namespace com.selredor.salvation.scene.titlefilmscene
{
    /// <summary>
    /// 片头动画场景控制器,播完后记录已看过并进入关卡选择
    /// </summary>
    public class Manager : MonoBehaviour
    {
        [Header("背景音乐:")]
        public MusicPlayer.MUSIC Music = MusicPlayer.MUSIC.Chapter_1_TitleFilmMusic;

        [Header("片头动画时长(秒):")]
        public float FilmLength;

        // Use this for initialization
        void Start()
        {
            MusicPlayer.Instance.Play(Music);
            StartCoroutine(PlayFilm());
        }

        /// <summary>
        /// 等待片头播完,保存当前章节的"isShowFilm"为true,进入关卡选择
        /// </summary>
        /// <returns></returns>
        private IEnumerator PlayFilm()
        {
            yield return new WaitForSeconds(FilmLength);
            foreach (JsonData chapter in GlobalManager.Instance().SaveData["unlock"])
            {
                if (chapter["name"].Equals(GlobalManager.Instance().CurrentChapterID))
                {
                    chapter["isShowFilm"] = true;
                    break;
                }
            }
            SaveFileUtil.Instance().Save(GlobalManager.Instance().SaveData);
            SceneManager.LoadScene("Level Select");
        }
    }
}
