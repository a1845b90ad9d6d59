/*
 * Projectile that, in LINEAR mode, steers toward its Target on each physics step. When it touches
 * a character collider, it plays that character's DAMAGED state and sends PlayHitEffect to its own
 * components.
 */
using UnityEngine;

public class CSProjectile : MonoBehaviour
{
    private long _aSK_ID;               /// <summary> 액션스킬 아이디 </summary>
    private long _cmd_ID;               ///< 명령 유아이디
    private long _Target_ID;            ///< 타겟 유아이디
    public GameObject Owner;            ///< 투사체 주인 게임오브젝트
    public GameObject Target;           ///< 투사체 대상 게임오브젝트

    public Projectile_Motion MoveState;

    private bool _isLEFT = true;

    public float Velocity { get; set; }
    public long CMD_ID { get { return _cmd_ID; } set { _cmd_ID = value; } }
    public long TARGET_ID { get { return _Target_ID; } set { _Target_ID = value; } }
    public bool IsLEFT { get { return _isLEFT; } set { _isLEFT = value; } }
    public long ASK_ID { get { return _aSK_ID; } set { _aSK_ID = value; } }

    public void SetDestroyTime(float a_Destroy)
    {
        // Schedules destruction of the whole object after a_Destroy seconds.
        DestroyObject(gameObject, a_Destroy);
    }

    public void OnDestroy()
    {
    }

    void Awake()
    {
    }

    void start()
    {
    }

    void FixedUpdate()
    {
        if (Target == null)
        {
            return;
        }

        // Other motion modes get no steering here.
        if( MoveState == Projectile_Motion.LINEAR )
        {
            transform.LookAt( Target.transform );
            vDirection = (Target.transform.position - transform.position).normalized;
            // Velocity is reset on every step toward the target's current position, so the shot
            // homes. A Rigidbody is required.
            GetComponent<Rigidbody>().velocity = vDirection * Velocity;
        }
     }
    Vector3 vDirection = Vector3.zero;
    public void OnTriggerEnter(Collider a_Collider)
    {
        // Projectiles never react to each other.
        if (LayerMask.LayerToName(a_Collider.gameObject.layer) == "Projectile")
            return;

        if (LayerMask.LayerToName(a_Collider.gameObject.layer) == "ActionColliderEnenmy" ||
            LayerMask.LayerToName(a_Collider.gameObject.layer) == "ActionCollider")
        {
            // The CharacterBattleEvent is looked up on the child that holds the
            // SkinnedMeshRenderer, not on the collider's own object.
            CharacterBattleEvent battleEvent = a_Collider.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.GetComponent<CharacterBattleEvent>();

            if (battleEvent != null)
            {
                Animator animator = a_Collider.gameObject.GetComponentInParent<Animator>();
                if (animator != null)
                {
                    animator.Play("DAMAGED");

                    // SendMessage goes to this projectile's own components and passes the hit
                    // character's CharacterBattleEvent. The projectile itself is not destroyed
                    // here.
                    gameObject.SendMessage("PlayHitEffect", battleEvent);
                }
            }
        }
    }

    public void OnTriggerExit(Collider a_Collider)
    {     
    }    
}
