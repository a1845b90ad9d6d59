using UnityEngine;

[System.Serializable]
public class CSBattleSceneContoller : TSingleton<CSBattleSceneContoller>
{
    public float knockBackSpeed;
    public float knockBackDistance;

    public Vector3 Pos_2;
    [SerializeField]
    public Vector3 Pos_3;
    [SerializeField]
    public Vector3 Pos_4;
    [SerializeField]
    public Vector3 Pos_5;
    [SerializeField]
    public Vector3 Pos_6;

    public GameObject StartLeft;
    public GameObject StartRight;
    public GameObject StartCenter;
    public GameObject DestLeft;
    public GameObject DestRight;

    /// <summary>
    /// Public fields are serialized, so values saved in the scene or prefab replace these defaults,
    /// node names included.
    /// </summary>
    public float CameraMoveSpeed = 10;
    public float CharacterSpeed = 18;

    /*
     * 카메라 세팅 VAR
     */

    // 전투하는 노드
    public string StartCameraNodeName = "Event_Node4";
    // AG_Base바로아래 몇번째
    public string StartCameraChildNodeName = "5"; // ag_base_child_'5'

    // 왼쪽에서 전투시
    public string LeftParetsNodeName = "Event_Node3"; // ag_base_child_'4'의 aglg_base_child_4 => Event_Node_3 를 사용하겠다.
    public string LeftChildNodeName = "RIGHT";

    // 오른쪽에서 전투시 
    public string RightParetsNodeName = "Event_Node5"; // ag_base_child_'5'의 agrg_base_child_5 => Event_Node_5 를 사용하겠다.
    public string RightChildNodeName = "LEFT";

    /*
     * 타겟 포지션 카메라 세팅
     */

    // 왼쪽에서 전투할 Target하고 일직선 상에서 왼쪽으로 몇번째에 있나
    public string TargetLeftParetsNodeName = "Event_Node2";
    public string TargetLeftChildNodeName = "RIGHT";

    // 오른쪽에서 전투할 Target하고 일직선 상에서 오른쪽으로 몇번째에 있나
    public string TargetRightParetsNodeName = "Event_Node6";
    public string TargetRightChildNodeName = "LEFT";

    /// <summary>
    /// A later copy destroys itself; the first one found survives scene loads.
    /// </summary>
    protected override void Awake()
    {
        if (FindObjectsOfType<CSBattleSceneContoller>().Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }
}
