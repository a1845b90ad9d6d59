/*
 * Moves a projectile along one of three paths: two straight legs through a bent midpoint, a
 * straight line raised two units, or a Slerp arc around a shifted center. Each Fire method writes
 * the shared start, target, center and speed fields, then starts its coroutine, which reads them
 * every frame. A coroutine starts only while _isUpdate is false, and clearing _isUpdate is what
 * ends each loop. When a move ends, a hit message goes to BActionObjectMgr if the action parameter
 * enables projectile events, and the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class CSBullet2 : MonoBehaviour {

	bool _isUpdate = false;
	Vector3 _vStartPos = Vector3.zero;
	Vector3 _vCurrPos = Vector3.zero;
	Vector3 _vTargetPos = Vector3.zero;

	Vector3 _vRiseRelCenter = Vector3.zero;
	Vector3 _vSetRelCenter = Vector3.zero;
	float _startTime;
	float _speed;

	float _curTime = 0f;
	Vector3 _vCenter = Vector3.zero;
	/// <summary>
	/// Upper time limit for the straight move; Fire_MoveLefp overwrites it with distance divided by
	/// speed.
	/// </summary>
	float _journeyTime = 2f;

	GameObject m_CurrentEffect;
	BActionParameter _bactionParameter;
	Effect_Data? _effectData;

	public void SetBAParameter(BActionParameter a_param)
	{
		_bactionParameter = a_param;
	}

	public void SetEffectData(Effect_Data a_EffectData, GameObject a_CurrentEffect)
	{
		_effectData = a_EffectData;
		m_CurrentEffect = a_CurrentEffect;
	}

	/// <summary>
	/// The midpoint is the start pushed xDiff toward the target's x side and raised by yDiff: start
	/// x 0, target x 10, xDiff 3 and yDiff 2 give a midpoint at x 3, two units up.
	/// </summary>
	public void Fire_MoveByOnePoint(Vector3 a_targetPos,float a_xDiff, float a_yDiff,float a_speed, CSEasyingFns.EasingType a_eType)
	{
		_vStartPos = transform.position;
		_vCurrPos = transform.position;
		_vTargetPos = a_targetPos;
		_vCenter = _vStartPos;

		if(_vTargetPos.x - _vStartPos.x > 0)
		{
			_vCenter.x += a_xDiff;
		}
		else
		{
			_vCenter.x -= a_xDiff;
		}

		_vCenter.y += a_yDiff;
		_speed = a_speed;

		// A second call while the projectile is moving only rewrites the fields and starts no new
		// coroutine.
		if(!_isUpdate)
		{
			_isUpdate = true;
			StartCoroutine(IEnum_MoveOnePoint(a_eType));
		}
	}

	IEnumerator IEnum_MoveOnePoint(CSEasyingFns.EasingType a_eType)
	{
		Vector3 tempStart = _vStartPos;
		Vector3 tempTarget = _vCenter;
		// Lerp clamps t at 1, so the first leg usually ends on the 0.2 distance check before t
		// reaches this 1.1 limit.
		float tempMaxCurTime = 1.1f;

		while(_isUpdate)
		{
			_vCurrPos = Vector3.Lerp(tempStart,tempTarget,_curTime);

			transform.LookAt(_vCurrPos);

			transform.position = _vCurrPos;

			yield return null;

			// Time advances after the yield, so at speed 1 each leg takes about one second.
			_curTime += (Time.deltaTime * _speed);

			if(_curTime >= tempMaxCurTime || Vector3.Distance(_vCurrPos,tempTarget) <= 0.2f)
			{
				// Reaching the midpoint starts the second leg from there and resets the time, with
				// a limit of 1; reaching the target ends the loop.
				if(tempTarget == _vCenter)
				{
					tempStart = _vCenter;
					tempTarget = _vTargetPos;
					
					_curTime = 0;

					tempMaxCurTime = 1f;
				}
				else
					_isUpdate = false;
			}
		}

		if(!_isUpdate)
		{
			// The hit message goes out only when a parameter is set and it enables projectile
			// events.
			if(_bactionParameter != null && _bactionParameter.IsProjectileEventEnable)
				TSingleton<BActionObjectMgr>.Instance.OnMsg(_bactionParameter, BAMsg.BAMsg_ProjectileHitted);

			payBackMemoryPoolData();

			GameObject.Destroy(this.gameObject,0f);
		}
	}

	void payBackMemoryPoolData()
	{
	}

	public void Fire_MoveDirect(Vector3 a_targetPos,float a_speed)
	{
		// Both ends are lifted two units, so the line runs above the pivots.
		Vector3 aHeight = new Vector3(0f,2f,0f);

		_speed=  a_speed;
		_vStartPos = transform.position + aHeight;
		_vCurrPos = transform.position + aHeight;
		_vTargetPos = a_targetPos + aHeight;
		_vCenter = _vStartPos;

		if(!_isUpdate)
		{
			_isUpdate = true;
			StartCoroutine(IEnum_MoveDirect(CSEasyingFns.EasingType.linear));
		}
	}

	IEnumerator IEnum_MoveDirect(CSEasyingFns.EasingType a_eType)
	{
		while(_isUpdate)
		{
			_vCurrPos = Vector3.Lerp(_vStartPos,_vTargetPos,_curTime);
			
			transform.LookAt(_vCurrPos);
			
			transform.position = _vCurrPos;
			
			yield return null;
			
			_curTime += (Time.deltaTime * _speed);

			// Lerp clamps at the target once t reaches 1, and from then on the 0.2 distance check
			// ends the loop.
			if(_curTime >= _journeyTime || Vector3.Distance(_vCurrPos,_vTargetPos) <= 0.2f)
			{
				_isUpdate = false;
			}
		}

		if(!_isUpdate)
		{
			if(_bactionParameter != null && _bactionParameter.IsProjectileEventEnable)
				TSingleton<BActionObjectMgr>.Instance.OnMsg(_bactionParameter, BAMsg.BAMsg_ProjectileHitted);

			payBackMemoryPoolData();
			GameObject.Destroy(this.gameObject,0f);
		}
	}

	/// <summary>
	/// Defaults (x 0, y 1, z 0, center 0) suit DIRECT. center is a fraction of the x and z gaps,
	/// and its sign follows the target side. RANDOM also draws y from 0.4 to 0.6 and sets z to ±1.
	/// </summary>
	void GetMoveType_Value(MoveType type, bool isLeft_Target,out float x, out float y,out float z, out float center)
	{
		x = 0f;
		y = 1f;
		z = 0f;
		center = 0f;

		switch(type)
		{
			case MoveType.DIRECT:
				break;
			case MoveType.PARABOLA:
				center = isLeft_Target? -0.5f : 0.5f;
				break;
			case MoveType.PARABOLA2:
				center = isLeft_Target? -0.05f : 0.05f;
				break;
			case MoveType.RANDOM:
				y = Random.Range(0.4f, 0.6f);
				z = isLeft_Target? -1f : 1f;
				center = isLeft_Target? -0.5f : 0.5f;
				break;
		}
	}

	public void Fire_MoveLefp(Vector3 targetPos, float a_speed,MoveType type)
	{	
		_vCurrPos = transform.position;
		_vTargetPos = targetPos;

		// Example with PARABOLA, from (0,0,0) to (10,0,4): isLeft is false and center 0.5, so x
		// becomes 5 − 5 = 0, y becomes −1, and z becomes 2 − 2 = 0, giving an arc center at
		// (0,−1,0).
		_vCenter = (_vCurrPos + _vTargetPos) *0.5f;
		bool isLeft = true;

		if(_vCurrPos.x < targetPos.x)
			isLeft = false;

		float x;
		float y;
		float z;
		float center;
		GetMoveType_Value(type, isLeft, out x, out y, out z, out center);

		// Only the x and z shifts scale with the gap. y always drops by a fixed amount, so the arc
		// bows toward that lowered center.
		_vCenter.x -= (Mathf.Abs(_vTargetPos.x - _vCurrPos.x) *center + x);
		_vCenter.y -= y;

		if(!isLeft)
		{
			if(_vCurrPos.z < targetPos.z)
				_vCenter.z -= (Mathf.Abs(_vTargetPos.z - _vCurrPos.z) *center + z);
			else
				_vCenter.z += (Mathf.Abs(_vTargetPos.z - _vCurrPos.z) *center + z);
		}
		else
		{
			if(_vCurrPos.z < targetPos.z)
				_vCenter.z += (Mathf.Abs(_vTargetPos.z - _vCurrPos.z) *center + z);
			else
				_vCenter.z -= (Mathf.Abs(_vTargetPos.z - _vCurrPos.z) *center + z);
		}
		
		// Journey time is the straight-line distance over speed, and the arc length is not used.
		_journeyTime = Vector3.Distance(_vCurrPos, _vTargetPos) / a_speed;

		// Interpolate over the arc relative to center
		_vRiseRelCenter = _vCurrPos - _vCenter;
		_vSetRelCenter = _vTargetPos - _vCenter;
		
		// The time at which the animation started.
		_startTime = Time.time;

		if(!_isUpdate)
		{
			_isUpdate = true;
			StartCoroutine(IEnum_MoveLerp());
		}
	}

	IEnumerator IEnum_MoveLerp()
	{
		while(_isUpdate)
		{
			// The yield comes first, so the object first moves on the frame after the call.
			yield return null;

			// Fraction of journey completed equals current time divided by total time.
			float fracComplete = (Time.time - _startTime) / _journeyTime;
			
			// Set the current position, lerping around the arc
			_vCurrPos = Vector3.Slerp(_vRiseRelCenter, _vSetRelCenter, fracComplete);
			
			// Move the object to the new position, relative to the arc center
			_vCurrPos += _vCenter;
			
			// Point object towards next position
			transform.LookAt(_vCurrPos);
			transform.position = _vCurrPos;

			// When the object has reached the set position 'finish'.
			if(Vector3.Distance(_vCurrPos,_vTargetPos) <= 0.1f)
			{
				_isUpdate = false;
			}
		}

		if(!_isUpdate)
		{
			if(_bactionParameter != null && _bactionParameter.IsProjectileEventEnable)
				TSingleton<BActionObjectMgr>.Instance.OnMsg(_bactionParameter, BAMsg.BAMsg_ProjectileHitted);

			payBackMemoryPoolData();
			// This path destroys the object a quarter second late, unlike the other two.
			GameObject.Destroy(this.gameObject,0.25f);
		}
	}
}
