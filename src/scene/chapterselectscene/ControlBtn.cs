/*
 * Routes clicks and presses from chapter-select buttons to the action chosen by BtnType: settings
 * toggles, ad playback, external links and chapter entry. Saved settings live in GlobalManager's
 * shared save data, and each change is written through SaveFileUtil. The dialogs belong to the
 * scene's Manager singleton. A chapter button works in two steps: OnPress shows the pressed image,
 * and OnPressUp restores it and then either opens the no-energy dialog or records the chapter ID
 * and starts Manager's fade-out, whose end loads the next scene.
 */
using UnityEngine;

using com.selredor.salvation.common;
using com.selredor.utils;
using UnityEngine.SceneManagement;
using LitJson;

namespace com.selredor.salvation.scene.chapterselectscene
{
	public class ControlBtn : MonoBehaviour {
		#region 按钮类型
		public enum BTN_TYPE
		{
			PlayAD = 1,
			Setting = 2,
			SelectChapter = 3,
			Music = 4,
			Sound = 5,
			CloseSetting = 6,
			FaceBook = 7,
			Twitter = 8,
			GameCenter = 9,
			TestAddEnergy = 10,
			TestUnlock = 11
		}
		#endregion
		public BTN_TYPE BtnType;

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

		public void OnClick()
		{
			// The click sound reads the saved sound flag before the switch runs. Pressing the
			// Sound toggle to turn sound off still plays the click, while turning it back on is
			// silent.
			if(GetComponent<AudioSource>() != null)
			{
				if((bool)GlobalManager.Instance().SaveData["sound"])
				{
					GetComponent<AudioSource>().Play();
				}
			}
			switch (BtnType) {
			case BTN_TYPE.PlayAD:
				ShowAD();
				break;
			case BTN_TYPE.Setting:
				ShowSettingDialog();
				break;
			case BTN_TYPE.SelectChapter:
				ChapterBtn_Click();
				break;
			case BTN_TYPE.Music:
				ChangeMusicState();
				break;
			case BTN_TYPE.Sound:
				ChangeSoundState();
				break;
			case BTN_TYPE.CloseSetting:
				CloseSettingDialog();
				break;
			case BTN_TYPE.FaceBook:
				OpenUrl();
				break;
			case BTN_TYPE.Twitter:
				OpenUrl();
				break;
			case BTN_TYPE.GameCenter:
				OpenUrl();
				break;
			case BTN_TYPE.TestAddEnergy:
				TestAddEnergy();
				break;
			case BTN_TYPE.TestUnlock:
				TestUnlock();
				// Reloading the scene reruns each Chapter.Start, so a chapter just added to the
				// unlock list shows as unlocked.
				SceneManager.LoadScene("Chapter Select");
				break;
			default:
				break;
			}
		}

		public void OnPress()
		{
			switch (BtnType) {
			case BTN_TYPE.SelectChapter:
				ChapterBtn_Press();
				break;
			default:
				break;
			}
		}

		public void OnPressUp()
		{
			switch (BtnType) {
			case BTN_TYPE.SelectChapter:
				ChapterBtn_PressUp();
				break;
			default:
				break;
			}
		}

		void ShowAD()
		{
			// Setting IsBeginRestoreEnergy before the ad starts arms Manager.RestoreEnergy, which
			// the ad-finish handler calls only for a completed view.
			if(Manager.Instance().IsADReady)
			{
				Debug.Log("播放广告");
				Manager.Instance().IsBeginRestoreEnergy = true;
				OneWaySDK.showPlacementID("1");
				//统计广告的播放量
				Umeng.Analytics.Event("SupplementPower_AD");
			}
		}

