/*
 * Builds and drives the game's main camera as a chain of three objects: a base that follows and
 * turns, an offset child, and the camera child. Awake subscribes every handler to the message bus
 * and creates the chain, so it must run before any other member is used. A control-mode message
 * picks a layout of fixed local offsets. Each fixed-update message then eases the base toward the
 * target rotation and, in the two fight modes, toward the latest player position. Other modules
 * read the camera, its angles and its forward direction through request messages.
 */
namespace PririLix.Core.Modules {
	using UnityEngine;

    public static class CameraModule {
		/// <summary>
		/// Both speeds are multiplied by the frame step. With a 0.02 s step, 30 gives 0.6 and 10
		/// gives 0.2 of the remaining distance or angle closed per fixed update.
		/// </summary>
		public static float MovementSpeed = 30.0f;
		/// <summary>
		/// Distance along the base's forward axis that is added to the player's position to form
		/// the fight-mode target.
		/// </summary>
		public static float OffsetFightMode = 3.0f;
		public static float RotationSpeed = 10.0f;
		// Internal
		private static GameObject _baseObject;
		private static Camera _camera;
		private static GameObject _cameraObject;
		private static ControlMode _controlMode;
		private static GameObject _offsetObject;
		private static Vector3 _position;
		private static Quaternion _rotation;

		public static void Awake () {
			// App
			Messages.Main.ChangeControlMode.Subscribe(OnChangeControlMode);
			// Field
			Messages.Camera.SetCameraEuler.Subscribe(OnSetEuler);
			Messages.Camera.GetCameraEuler.Subscribe(OnGetEuler);
			Messages.Camera.GetCamera.Subscribe(OnGetCamera);
			// Object
			Messages.Player.BodyTransform.Subscribe(OnPlayerBodyTransform);
			Messages.Main.FixedUpdate.Subscribe(FixedUpdate);
			Messages.Camera.GetCameraDirection.Subscribe(OnGetCameraDirection);
			_baseObject = new GameObject("CameraBaseObject");
			_baseObject.AddComponent<DontDestroy>();
			_offsetObject = new GameObject("CameraOffsetObject");
			_offsetObject.transform.SetParent(_baseObject.transform);
			_cameraObject = new GameObject("CameraObject");
			_cameraObject.transform.SetParent(_offsetObject.transform);
			_cameraObject.tag = "MainCamera";
			_camera = _cameraObject.AddComponent<Camera>();
			_camera.tag = "MainCamera";
			// Clears the Minimap and Spawners layer bits so this camera does not draw objects on
			// those layers.
			_camera.cullingMask &= ~(1 << LayerMask.NameToLayer("Minimap"));
			_camera.cullingMask &= ~(1 << LayerMask.NameToLayer("Spawners"));
			_cameraObject.AddComponent<AudioListener>();
			_cameraObject.AddComponent<Screenshotter>();
			// Starting the target at the base's own rotation keeps the first slerps from turning
			// it.
			_rotation = _baseObject.transform.rotation;
		}

		private static void FixedUpdate () {
			switch(_controlMode) {
				case ControlMode.Hangar:
					_baseObject.transform.rotation = Quaternion.Slerp(_baseObject.transform.rotation, _rotation, Time.deltaTime * RotationSpeed);
					break;
				case ControlMode.Fight1:
					_baseObject.transform.rotation = Quaternion.Slerp(_baseObject.transform.rotation, _rotation, Time.deltaTime * RotationSpeed);
					// Example target: with the player at (0,0,0) and the base facing +Z, the
					// target is (0,0,3), and the base moves 0.6 of the way there in one step at
					// the default speeds.
					_baseObject.transform.position = Vector3.Slerp(_baseObject.transform.position, _position + _baseObject.transform.forward * OffsetFightMode, Time.deltaTime * MovementSpeed);
					break;
				case ControlMode.Fight2:
					_baseObject.transform.rotation = Quaternion.Slerp(_baseObject.transform.rotation, _rotation, Time.deltaTime * RotationSpeed);
					_baseObject.transform.position = Vector3.Slerp(_baseObject.transform.position, _position + _baseObject.transform.forward * OffsetFightMode, Time.deltaTime * MovementSpeed);
					break;
			}
		}

		private static void FightModeSettings () {
			// This shift holds only until the next body-transform message overwrites _position.
			_position += _baseObject.transform.forward * OffsetFightMode;
			_rotation = Quaternion.identity;
			_offsetObject.transform.localPosition = new Vector3(0, 35, -5);
			_offsetObject.transform.localEulerAngles = new Vector3(0, 0, 0);
			_cameraObject.transform.localPosition = new Vector3(0, 0, -20);
			_cameraObject.transform.localEulerAngles = new Vector3(56, 0, 0);
		}

		private static void HangarModeSettings () {
			// In hangar mode the position is set once here, because FixedUpdate eases only the
			// rotation in that mode.
			_baseObject.transform.position = new Vector3(0, 1.9f, 0);
			_rotation = Quaternion.Euler(new Vector3(20, 0, 0));
			_offsetObject.transform.localPosition = new Vector3(0, 3.3f, 0);
			_offsetObject.transform.localEulerAngles = new Vector3(0, 0, 0);
			_cameraObject.transform.localPosition = new Vector3(0, 0, -13);
			_cameraObject.transform.localEulerAngles = new Vector3(0, 0, 0);
		}

		private static void OnChangeControlMode (ControlMode prevMode, ControlMode curMode) {
			Debug.Log("Camera. Control Mode: " + curMode);
			_controlMode = curMode;
			switch(curMode) {
				case ControlMode.Hangar:
					HangarModeSettings();
					break;
				case ControlMode.Fight1:
					FightModeSettings();
					break;
				case ControlMode.Fight2:
					FightModeSettings();
					break;
			}
		}

		private static Camera OnGetCamera () {
			return _camera;
		}

		private static Vector3 OnGetEuler () {
			// Returns the base's current, eased angles rather than the target set through
			// OnSetEuler.
			return _baseObject.transform.eulerAngles;
		}

		private static void OnPlayerBodyTransform (Transform playerTransform) {
			_position = playerTransform.position;
		}

		private static void OnSetEuler (Vector3 euler) {
			_rotation = Quaternion.Euler(euler);
		}

		private static Vector3 OnGetCameraDirection () {
			return _baseObject.transform.forward;
		}
	}
}
