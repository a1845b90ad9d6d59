/*
 * Flies an object toward a screen point and re-aims a LeanTween move whenever the 3D camera's
 * position, field of view or yaw changes. _play counts _curTime down as the time left. On each
 * change, it converts _targetPos to world space at depth 200, rescales the object, and restarts
 * the tween for the remaining time. The object is destroyed when the tween completes or when the
 * time runs out.
 */
using UnityEngine;
using System.Collections;

public class CSBulletToUI : MonoBehaviour {

	Camera _camera3D;
	float _playTime;
	float _curTime;
	LTDescr Info;
	bool _isUpdate = false;

	float _angle;
	Vector3 _startPos= Vector3.zero;
	Vector3 _targetPos= Vector3.zero;
	Vector3 _currentPos= Vector3.zero;
	Vector3 _precameraPos= Vector3.zero;
	float _currentFOV = 4f;
	Vector3 OrginScale = Vector3.one;

	void ScaleControll()
	{
		var scale = transform.localScale;
		// Scale follows field of view relative to 40: a 60-degree view gives 1.5 times OrginScale.
		var ratio = _camera3D.fieldOfView/40f; 

		transform.localScale = OrginScale * ratio;
	}

	IEnumerator _play()
	{
		while(_isUpdate)
		{
			yield return null;
			_curTime -= Time.deltaTime;
			// Once 0.01 s or less remains, the loop stops, and the object is destroyed further
			// down.
			if(_curTime <= 0.01f)
			{
				_isUpdate = false;
			}

			if(_isUpdate)
			{
				// A second yield means the camera check runs only every other frame, so the
				// countdown takes the delta of both frames.
				yield return null;
				_curTime -= Time.deltaTime;
				
				if(_camera3D.transform.position != _precameraPos ||
				   _currentFOV != _camera3D.fieldOfView||
				   _angle != _camera3D.transform.eulerAngles.y)
				{
					_precameraPos = _camera3D.transform.position;
					_currentFOV = _camera3D.fieldOfView;
					_angle = _camera3D.transform.eulerAngles.y;

					// ScreenToWorldPoint reads z as the distance from the camera.
					_targetPos.z = 200;
					_currentPos = _camera3D.ScreenToWorldPoint(_targetPos);
					
					ScaleControll();
					if(gameObject!= null)
					{
						// The running tween is cancelled first so only the new one moves the
						// object.
						LeanTween.cancel(this.gameObject);
						LeanTween.move(this.gameObject, _currentPos, _curTime).setEase(LeanTweenType.easeOutQuad).setOnComplete(()=>
						{
							GameObject.Destroy(this.gameObject);
						});
					}
				}

				if(_currentFOV != _camera3D.fieldOfView)
				{
					_currentFOV = _camera3D.fieldOfView;

				}
			}

			if(!_isUpdate && gameObject != null)
			{
				GameObject.Destroy(this.gameObject);
			}
		}
	}
}
