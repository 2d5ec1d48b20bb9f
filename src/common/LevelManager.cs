/*
 * Reads the "Levels" XML resource into a static dictionary of chapters keyed by chapter id, each
 * holding its levels in document order, and answers lookups on it. GameInit calls LoadLevels once
 * at start-up. GetNextLevel relies on level ids of the form "<chapter>_<number>", numbered from 1
 * up to the chapter's level count.
 */
using com.selredor.salvation.common.vo;
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace com.selredor.salvation.common
{
    public class LevelManager
    {
        private static object lockHelper = new object();
        private static LevelManager _instance;

        /// <summary>
        /// Static, so all instances share it. It is filled only by LoadLevels and grows with each
        /// call.
        /// </summary>
        private static Dictionary<string, ChapterVO> _CHAPTER = new Dictionary<string, ChapterVO>();

        public LevelManager()
        {
        }


        public static LevelManager Instance()
        {
            if (_instance == null)
                lock (lockHelper)
                {
                    if (_instance == null) _instance = new LevelManager();
                }
            return _instance;
        }

        /// <summary>
        /// 加载关卡数据
        /// </summary>
        public void LoadLevels()
        {
            XmlDocument doc = new XmlDocument();
            // Resources.Load returns null when the asset is missing, and the "as" cast then makes
            // .text throw.
            doc.LoadXml((Resources.Load("Levels") as TextAsset).text);

            XmlNode node = doc.SelectSingleNode("Levels");
            // Only "chapter" elements directly under the root "Levels" element are read.
            XmlNodeList chapterList = node.SelectNodes("chapter");
            foreach(XmlNode chapter in chapterList)
            {
                ChapterVO _chapter = new ChapterVO();
                _chapter.ID = ((XmlElement)chapter).GetAttribute("id");
                _chapter.Name = ((XmlElement)chapter).GetAttribute("name");
                XmlNodeList levelList = chapter.SelectNodes("level");
                // Levels keep their XML order, and each one takes its id and scene name from
                // attributes. GetAttribute returns an empty string when an attribute is absent.
                foreach (XmlElement level in levelList)
                {
                    LevelVO lv = new LevelVO();
                    lv.ID = level.GetAttribute("id");
                    lv.Scene = level.GetAttribute("scene");
                    _chapter.Level.Add(lv);
                }
                Debug.Log("章节" + _chapter.ID + "有" + _chapter.Level.Count + "个关卡");
                // Dictionary.Add throws on a repeated chapter id, so loading the same data twice
                // fails here.
                _CHAPTER.Add(_chapter.ID, _chapter);
            }
        }

        /// <summary>
        /// 根据章节ID获取此章节的所有关卡
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ChapterVO GetChapterByChapterID(string id)
        {
            // Returns null for an unknown id, whereas GetLevelByChapter below throws
            // KeyNotFoundException for one.
            if (_CHAPTER.ContainsKey(id))
            {
                return _CHAPTER[id];
            }
            return null;
        }


        /// <summary>
        /// 根据章节ID获取此章节所有关卡
        /// </summary>
        /// <param name="chapterID"></param>
        /// <returns></returns>
        public List<LevelVO> GetLevelByChapter(string chapterID)
        {
            return _CHAPTER[chapterID].Level;
        }

        /// <summary>
        /// 根据ID获取下一关卡ID
        /// </summary>
        /// <param name="currentLevelId"></param>
        /// <returns></returns>
        public string GetNextLevel(string currentLevelId)
        {
            Debug.Log("当前关卡ID是" + currentLevelId);
            string nextLevelId = null;
            // Example: "2_3" gives chapter "2" and level "3". If chapter 2 has 3 levels, the
            // result is null (last level); "2_1" gives "2_2". An id without '_' makes index [1]
            // throw.
            string chapterId = currentLevelId.Split('_')[0];
            string levelId = currentLevelId.Split('_')[1];
            int levelCount = _CHAPTER[chapterId].Level.Count;
            if (Int32.Parse(levelId) == levelCount)
            {
                nextLevelId = null;
                return nextLevelId;
            }
            nextLevelId = chapterId + "_" + (Int32.Parse(levelId) + 1);
            return nextLevelId;
        }
    }
}
