/*
 * Runs one level scene: it follows the water-drop character with the camera, shifts the camera up
 * or down between two floors, and handles pause, restart, quit and the end of the level. Start
 * reads the save data to hide a target item that was already collected, fades in, starts the music
 * and reports the level start to analytics. Each frame Update watches IsPass, which other code
 * sets. The first time it is true, the finish is reported, the next level is unlocked and saved,
 * and a fade-out then loads the chapter's cut-scene. Other scripts reach the character, the clocks
 * and the sewage through Instance().
 */
using com.selredor.salvation.common;
using com.selredor.utils;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using Umeng;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace com.selredor.salvation.scene.gamescene
{
    /// <summary>
    /// 场景控制器
    /// </summary>
    public class Manager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so Instance() returns null before any Manager has awoken, and returns the
        /// most recent one if several have.
        /// </summary>
        private static Manager _Instance;

        private string _SceneName;      //当前场景名
        /// <summary>
        /// Filled in Start with every object tagged "Clock"; Timer pauses each of them.
        /// </summary>
        private List<Transform> _Clocks;   //场景钟摆对象

        public List<Transform> Clocks
        {
            get { return _Clocks; }
            set { _Clocks = value; }
        }


        [Header("水珠人:")]
        public Transform WaterMan;

        [Header("摄像机开始跟随点:")]
        public Transform StartFollowPoint;

        [Header("摄像机结束跟随点:")]
        public Transform EndFollowPoint;

        [Header("摄像机向上移动点:")]
        public Transform CamMoveUpPoint;

        [Header("摄像机向下移动点:")]
        public Transform CamMoveDownPoint;

        [Header("摄像机上下移动的距离")]
        public float MoveUpDistance;

        [Header("场景背景:")]
        public Transform Bg;

        [Header("道具:")]
        public List<Transform> Tools;

        [Header("污水对象:")]
        public Transform Sewage;

        [Header("场景遮罩:")]
        public Transform Mesk;

        [Header("继续按钮:")]
        public Transform ResumeBtn;

        [Header("目标物品:")]
        public Transform TargetObj;

        /// <summary>
        /// True only while the character's x lies strictly between StartFollowPoint and
        /// EndFollowPoint.
        /// </summary>
        private bool _IsFollow;                 //摄像机是否应该跟随人
        /// <summary>
        /// Recomputed only while the character is outside the follow range, so the gap captured
        /// just before he enters it is kept for the whole time the camera follows.
        /// </summary>
        private Vector3 _WaterManOffset;        //摄像机与人之间的位置差
        private bool _CamIsUp;                  //摄像机是否移动到上方
        private bool _IsPassDoFinished;         //通关后需要做的事是否已完成

        [NonSerialized]
        public bool IsPass;                     //是否已经通过

        /// <summary>
        /// Set while a vertical tween runs and cleared by its completion callback; horizontal
        /// following waits until it is cleared.
        /// </summary>
        private bool _IsCamMoveForVertical;     //摄像机是否正在上下移动

        private void Awake()
        {
            _IsFollow = false;
            _CamIsUp = false;
            _IsPassDoFinished = false;
            _SceneName = SceneManager.GetActiveScene().name;
            _IsCamMoveForVertical = false;
            _Instance = this;
        }

        // Use this for initialization
        void Start()
        {
            // Reset before the save-data check below, which sets it again only if this level's
            // target is recorded.
            GlobalManager.Instance().IsGetTargetObj = false;
            GameObject[] clocks = GameObject.FindGameObjectsWithTag("Clock");               //获取所有的钟摆
            _Clocks = new List<Transform>();
            foreach (GameObject clock in clocks)
            {
                _Clocks.Add(clock.transform);
            }

            for (int i = 0; i < GlobalManager.Instance().SaveData["unlock"].Count; i++)
            {
                // Finds the save entry of the current chapter; every other entry is skipped.
                if (GlobalManager.Instance().SaveData["unlock"][i]["name"].Equals(GlobalManager.Instance().CurrentChapterID))
                {
                    
                    foreach (var temp in GlobalManager.Instance().SaveData["unlock"][i]["getTarget"])
                    {
                       
                        // The level number is the part of CurrentLevelID after the first
                        // underscore, e.g. "2_5" gives "5", and it is compared with each recorded
                        // "getTarget" value; an ID without an underscore makes the index throw.
                        if (temp.ToString() == GlobalManager.Instance().CurrentLevelID.Split('_')[1])
                        {
                            TargetObj.gameObject.SetActive(false);
                            GlobalManager.Instance().IsGetTargetObj = true;
                            break;
                        }
                    }
                    break;
                }
            }

            FadeIn();

            //播放BGM:
            MusicPlayer.Instance.Play(MusicPlayer.MUSIC.GameSceneMusic);
            MusicPlayer.Instance.ChangeVolume(0.5f);
            Debug.Log("向友盟发送数据" + _SceneName);
            GA.StartLevel(_SceneName);
        }

        // Update is called once per frame
        private void Update()
        {
            //当人到达终点，说明已经通过
            if (IsPass && !_IsPassDoFinished)
            {
                // Guarded by _IsPassDoFinished, so reporting, unlocking and the fade-out happen
                // once per level even though IsPass stays true.
                GA.FinishLevel(_SceneName);
                UnlockNextLevel();
                _IsPassDoFinished = true;
                FadeOut();
            }
        }

        //固定更新
        private void FixedUpdate()
        {
            //判断当前的人的位置是否已经在指定位置
            if (WaterMan.position.x > StartFollowPoint.position.x && WaterMan.position.x < EndFollowPoint.position.x)
            {
                _IsFollow = true;
            }
            else
            {
                _IsFollow = false;
                _WaterManOffset = transform.position - WaterMan.position;
            }

            if (_IsFollow && _IsCamMoveForVertical == false)
            {
                // Only x follows; y is held at the camera's own height, so vertical changes come
                // only from the up and down tweens below.
                Vector3 target = WaterMan.position + _WaterManOffset;
                target.y = transform.position.y;
                // In FixedUpdate, Time.deltaTime is the fixed step, so with 0.02 s the camera
                // covers 2% of the remaining gap each step and eases in rather than snapping; the
                // background then takes the camera's x.
                transform.position = Vector3.Lerp(transform.position, target,
                                                       1f * Time.deltaTime);

                //背景偏移
                Bg.position = new Vector3(transform.position.x, Bg.position.y, 0);
            }

            //当人在上面且摄像机不在上面, 摄像机上方移动
            if (WaterMan.position.y > CamMoveUpPoint.position.y && !_CamIsUp
                && WaterMan.GetComponent<WaterdropMan>().IsOnGround)
            {
                WaterMan.GetComponent<WaterdropMan>().IsNotControll = true;
                // The up move needs the character above CamMoveUpPoint, standing on ground, with
                // the camera not already up; _CamIsUp then flips so the next move can only be
                // downward. Example: MoveUpDistance 5 from camera y 0 tweens to y 5.
                Vector3 target = new Vector3(transform.position.x, transform.position.y + MoveUpDistance, transform.position.z);
                CamMoveForVertical(target);
                _CamIsUp = true;
                WaterMan.GetComponent<WaterdropMan>().IsNotControll = false;
            }

            //当人在下面 且摄像机不在下面，则摄像机向下移动
            if (WaterMan.position.y < CamMoveDownPoint.position.y && _CamIsUp
                && WaterMan.GetComponent<WaterdropMan>().IsOnGround)
            {
                WaterMan.GetComponent<WaterdropMan>().IsNotControll = true;
                // Mirror of the up move: once the character is below CamMoveDownPoint while the
                // camera is up, the camera tweens back down by MoveUpDistance.
                Vector3 target = new Vector3(transform.position.x, transform.position.y - MoveUpDistance, transform.position.z);
                CamMoveForVertical(target);
                _CamIsUp = false;
                WaterMan.GetComponent<WaterdropMan>().IsNotControll = false;
            }


        }

        /// <summary>
        /// 获得Manager的唯一实例
        /// </summary>
        /// <returns></returns>
        public static Manager Instance()
        {
            return _Instance;
        }

        /// <summary>
        /// 重新开始当前关卡
        /// </summary>
        public void RePlay()
        {
            // Reported as a failure for analytics before the scene is reloaded or left.
            GA.FailLevel(_SceneName);
            GlobalManager.Instance().IsGetTargetObj = false;

            // A replay costs energy. With enough energy the same scene reloads; otherwise the
            // chapter and level IDs are cleared and the chapter select scene loads.
            if (EnergySystem.Instance().UseEnergy())
            {
                SceneManager.LoadScene(_SceneName);
            }
            else
            {
                GlobalManager.Instance().CurrentLevelID = null;
                GlobalManager.Instance().CurrentChapterID = null;
                SceneManager.LoadScene("Chapter Select");
            }
        }

        /// <summary>
        /// 解锁下一关
        /// </summary>
        private void UnlockNextLevel()
        {
            // A null result means there is no next level, and nothing is unlocked or saved.
            string nextLevel = LevelManager.Instance().GetNextLevel(GlobalManager.Instance().CurrentLevelID);
            Debug.Log("下一关是" + nextLevel);
            if (nextLevel != null)
            {
                //首先增加解锁记录
                for (int i = 0; i < GlobalManager.Instance().SaveData["unlock"].Count; i++)
                {
                    // Only the current chapter's entry is searched; its "sub" array lists the
                    // unlocked level IDs.
                    if (GlobalManager.Instance().SaveData["unlock"][i]["name"].Equals(GlobalManager.Instance().CurrentChapterID))
                    {
                        Debug.Log("查询是否已解锁" + nextLevel);
                        //存储是否有下一关的记录
                        bool isHadLevel = false;
                        //循环子章节
                        foreach (JsonData temp in GlobalManager.Instance().SaveData["unlock"][i]["sub"])
                        {
                            //如果有当前记录
                            if (temp.Equals(nextLevel))
                            {
                                Debug.Log(nextLevel + "已解锁");
                                //则设置存有当前关卡的变量为true
                                isHadLevel = true;
                                break;
                            }
                        }
                        //如果没有记录
                        if (!isHadLevel)
                        {
                            Debug.Log("增加解锁记录" + nextLevel);
                            //则添加当前的关卡
                            GlobalManager.Instance().SaveData["unlock"][i]["sub"].Add(nextLevel);

                            //保存数据
                            SaveFileUtil.Instance().Save(GlobalManager.Instance().SaveData);
                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 暂停游戏
        /// </summary>
        public void Pause()
        {
            // With timeScale 0, Time.deltaTime becomes 0, so the deltaTime countdowns in this
            // scene (sewage, blowers, sponges, drop boxes) stop until Resume sets it back to 1.
            Time.timeScale = 0;
            Mesk.gameObject.SetActive(true);
            ResumeBtn.gameObject.SetActive(true);
        }

        /// <summary>
        /// 恢复游戏
        /// </summary>
        public void Resume()
        {
            Time.timeScale = 1;
            Mesk.gameObject.SetActive(false);
            ResumeBtn.gameObject.SetActive(false);
        }

        /// <summary>
        /// 退出关卡回到主场景
        /// </summary>
        public void Quit()
        {
            SceneManager.LoadSceneAsync("MainScene");
        }


        void OnApplicationPause(bool pause)
        {
            // Only the pausing side is handled; when the app returns, the game stays paused with
            // the resume button shown until Resume is called.
            if (pause)
            {
                Pause();
            }
        }


        /// <summary>
        /// 渐入效果
        /// </summary>
        private void FadeIn()
        {
            iTween.CameraFadeAdd();         //在摄像机前添加一个黑幕，使用Unity控制Alpha

            Hashtable ht = new Hashtable();
            // Fades from a half-dark overlay to clear over 2 seconds.
            ht.Add("amount", 0.5f);        //设置透明度
            ht.Add("time", 2f);            //动画播放时间
            ht.Add("easeType", iTween.EaseType.easeInQuad);       //播放方式

            iTween.CameraFadeFrom(ht);      //从全黑变化到全透明
        }

        private void FadeOut()
        {
            iTween.CameraFadeAdd();         //在摄像机前添加一个黑幕，使用Unity控制Alpha

            Hashtable ht = new Hashtable();
            ht.Add("amount", 1f);        //设置透明度
            // iTween calls GoToNextScene by name on this object when the fade ends: 1.5 s of delay
            // plus a 2 s fade, so the next scene loads about 3.5 s after the level is passed.
            ht.Add("oncomplete", "GoToNextScene");
            ht.Add("oncompletetarget", gameObject);
            ht.Add("time", 2f);            //动画播放时间
            ht.Add("delay", 1.5f);
            ht.Add("easeType", iTween.EaseType.easeInQuad);       //播放方式

            iTween.CameraFadeTo(ht);      //从全透明变化到全黑
        }

        private void GoToNextScene()
        {
            // For chapter ID "3" this loads "Chapter_3_CutScenes".
            SceneManager.LoadSceneAsync("Chapter_" + GlobalManager.Instance().CurrentChapterID + "_CutScenes");
        }

        /// <summary>
        /// 垂直移动摄像机
        /// </summary>
        /// <param name="target">目标点</param>
        private void CamMoveForVertical(Vector3 target)
        {
            // Set before the tween starts, so horizontal following in FixedUpdate stops at once.
            _IsCamMoveForVertical = true;
            Hashtable hashtable = new Hashtable();
            hashtable.Add("position", target);          //目标位置
            // The completion method is found by name on this object, so renaming
            // CamMoveUpOrDownFinished would leave horizontal following stopped.
            hashtable.Add("oncomplete", "CamMoveUpOrDownFinished");
            hashtable.Add("oncompletetarget", gameObject);
            hashtable.Add("time", 0.5f); //移动速度
            hashtable.Add("easeType", iTween.EaseType.linear); //移动方式
            iTween.MoveTo(gameObject, hashtable);
        }


        private void CamMoveUpOrDownFinished()
        {
            _IsCamMoveForVertical = false;
        }


    }
}
