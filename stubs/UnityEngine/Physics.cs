// Stand-in for Unity: not the engine, only what the game's scripts call of it. Box colliders are
// axis-aligned boxes at their transform's position, scaled by its localScale; the camera is
// orthographic; the input is the mouse, and on Android the touches, which Unity reports as the mouse too.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		internal abstract Vector2 halfSize { get; }

		public bool OverlapPoint(Vector2 point)
		{
			Vector3 p = transform.position;
			Vector2 h = halfSize;
			return enabled && Math.Abs(point.x - p.x) <= h.x && Math.Abs(point.y - p.y) <= h.y;
		}

		internal bool overlaps(Collider2D other)
		{
			Vector3 p = transform.position, q = other.transform.position;
			Vector2 h = halfSize, k = other.halfSize;
			return Math.Abs(p.x - q.x) < h.x + k.x && Math.Abs(p.y - q.y) < h.y + k.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal override Vector2 halfSize => new Vector2(size.x * transform.localScale.x / 2f, size.y * transform.localScale.y / 2f);
	}

	public class Collision2D
	{
	}

	public static class Physics2D
	{
		/// <summary>The enabled collider under the point; where several are, the one with the lowest z.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D hit = null;
			foreach (Component c in Engine.components)
				if (c is Collider2D collider && collider.OverlapPoint(point) && (hit == null || collider.transform.position.z < hit.transform.position.z))
					hit = collider;
			return hit;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public int pixelWidth = 480;
		public int pixelHeight = 800;

		/// <summary>The first camera of the scene tagged MainCamera.</summary>
		public static Camera main => (Camera)Array.Find(FindObjectsOfType(typeof(Camera)), c => ((Camera)c).tag == "MainCamera");

		float unitsPerPixel => 2f * orthographicSize / pixelHeight;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (position.x - pixelWidth / 2f) * unitsPerPixel, eye.y + (position.y - pixelHeight / 2f) * unitsPerPixel, eye.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3((position.x - eye.x) / unitsPerPixel + pixelWidth / 2f, (position.y - eye.y) / unitsPerPixel + pixelHeight / 2f, position.z - eye.z);
		}
	}

	public enum TouchPhase { Began, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static bool held, pressed, released;
		static readonly List<Touch> touches = new List<Touch>();

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount => touches.Count;

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && pressed;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && released;
		}

		internal static void move(Vector3 screenPoint, bool buttonDown)
		{
			mousePosition = screenPoint;
			pressed |= buttonDown && !held;
			released |= !buttonDown && held;
			held = buttonDown;
		}

		/// <summary>A finger for this frame, reported as the mouse as well, as Unity does by default.</summary>
		internal static void touch(Vector3 screenPoint, TouchPhase phase)
		{
			touches.Add(new Touch { phase = phase, position = screenPoint });
			move(screenPoint, phase == TouchPhase.Began);
		}

		internal static void endFrame()
		{
			pressed = released = false;
			touches.Clear();
		}
	}
}
