/*
 * Plain data holder for one chapter: its id, its name and its levels, which
 * LevelManager.LoadLevels fills from the levels XML in document order.
 */
using System.Collections.Generic;

namespace com.selredor.salvation.common.vo
{
    public class ChapterVO
    {
        private string _ID;//章节ID
        private string _Name;//章节名称
        /// <summary>
        /// Created with the object, so LoadLevels can Add levels without a null check. The setter
        /// replaces the list itself.
        /// </summary>
        private List<LevelVO> _Level = new List<LevelVO>();//一个章节拥有多个关卡
        public ChapterVO()
        {
        }

        public string ID
        {
            set
            {
                _ID = value;
            }
            get
            {
                return _ID;
            }
        }

        public string Name
        {
            set
            {
                _Name = value;
            }
            get
            {
                return _Name;
            }
        }

        public List<LevelVO> Level
        {
            set
            {
                _Level = value;
            }
            get
            {
                return _Level;
            }
        }
    }
}
