/*
 * Moves a three-page energy tutorial forward on each click, from step 1 to 2 and from 2 to 3. A
 * click on step 3 hides the whole tutorial and saves isShowTutorial as true, which keeps
 * Manager.Start from showing it again.
 */
using UnityEngine;
using com.selredor.salvation.common;
using LitJson;
using com.selredor.utils;

namespace com.selredor.salvation.scene.chapterselectscene
{
	public class EnergyTutorial : MonoBehaviour {
		[Header("第一步:")]
		public Transform Step_1;
		[Header("第二步:")]
		public Transform Step_2;
		[Header("第三步:")]
		public Transform Step_3;

		/// <summary>
		/// Starts at 1, so the first click assumes Step_1 is the page on screen.
		/// </summary>
		private int _CurrentStep = 1;

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

		public void OnClick()
		{
			if(_CurrentStep == 1)
			{
				Step_1.gameObject.SetActive(false);
				Step_2.gameObject.SetActive(true);
				_CurrentStep = 2;
			}
			else if(_CurrentStep == 2)
			{
				Step_2.gameObject.SetActive(false);
				Step_3.gameObject.SetActive(true);
				_CurrentStep = 3;
			}
			else
			{
				gameObject.SetActive(false);
				//保存数据，把教程状态改为true
				GlobalManager.Instance().SaveData["isShowTutorial"] = true;
				SaveFileUtil.Instance().Save(GlobalManager.Instance().SaveData);
			}
		}
	}
}