		void ShowSettingDialog()
		{

			// The On and Off children are set from the saved flags each time the dialog opens, so
			// the dialog always mirrors saved state.
			if((bool)GlobalManager.Instance().SaveData["music"])
			{
				Manager.Instance().SettingDialog.FindChild("Music/On").gameObject.SetActive(true);
				Manager.Instance().SettingDialog.FindChild("Music/Off").gameObject.SetActive(false);
			}
			else
			{
				Manager.Instance().SettingDialog.FindChild("Music/On").gameObject.SetActive(false);
				Manager.Instance().SettingDialog.FindChild("Music/Off").gameObject.SetActive(true);
			}
			if((bool)GlobalManager.Instance().SaveData["sound"])
			{
				Manager.Instance().SettingDialog.FindChild("Sound/On").gameObject.SetActive(true);
				Manager.Instance().SettingDialog.FindChild("Sound/Off").gameObject.SetActive(false);
			}
			else
			{
				Manager.Instance().SettingDialog.FindChild("Sound/On").gameObject.SetActive(false);
				Manager.Instance().SettingDialog.FindChild("Sound/Off").gameObject.SetActive(true);
			}
			Manager.Instance().SettingDialog.gameObject.SetActive(true);
		}


		void ChapterBtn_Click()
		{

		}

		/// <summary>
		/// UpdatePosition places this button over a chapter object, and that Target's child named
		/// Chapter holds the Chapter component. A locked chapter (Lock active) gets no pressed
		/// image.
		/// </summary>
		void ChapterBtn_Press()
		{
			//该关卡的引用
			Transform chapter = GetComponent<UpdatePosition>().Target.FindChild("Chapter");
			//该关卡是否解锁
			if(chapter.GetComponent<Chapter>().Lock.gameObject.activeSelf)
			{
				return;
			}
			chapter.GetComponent<Chapter>().ButtonImageNormal.gameObject.SetActive(false);
			chapter.GetComponent<Chapter>().ButtonImagePress.gameObject.SetActive(true);

		}

		/// <summary>
		/// Undoes ChapterBtn_Press, then decides entry. With zero energy it only shows
		/// NoPowerDialog, which Manager.Update hides on a later touch. Otherwise it stores the
		/// chapter ID before FadeOut, because GoToNextScene reads that ID when the fade ends.
		/// </summary>
		void ChapterBtn_PressUp()
		{
			//该关卡的引用
			Transform chapter = GetComponent<UpdatePosition>().Target.FindChild("Chapter");
			//该关卡是否解锁
			if(chapter.GetComponent<Chapter>().Lock.gameObject.activeSelf)
			{
				return;
			}
			chapter.GetComponent<Chapter>().ButtonImageNormal.gameObject.SetActive(true);
			chapter.GetComponent<Chapter>().ButtonImagePress.gameObject.SetActive(false);

			//根据体力和关卡状态进入游戏
			if(EnergySystem.Instance().Energy == 0)
			{
				Manager.Instance().NoPowerDialog.gameObject.SetActive(true);
			}
			else
			{
				GlobalManager.Instance().CurrentChapterID = chapter.GetComponent<Chapter>().ChaperID;
				Manager.Instance().FadeOut();
			}
		}

		void ChangeMusicState()
		{
			if((bool)GlobalManager.Instance().SaveData["music"])
			{
				//声音要关闭
				MusicPlayer.Instance.IsStopMusic = true;
				MusicPlayer.Instance.Stop();
				GlobalManager.Instance().SaveData["music"] = false;
				SaveFileUtil.Instance().Save(GlobalManager.Instance().SaveData);
				Manager.Instance().SettingDialog.FindChild("Music/On").gameObject.SetActive(false);
				Manager.Instance().SettingDialog.FindChild("Music/Off").gameObject.SetActive(true);
			}
			else
			{
				//声音要开启
				MusicPlayer.Instance.IsStopMusic = false;
				// Turning music back on always restarts the UI track, whatever was playing before
				// it stopped.
				MusicPlayer.Instance.Play(MusicPlayer.MUSIC.UIMusic);
				GlobalManager.Instance().SaveData["music"] = true;
				SaveFileUtil.Instance().Save(GlobalManager.Instance().SaveData);
				Manager.Instance().SettingDialog.FindChild("Music/On").gameObject.SetActive(true);
				Manager.Instance().SettingDialog.FindChild("Music/Off").gameObject.SetActive(false);
			}

		}

