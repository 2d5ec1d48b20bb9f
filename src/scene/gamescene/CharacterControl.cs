/*
 * Holds the hero's key state: three press flags, plus press times in epoch seconds for left and
 * right, written by input and read every physics step.
 */
using UnityEngine;

namespace com.selredor.salvation.scene.gamescene
{
    /// <summary>
    /// 水珠人的按键状态,由输入脚本写入,水珠人读取
    /// </summary>
    public class CharacterControl : MonoBehaviour
    {
        public bool IsLeftBtnPress;         //左键是否按下
        public bool IsRightBtnPress;        //右键是否按下
        public bool IsJumpBtnPress;         //跳跃键是否按下

        //按下时间(距1970.1.1的秒数),抬起时为0
        public double LeftBtnPressTime;     //左键按下的时间
        public double RightBtnPressTime;    //右键按下的时间
    }
}
