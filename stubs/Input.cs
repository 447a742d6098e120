// Stand-in for the Unity engine's input (UnityEngine.Input, KeyCode, Touch). There is no device:
// the host sets the state each frame from its input script, and the game reads it as from Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		A, N, X, Alpha0, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0,
		JoystickButton0, JoystickButton1, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10,
		JoystickButton13, JoystickButton14, JoystickButton15
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static bool[] mouseButtons = new bool[3];
		static List<Touch> touches = new List<Touch>();

		/// <summary>Set by the host: whether the device has a touch screen.</summary>
		public static bool touchSupported;
		/// <summary>Pointer position in screen pixels, origin at the bottom left.</summary>
		public static Vector3 mousePosition;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldLastFrame.Contains(key); }
		public static bool GetMouseButton(int button) { return mouseButtons[button]; }

		public static float GetAxisRaw(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		// The host's side: set this frame's state, and close the frame after the game has run.
		public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetMouseButton(int button, bool down) { mouseButtons[button] = down; }

		public static void SetTouch(int fingerId, Vector2 position)
		{
			Touch t = new Touch { fingerId = fingerId, position = position };
			int i = touches.FindIndex(x => x.fingerId == fingerId);
			if (i < 0) touches.Add(t); else touches[i] = t;
		}

		public static void EndTouch(int fingerId) { touches.RemoveAll(x => x.fingerId == fingerId); }

		public static void EndFrame() { heldLastFrame = new HashSet<KeyCode>(held); }

		public static void Reset()
		{
			held.Clear();
			heldLastFrame.Clear();
			axes.Clear();
			mouseButtons = new bool[3];
			touches.Clear();
			touchSupported = false;
			mousePosition = Vector3.zero;
		}
	}
}
