/*
 * Turns keyboard input into the player's CharacterControl flags, which Start fetches from the
 * WaterMan object via Manager. A and S act as left and right, and pressing one while the other is
 * held releases the other, so the newest direction wins. Release clears the flag and its press
 * time. J sets the jump flag while held.
 */
using UnityEngine;
using System;
using com.selredor.salvation.scene.gamescene;

namespace com.selredor.salvation.input
{
    public class KeyInput : MonoBehaviour
    {
        private CharacterControl _Controller;

        // Use this for initialization
        void Start()
        {
            _Controller = Manager.Instance().WaterMan.GetComponent<CharacterControl>();
        }

        // Update is called once per frame
        void Update()
        {
            GetKeyInput();
        }

        private void GetKeyInput()
        {
            // Seconds since 1970-01-01 in local time, stamped on each press so the two directions
            // can be compared.
            TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // a按下
            if (Input.GetKeyDown(KeyCode.A))
            {
                _Controller.IsLeftBtnPress = true;
                _Controller.LeftBtnPressTime = ts.TotalSeconds;
                // The new A press has just taken the current time, so it is at least the held S
                // press time and right is released. Holding S, then pressing A, moves left.
                if (_Controller.IsRightBtnPress && _Controller.LeftBtnPressTime >= _Controller.RightBtnPressTime)
                {
                    _Controller.IsRightBtnPress = false;
                }
            }
            // a抬起
            if (Input.GetKeyUp(KeyCode.A))
            {
                _Controller.IsLeftBtnPress = false;
                // A press time of 0 marks the button as not held.
                _Controller.LeftBtnPressTime = 0;
            }

            // s按下
            if (Input.GetKeyDown(KeyCode.S))
            {
                _Controller.IsRightBtnPress = true;
                _Controller.RightBtnPressTime = ts.TotalSeconds;
                // Mirrors the A case: a new S press overrides a held A.
                if (_Controller.IsLeftBtnPress && _Controller.RightBtnPressTime >= _Controller.LeftBtnPressTime)
                {
                    _Controller.IsLeftBtnPress = false;
                }
            }
            // s抬起
            if (Input.GetKeyUp(KeyCode.S))
            {
                _Controller.IsRightBtnPress = false;
                _Controller.RightBtnPressTime = 0;
            }

            // j按下
            if (Input.GetKeyDown(KeyCode.J))
            {
                _Controller.IsJumpBtnPress = true;
            }
            // j抬起
            if (Input.GetKeyUp(KeyCode.J))
            {
                _Controller.IsJumpBtnPress = false;
            }
        }
    }
}
