/*
 * Plain data holder for one level: its id, used by LevelManager.GetNextLevel, and the scene name,
 * both read from a "level" element's attributes.
 */
namespace com.selredor.salvation.common.vo
{
    public class LevelVO
    {
        private string _ID;//关卡ID
        private string _Scene;//关卡对应的场景名称

        public LevelVO()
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

        public string Scene
        {
            set
            {
                _Scene = value;
            }
            get
            {
                return _Scene;
            }
        }
    }
}
