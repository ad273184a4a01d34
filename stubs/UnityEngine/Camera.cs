// Stand-in for UnityEngine.Camera: a camera's settings and its projection between world, viewport and screen points.
namespace UnityEngine
{
	/// <summary>
	/// Camera looking along its transform's forward axis. Nothing is rendered; the projection math (perspective or
	/// orthographic, over <see cref="rect"/> of the screen) is real.
	/// </summary>
	public partial class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic = false;
		public float orthographicSize = 5f;
		public float depth = 0f;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>The first enabled camera on an active object tagged "MainCamera", or null.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera cam in FindObjectsOfType<Camera>())
				{
					if (cam.isActiveAndEnabled && cam.CompareTag("MainCamera"))
					{
						return cam;
					}
				}
				return null;
			}
		}

		/// <summary>The part of the screen the camera draws to, in pixels.</summary>
		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		/// <summary>Width over height of the view.</summary>
		public float aspect
		{
			get
			{
				Rect r = pixelRect;
				return (r.height > 0f) ? r.width / r.height : 1f;
			}
		}

		/// <summary>Half the view's height at the distance z in front of the camera.</summary>
		float HalfHeightAt(float z)
		{
			return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		/// <summary>World point to viewport point (0..1 across the view; z = distance in front of the camera).</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformDirection(position - transform.position);
			float halfH = HalfHeightAt(local.z);
			float halfW = halfH * aspect;
			if (Mathf.Approximately(halfH, 0f))
			{
				return new Vector3(0.5f, 0.5f, local.z);
			}
			return new Vector3(local.x / halfW * 0.5f + 0.5f, local.y / halfH * 0.5f + 0.5f, local.z);
		}

		/// <summary>Viewport point (z = distance in front of the camera) to world point.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfH = HalfHeightAt(position.z);
			float halfW = halfH * aspect;
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * halfW, (position.y - 0.5f) * 2f * halfH, position.z);
			return transform.position + transform.TransformDirection(local);
		}

		/// <summary>World point to screen pixels (z = distance in front of the camera).</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		/// <summary>Screen pixels (z = distance in front of the camera) to world point.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			Vector3 v = new Vector3((r.width > 0f) ? (position.x - r.x) / r.width : 0.5f, (r.height > 0f) ? (position.y - r.y) / r.height : 0.5f, position.z);
			return ViewportToWorldPoint(v);
		}

		/// <summary>Ray from the near plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			if (orthographic)
			{
				return new Ray(near, transform.forward);
			}
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
			return new Ray(near, far - near);
		}

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			EngineFieldCopy.Copy(typeof(Camera), source, this);
		}
	}
}
