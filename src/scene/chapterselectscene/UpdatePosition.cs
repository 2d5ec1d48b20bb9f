/*
 * Places this UI element over Target once at start: Target's position goes through the main camera
 * to screen space, then into the canvas's local space. The Vector2 parameter drops Target's z, so
 * the projection uses z zero.
 */
using UnityEngine;

namespace com.selredor.salvation.scene.chapterselectscene
{
	public class UpdatePosition : MonoBehaviour {
		public Canvas canvas;

		public Transform Target;

		// Use this for initialization
		void Start () {
			GetComponent<RectTransform>().anchoredPosition = TransformWorldToUIPosition(Target.position);
		}
		
		// Update is called once per frame
		void Update () {
		}

		Vector2 TransformWorldToUIPosition(Vector2 worldPosition)
		{
			Vector2 screenPoint = Camera.main.WorldToScreenPoint(worldPosition);
			Vector2 localPoint;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(
				canvas.transform as RectTransform, screenPoint, canvas.worldCamera, out localPoint
			);
			return localPoint;
		}
	}
}
