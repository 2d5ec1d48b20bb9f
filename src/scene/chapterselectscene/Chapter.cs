/*
 * Marks a chapter as playable at scene start by looking its ID up in the saved unlock list and, on
 * a match, hiding the lock and showing the normal button image.
 */
using UnityEngine;
using LitJson;
using com.selredor.salvation.common;

namespace com.selredor.salvation.scene.chapterselectscene
{
	public class Chapter : MonoBehaviour {
		public string ChaperID;
		public Transform ButtonImageNormal;
		public Transform ButtonImagePress;
		public Transform Lock;



		// Use this for initialization
		void Start () {
			//关卡是否以解锁
			for(int i = 0; i < GlobalManager.Instance().SaveData["unlock"].Count; i++)
			{
				if(GlobalManager.Instance().SaveData["unlock"][i]["name"].Equals(ChaperID))
				{
					Lock.gameObject.SetActive(false);
					ButtonImageNormal.gameObject.SetActive(true);
					// Stops at the first match; with no match the lock keeps whatever state the
					// scene gave it.
					break;
				}
			}

		}
		
		// Update is called once per frame
		void Update () {
		}
	}
}
