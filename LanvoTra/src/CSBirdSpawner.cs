/*
 * Sends a bird effect flying across the scene every 15 seconds. LoadBirdData must run before the
 * spawns, since CreateBirds does nothing while the prefab is null. StartSpawnBirds then schedules
 * CreateBirdByTime, and OnDisable and OnDestroy cancel that schedule. Each copy is tweened in a
 * straight line and destroyed when the tween ends.
 */
using UnityEngine;

public class CSBirdSpawner : MonoBehaviour
{
    private GameObject m_Birds;
    private Vector3 _spawnCenter = new Vector3(90, 0, 100);
    private float _distance = 580;

    public Vector3 CenterPos
    {
        get { return _spawnCenter; }
        set { _spawnCenter = value; }
    }

    public float Distance
    {
        get { return _distance; }
        set { _distance = value; }
    }
    /// <summary>
    /// 加载资源
    /// </summary>
    public void LoadBirdData()
    {
        if (m_Birds == null)
        {
            m_Birds = Resources.Load<GameObject>("Internal/Effect/Birds_8-25");
            if (m_Birds != null)
            {
                m_Birds.transform.position = new Vector3(0, 1000, 0);
            }
        }
    }
    /// <summary>
    /// 开始飞鸟
    /// </summary>
    public void StartSpawnBirds()
    {
        // The first spawn is immediate, then one follows every 15 seconds.
        InvokeRepeating("CreateBirdByTime", 0, 15);
    }
    /// <summary>
    /// 销毁脚本
    /// </summary>
    public void OnDestroy()
    {
        if (IsInvoking("CreateBirdByTime"))
        {
            CancelInvoke("CreateBirdByTime");
        }
    }
    /// <summary>
    /// 禁用脚本
    /// </summary>
    public void OnDisable()
    {
        if (IsInvoking("CreateBirdByTime"))
        {
            CancelInvoke("CreateBirdByTime");
        }
    }

    /// <summary>
    /// 生成小鸟
    /// </summary>
    public void CreateBirdByTime()
    {
        CreateBirds();
    }

    public void CreateBirds()
    {
        Vector2 _offset = new Vector3(250, Random.Range(0f, 250f));
        // The start is x 250, y from the spawn center and z random in 0 to 250, because the
        // Vector2 keeps only the first two parts of the Vector3.
        Vector3 _StartPos = new Vector3(_offset.x, _spawnCenter.y, _offset.y);
        Vector3 vec3LookDirection = -Vector3.right;
        // With the default distance 580, x runs from 250 to -330 while z stays unchanged.
        Vector3 _TargetPos = _StartPos + vec3LookDirection * _distance;
        _TargetPos.y = Random.Range(80f, 150f);
        if (m_Birds != null)
        {
            GameObject _bird = Instantiate(m_Birds);
            if (_bird != null)
            {
                _bird.layer = LayerMask.NameToLayer("3DLayer");
                _bird.transform.rotation = Quaternion.LookRotation(_TargetPos - _StartPos);
                _bird.transform.position = _StartPos;
                // Each flight lasts 28 to 33 seconds.
                float _time = Random.Range(28f, 33f);
                LeanTween.move(_bird, _TargetPos, _time).setEase(LeanTweenType.easeOutQuad).setDestroyOnComplete(true);
            }
        }
    }
}
