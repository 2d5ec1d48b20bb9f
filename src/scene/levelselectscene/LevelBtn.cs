using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.selredor.salvation.common;
using com.selredor.salvation.common.vo;

namespace com.selredor.salvation.scene.levelselectscene
{
    /// <summary>
    /// 关卡按钮,Index为当前章节中关卡的序号(从0开始)
    /// </summary>
    public class LevelBtn : MonoBehaviour
    {
        [Header("关卡序号:")]
        public int Index;

        [Header("锁:")]
        public Transform Lock;

        private LevelVO _Level;     //对应的关卡

        // Use this for initialization
        void Start()
        {
            List<LevelVO> levels = LevelManager.Instance().GetLevelByChapter(GlobalManager.Instance().CurrentChapterID);
            //超出本章节关卡数的按钮隐藏
            if (Index >= levels.Count)
            {
                gameObject.SetActive(false);
                return;
            }
            _Level = levels[Index];

            // Unlocked only when the current chapter's "unlock" entry lists the level's ID in "sub".
            bool isUnlock = false;
            foreach (JsonData chapter in GlobalManager.Instance().SaveData["unlock"])
            {
                if (chapter["name"].Equals(GlobalManager.Instance().CurrentChapterID))
                {
                    foreach (JsonData level in chapter["sub"])
                    {
                        if (level.Equals(_Level.ID))
                        {
                            isUnlock = true;
                            break;
                        }
                    }
                    break;
                }
            }
            Lock.gameObject.SetActive(!isUnlock);
        }

        /// <summary>
        /// 点击进入关卡,扣除体力成功才进入
        /// </summary>
        public void OnClick()
        {
            //该关卡是否解锁
            if (Lock.gameObject.activeSelf)
            {
                return;
            }
            if (EnergySystem.Instance().UseEnergy())
            {
                GlobalManager.Instance().CurrentLevelID = _Level.ID;
                SceneManager.LoadScene(_Level.Scene);
            }
        }
    }
}