		void ChangeSoundState()
		{
			// Only the saved flag changes here; OnClick reads it on every later click to decide
			// whether to play its sound.
			if((bool)GlobalManager.Instance().SaveData["sound"])
			{
				//声音要关闭
				GlobalManager.Instance().SaveData["sound"] = false;
				SaveFileUtil.Instance().Save(GlobalManager.Instance().SaveData);
				Manager.Instance().SettingDialog.FindChild("Sound/On").gameObject.SetActive(false);
				Manager.Instance().SettingDialog.FindChild("Sound/Off").gameObject.SetActive(true);
			}
			else
			{
				//声音要开启
				GlobalManager.Instance().SaveData["sound"] = true;
				SaveFileUtil.Instance().Save(GlobalManager.Instance().SaveData);
				Manager.Instance().SettingDialog.FindChild("Sound/On").gameObject.SetActive(true);
				Manager.Instance().SettingDialog.FindChild("Sound/Off").gameObject.SetActive(false);
			}
		}

		void CloseSettingDialog()
		{
			Manager.Instance().SettingDialog.gameObject.SetActive(false);
		}

		void TestAddEnergy()
		{
			// Makes the same call as Manager.RestoreEnergy, but without the IsBeginRestoreEnergy
			// check: it passes now plus one ReplenishInterval, and 1.
			EnergySystem.Instance().ReplenishEnergy(
				TimeUtil.GetTimeSpanForSecond(System.DateTime.Now) + 
				EnergySystem.Instance().ReplenishInterval, 
				1
			);
		}

		void TestUnlock()
		{
			bool isFindChapter2 = false;

			// Adds chapter 2 only when no entry named "2" exists, so repeated clicks leave a
			// single entry.
			for(int i = 0; i < GlobalManager.Instance().SaveData["unlock"].Count; i++)
			{
				if(GlobalManager.Instance().SaveData["unlock"][i]["name"].Equals("2"))
				{
					isFindChapter2 = true;
					break;
				}
			}
			if(!isFindChapter2)
			{
				// name is what Chapter.Start and Manager.GoToNextScene match on, and isShowFilm
				// false makes GoToNextScene load the chapter's title-film scene. SetJsonType keeps
				// sub and getTarget arrays even while getTarget is empty.
				JsonData chapter2 = new JsonData();
				chapter2["name"] = "2";
				JsonData chapter2_sub = new JsonData();
				chapter2_sub.SetJsonType(JsonType.Array);
				chapter2_sub.Add("2_1");
				chapter2["sub"] = chapter2_sub;
				chapter2["isShowFilm"] = false;
				chapter2["targetCount"] = 10;
				JsonData chapter2_getTarget = new JsonData();
				chapter2_getTarget.SetJsonType(JsonType.Array);
				chapter2["getTarget"] = chapter2_getTarget;

				GlobalManager.Instance().SaveData["unlock"].Add(chapter2);
			
				SaveFileUtil.Instance().Save(GlobalManager.Instance().SaveData);
			}

		}

		/// <summary>
		/// The three link buttons share this method, so it switches on BtnType again; the Game
		/// Center entry shows the iOS achievements UI rather than a page.
		/// </summary>
		void OpenUrl()
		{
			switch (BtnType) {
			case BTN_TYPE.FaceBook:
				Application.OpenURL("https://www.facebook.com/examplegamestudio");
				break;
			case BTN_TYPE.Twitter:
				Application.OpenURL("https://twitter.com/ExampleGameStudio");
				break;
			case BTN_TYPE.GameCenter:
				IOSUtil.Instance().ShowAchievementsUI();
				break;
			}
		}
	}
}
