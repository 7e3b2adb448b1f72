/*
 * Stand-in for the game engine's space, camera and physics (namespace UnityEngine): Transform
 * hierarchies, an orthographic Camera with its viewport rect, BoxColliders and Physics.Raycast.
 * Only the orthographic projection is worked out, since the game's camera is orthographic.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> m_children = new List<Transform>();
		Transform m_parent;
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		/// <summary>Kept at unit length, as the engine keeps it, so that turning every frame does not drift.</summary>
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value.normalized; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform parent, bool keepWorld)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = parent;
			if (parent != null)
				parent.m_children.Add(this);
			if (!keepWorld)
				return;
			position = pos;
			rotation = rot;
			Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
			m_localScale = new Vector3(Divide(scale.x, parentScale.x), Divide(scale.y, parentScale.y), Divide(scale.z, parentScale.z));
		}

		static float Divide(float a, float b)
		{
			return b == 0 ? 0 : a / b;
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, point);
			return m_parent == null ? p : m_parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = m_parent == null ? point : m_parent.InverseTransformPoint(point);
			p = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
			return new Vector3(Divide(p.x, m_localScale.x), Divide(p.y, m_localScale.y), Divide(p.z, m_localScale.z));
		}

		/// <summary>Turns by Euler angles in local space.</summary>
		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = m_localRotation * Quaternion.Euler(eulerAngles);
		}

		/// <summary>Turns about a world axis through a world point.</summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public int GetChildCount() { return m_children.Count; }
		public Transform GetChild(int index) { return m_children[index]; }

		public IEnumerator GetEnumerator()
		{
			return m_children.ToArray().GetEnumerator();
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled BoxCollider of an active scene object along the ray, within maxDistance.
		/// A box that the ray starts inside is not hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (Component c in Engine.s_components)
			{
				if (!(c is BoxCollider box) || !box.enabled || !box.gameObject.active)
					continue;
				float t = Enter(box, ray);
				if (t >= 0 && t <= nearest)
				{
					nearest = t;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = box };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>Where the ray enters the box, or -1 when it misses or starts inside.</summary>
		static float Enter(BoxCollider box, Ray ray)
		{
			Transform tr = box.transform;
			Vector3 centre = tr.TransformPoint(box.center) - ray.origin;
			Vector3 half = Vector3.Scale(box.size, tr.lossyScale) * 0.5f;
			Vector3[] axes = { tr.right, tr.up, tr.forward };
			float[] extents = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float e = Vector3.Dot(axes[i], centre), f = Vector3.Dot(axes[i], ray.direction);
				if (Math.Abs(f) < 1e-7f)
				{
					if (Math.Abs(e) > extents[i])
						return -1;
					continue;
				}
				float t1 = (e - extents[i]) / f, t2 = (e + extents[i]) / f;
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			return enter <= exit && enter >= 0 ? enter : -1;
		}
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);

		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }

		/// <summary>The enabled camera of an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.s_components)
					if (c is Camera cam && cam.enabled && cam.gameObject.active && cam.tag == "MainCamera")
						return cam;
				return null;
			}
		}

		Rect Pixels
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		/// <summary>A screen point (pixels, origin bottom left) at z units before the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect px = Pixels;
			float vx = (p.x - px.x) / px.width * 2 - 1, vy = (p.y - px.y) / px.height * 2 - 1;
			return transform.position + transform.right * (vx * orthographicSize * px.width / px.height) + transform.up * (vy * orthographicSize) + transform.forward * p.z;
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Rect px = Pixels;
			Vector3 d = w - transform.position;
			float vx = Vector3.Dot(d, transform.right) / (orthographicSize * px.width / px.height), vy = Vector3.Dot(d, transform.up) / orthographicSize;
			return new Vector3(px.x + (vx + 1) / 2 * px.width, px.y + (vy + 1) / 2 * px.height, Vector3.Dot(d, transform.forward));
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
		}
	}
}
