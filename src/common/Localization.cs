/*
 * Localizes one UI object a single time, once GlobalManager reports init finished. Until then
 * Update polls each frame. A text object gets the localized string and a font chosen by language.
 * An image object treats the localized string as a resource path and loads that sprite. After the
 * first pass the _IsFinished flag stops further work, so later language changes are not picked up.
 */
using UnityEngine;
using UnityEngine.UI;
using com.selredor.salvation.scene.chapterselectscene;
using com.selredor.utils;

namespace com.selredor.salvation.common
{
    public class Localization : MonoBehaviour
    {
        public enum ObjectType
        {
            text = 1,
            image = 2
        }

        [Header("物体类型:")]
        public ObjectType Type;

        [Header("文本标签:")]
        public string Key;

        /// <summary>
        /// Set after the first pass for either type, so each object is localized exactly once.
        /// </summary>
        bool _IsFinished = false;

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (GlobalManager.Instance().IsInitFinished() && !_IsFinished)
            {
                switch (this.Type)
                {
                    case ObjectType.text:          
                        string result = LocalizationUtil.Instance().GetText(this.Key);
                        // Example: "A^B#C" becomes "A,B", a line break, then "C".
                        this.GetComponent<Text>().text = result.Replace('^',',').Replace("#", "\r\n");
                        // Every language except en_US gets the "Fonts/zh" font at size 35, and
                        // en_US gets "Fonts/segoe print" at 26. The four listed keys keep the font
                        // set on the object.
                        if (LocalizationUtil.Instance().GetSystemLanuage() != "en_US")
                        {
                            if (Key != "Team" && Key != "TeamInfo" && Key != "Thanks" && Key != "CopyRight")
                            {
                                this.GetComponent<Text>().font = Resources.Load<Font>("Fonts/zh");
                                this.GetComponent<Text>().fontSize = 35;
                            }
                        }
                        else
                        {
                            if (Key != "Team" && Key != "TeamInfo" && Key != "Thanks" && Key != "CopyRight")
                            {
                                this.GetComponent<Text>().font = Resources.Load<Font>("Fonts/segoe print");
                                this.GetComponent<Text>().fontSize = 26;
                            }
                        }
                        break;
                    case ObjectType.image:
                        // If no sprite exists at that path, Resources.Load returns null and the
                        // renderer is left with no sprite.
                        Sprite sprite = Resources.Load<Sprite>(LocalizationUtil.Instance().GetText(this.Key));
                        this.GetComponent<SpriteRenderer>().sprite = sprite;
                        break;
                    default:
                        break;
                }
                this._IsFinished = true;
            }
            
        }
    }
}
