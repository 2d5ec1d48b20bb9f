/*
 * Runs the chapter-select scene and exposes itself as a singleton for the buttons. At start it
 * plays the UI music, fades in and hooks OneWaySDK ad events. Those events toggle ad availability,
 * mute music during playback and grant energy after a completed ad. Each frame it swaps the ad
 * button images and handles hiding of the no-energy dialog; FadeOut ends by loading the chosen
 * chapter's next scene.
 */
using System;
using UnityEngine;
using System.Collections;
using LitJson;
using com.selredor.utils;
using UnityEngine.SceneManagement;
using com.selredor.salvation.common;


namespace com.selredor.salvation.scene.chapterselectscene
{
	public class Manager : MonoBehaviour {
		static Manager _Instance;
		[NonSerialized]
		public bool IsADReady;
		[Header("广告可播放按钮:")]
		public Transform ADPlayAvailable;
		[Header("广告不可播放按钮:")]
		public Transform ADPlayDisavailable;
		[Header("体力系统教程:")]
		public Transform EnergyTutorial;
		[Header("关于对话框:")]
		public Transform SettingDialog;
		[Header("GameCenter按钮:")]
		public Transform GameCenterBtn;
		[Header("没体力提示框:")]
		public Transform NoPowerDialog;
		/// <summary>
		/// ControlBtn.ShowAD sets this and the ad-finish handler clears it; RestoreEnergy grants
		/// nothing unless it is set.
		/// </summary>
		public bool IsBeginRestoreEnergy = false;
		public bool NoPowerDialogIsShow = false;

		public static Manager Instance()
		{
			return _Instance;
		}

		/// <summary>
		/// Assigned in Awake so the instance exists before any Start or button handler calls
		/// Instance(); with no Manager in the scene, Instance() returns null.
		/// </summary>
		void Awake()
		{
			_Instance = this;
		}


		// Use this for initialization
		void Start () {
			//播放背景音乐
			MusicPlayer.Instance.Play(MusicPlayer.MUSIC.UIMusic);
			//初始广告是可用的
			IsADReady = true;

			//渐亮
			FadeIn();



			#region 添加广告事件
			OneWaySDK.onOneWaySDKReadyEvent += delegate (string placement) 
			{
				Debug.Log("OneWay广告准备完毕");
				IsADReady = true;
			};

			OneWaySDK.onOneWaySDKDidStartEvent += delegate (string placement) 
			{
				Debug.Log("OneWaySDK广告开始播放");
				MusicPlayer.Instance.ChangeVolume(0f);
				IsADReady = false;
			};

			OneWaySDK.onOneWaySDKDidFinishEvent += delegate (string placement, string state) {
				Debug.Log("OneWaySDK广告播放完毕");
				MusicPlayer.Instance.ChangeVolume(0.5f);
				// Only an ad watched to the end grants energy; a skipped one does not.
				if (state == "COMPLETED")
				{
					RestoreEnergy();
				}
				// Cleared whatever the result, so a skipped ad leaves later RestoreEnergy calls
				// inert.
				IsBeginRestoreEnergy = false;
			};

			OneWaySDK.onOneWaySDKDidErrorEvent += delegate (string err, string msg) {
				Debug.Log("OneWaySDK is err: " + err + ",message:" + msg);
			};
			#endregion

			GameCenterBtn.gameObject.SetActive(false);

			//判断体力值和教程状态，条件满足则显示教程
			if(!EnergySystem.Instance().IsEnergyFull() && !(bool)GlobalManager.Instance().SaveData["isShowTutorial"])
			{
				// EnergyTutorial sets the saved flag on its last step, so the tutorial shows only
				// until it is finished once.
				EnergyTutorial.gameObject.SetActive(true);
			}
		}
		
		// Update is called once per frame
		void Update () {

			//判断是否能用
			if(IsADReady)
			{
				ADPlayAvailable.gameObject.SetActive(true);
				ADPlayDisavailable.gameObject.SetActive(false);
			}
			if(!IsADReady)
			{
				ADPlayAvailable.gameObject.SetActive(false);
				ADPlayDisavailable.gameObject.SetActive(true);
			}
			//判断没有体力的提示框是否显示
			if(Input.touchCount == 0)
			{
				// A dialog opened by a touch's release is armed only once no finger is down, so
				// that same touch cannot close it; the next touch hides it.
				if(NoPowerDialog.gameObject.activeSelf)
				{
					NoPowerDialogIsShow = true;
				}
			}
			if(Input.touchCount > 0)
			{
				if(NoPowerDialogIsShow)
				{
					Debug.Log("隐藏提示框");
					NoPowerDialog.gameObject.SetActive(false);
					NoPowerDialogIsShow = false;
				}
			}
		}

		public void UpdateCountDown()
		{
			Debug.Log("减少补充体力的时间");
			EnergySystem.Instance().CutDownReplenishTime();
		}

		public void RestoreEnergy()
		{
			if(IsBeginRestoreEnergy)
			{
				EnergySystem.Instance().ReplenishEnergy(
					TimeUtil.GetTimeSpanForSecond(DateTime.Now) + 
					EnergySystem.Instance().ReplenishInterval, 
					1
				);
			}
		}

		void FadeIn()
		{
			iTween.CameraFadeAdd();
			Hashtable fadeDatas = new Hashtable();
			fadeDatas.Add("amount", 0.5f);
			fadeDatas.Add("time", 1.0f);
			fadeDatas.Add("easeType", iTween.EaseType.easeInQuad);

			iTween.CameraFadeFrom(fadeDatas);
		}

		public void FadeOut()
		{
			iTween.CameraFadeAdd();
			Hashtable fadeDatas = new Hashtable();
			fadeDatas.Add("amount", 0.5f);
			// iTween calls GoToNextScene by name on this GameObject when the fade ends, so that
			// method name must stay in step with this string.
			fadeDatas.Add("oncomplete", "GoToNextScene");
			fadeDatas.Add("oncompletetarget", gameObject);
			fadeDatas.Add("time", 0.8f);
			fadeDatas.Add("easeType", iTween.EaseType.easeInQuad);

			iTween.CameraFadeTo(fadeDatas);
		}

		/// <summary>
		/// Finds the unlock entry whose name equals CurrentChapterID. isShowFilm true loads Level
		/// Select, and false loads the title film, e.g. ID 2 gives Chapter_2_Title_Film. With no
		/// matching entry, no scene loads.
		/// </summary>
		void GoToNextScene()
		{
			JsonData clips = GlobalManager.Instance().SaveData["unlock"];
			foreach(JsonData clip in clips)
			{
				if(clip["name"].Equals(GlobalManager.Instance().CurrentChapterID))
				{
					if((bool)clip["isShowFilm"])
					{
						SceneManager.LoadSceneAsync("Level Select");
					}
					else
					{
						SceneManager.LoadSceneAsync(
							"Chapter_" + GlobalManager.Instance().CurrentChapterID 
							+ "_Title_Film"
						);
					}
				}
			}
		}
	}
}
