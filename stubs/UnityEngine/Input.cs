// Stand-in for Unity's Input, Physics and Camera: the host or a test taps an object by name. That frame the touch
// Began, the next it Ended; the ray hits the tapped object only while it is active and its collider enabled.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static GameObject pendingTap, tapped;
		static Touch touch;

		public static int touchCount { get; private set; }

		// device tilt, set by the host or a test
		public static Vector3 acceleration;

		public static Touch GetTouch(int index) { return touch; }

		internal static void Reset()
		{
			pendingTap = tapped = null;
			touchCount = 0;
			acceleration = Vector3.zero;
		}

		// the tapped object of this frame, when the touch begins
		internal static GameObject BeginFrame()
		{
			if (pendingTap != null)
			{
				tapped = pendingTap;
				pendingTap = null;
				touchCount = 1;
				touch.phase = TouchPhase.Began;
				touch.position = Camera.main.WorldToScreenPoint(tapped.transform.position);
				return tapped;
			}
			if (touchCount == 1 && touch.phase == TouchPhase.Began) touch.phase = TouchPhase.Ended;
			else { touchCount = 0; tapped = null; }
			return null;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		internal static bool Hittable(GameObject go) { return go.activeInHierarchy && go.collider.enabled; }

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity); }

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			var go = Input.tapped;
			if (go == null || !Hittable(go)) return false;
			hit.transform = go.transform;
			return true;
		}
	}

	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	// 画面座標 = ワールド座標 + 画面の中心 (a fixed linear mapping)
	public class Camera : Behaviour
	{
		public static readonly Camera main = new Camera();

		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z); }

		public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z); }

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), new Vector3(0, 0, 1)); }
	}
}
