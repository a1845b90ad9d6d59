/*
 * Flies the object along a curved arc to a target, then destroys it. Fire_Move places an arc
 * center near the midpoint and stores start and end as vectors from that center. Each frame the
 * coroutine spherically interpolates between them by elapsed time over journeyTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSTestBullet : MonoBehaviour
{

    public void Fire_Move(Vector3 targetPos, float x, float y, float z, float center, float journeyTime)
    {
        _vCurrPos = transform.position;
        _vTargetPos = targetPos;
        _vCenter = (_vCurrPos + _vTargetPos) * 0.5f;
        // Example: start (0,0,0), target (10,0,0), center 0, x 0, y 2 and z 0 give center (5,-2,0)
        // and vectors (-5,2,0) and (5,2,0), so the path bows above the straight line.
        _vCenter.x += Mathf.Abs(_vTargetPos.x - _vCurrPos.x) * center + x;
        _vCenter.y -= y;
        _vCenter.z += Mathf.Abs(_vTargetPos.z - _vCurrPos.z) * center + z;

        _journeyTime = journeyTime;
        _vRiseRelCenter = _vCurrPos - _vCenter;
        _vSetRelCenter = _vTargetPos - _vCenter;

        Debug.LogError(transform.position + "  " + targetPos);
        Debug.LogError(_vRiseRelCenter + "  " + _vSetRelCenter);
        Debug.LogError(_vCenter);

        _startTime = Time.time;
        _isUpdate = true;
        StartCoroutine(IEnum_Move());
    }

    private bool _isUpdate;
    private float _startTime;
    private Vector3 _vTargetPos = Vector3.zero;
    private Vector3 _vRiseRelCenter = Vector3.zero;
    private Vector3 _vSetRelCenter = Vector3.zero;
    private Vector3 _vCenter = Vector3.zero;
    private Vector3 _vCurrPos = Vector3.zero;
    private float _journeyTime = 2;

    private System.Collections.IEnumerator IEnum_Move()
    {
        while (_isUpdate)
        {
            yield return null;

            float fracComplete = (Time.time - _startTime) / _journeyTime;
            _vCurrPos = Vector3.Slerp(_vRiseRelCenter, _vSetRelCenter, fracComplete);
            _vCurrPos += _vCenter;

            transform.LookAt(_vCurrPos);
            transform.position = _vCurrPos;

            // Vector3.Slerp clamps the fraction at 1, so the object comes to rest on the target
            // and this check ends the loop.
            if (Vector3.Distance(_vCurrPos, _vTargetPos) <= 0.2f)
            {
                _isUpdate = false;
            }
        }

        if (!_isUpdate)
        {
            Destroy(gameObject, 0);
        }
    }
}
