/*
 * A persistent singleton that holds five camera references: 2D, current 2D, 3D, current 3D and a
 * 3D render-texture camera. Other code assigns them through the setters. Each getter returns the
 * stored camera, or null with an error logged in debug builds, so callers must check for null.
 * Awake keeps one instance across scene loads.
 */
using UnityEngine;

public class CSCameraSelector : TSingleton<CSCameraSelector> {
	Camera m_2DCamera;
	Camera m_2DCurCamera;

	Camera m_3DCamera;
	Camera m_3DCurCamera;

	Camera m_RT3DCamera;

	#region Base Method

	protected override void Awake() {
		if (FindObjectsOfType(GetType()).Length > 1) {
			Destroy(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);
		}
	}

	#endregion

	#region Value

	public Camera _2DCamera {
		get {
			// Unity's overloaded != means a camera that has been destroyed also counts as missing
			// here and returns null.
			if (m_2DCamera != null) {
				return m_2DCamera;
			} else {
				if (CSUtils.IsDebug()) {
					Debug.LogError("#### Can Not Found 2D Camera. ####");
				}
				return null;
			}
		}
		set {
			m_2DCamera = value;
		}
	}

	public Camera _2DCurCamera {
		get {
			if (m_2DCurCamera != null) {
				return m_2DCurCamera;
			} else {
				if (CSUtils.IsDebug()) {
					Debug.LogError("#### Can Not Found 2D Current Camera. ####");
				}
				return null;
			}
		}
		set {
			m_2DCurCamera = value;
		}
	}

	public Camera _3DCamera {
		get {
			if (m_3DCamera != null) {
				return m_3DCamera;
			} else {
				if (CSUtils.IsDebug()) {
					Debug.LogError("#### Can Not Found 3D Camera. ####");
				}
				return null;
			}
		}
		set {
			m_3DCamera = value;
		}
	}

	public Camera _3DCurCamera {
		get {
			if (m_3DCurCamera != null) {
				return m_3DCurCamera;
			} else {
				if (CSUtils.IsDebug()) {
					Debug.LogError("#### Can Not Found 3D Current Camera. ####");
				}
				return null;
			}
		}
		set {
			m_3DCurCamera = value;
		}
	}

	public Camera _RT3DCamera {
		get {
			if (m_RT3DCamera != null) {
				return m_RT3DCamera;
			} else {
				if (CSUtils.IsDebug()) {
					Debug.LogError("#### Can Not Found 3D RenderTexture Camera. ####");
				}
				return null;
			}
		}
		set {
			m_RT3DCamera = value;
		}
	}

	#endregion
}
