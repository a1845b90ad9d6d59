using UnityEngine;

/// <summary>
/// One line of the battle log: set on the attacker's side, it rises and fades, then goes back to its
/// pool (the pool's objects count while active).
/// </summary>
public class CSG5_11 : MonoBehaviour
{
    private const float SIDE_X = 300f;
    private const float MOVE_Y = 80f;
    private const float MOVE_TIME = 1.5f;

    private CSObjectPool m_Pool;

    public void SetPool(CSObjectPool a_Pool)
    {
        m_Pool = a_Pool;
    }

    public void SetText(string a_Text)
    {
        GetComponent<UILabel>().text = a_Text;
    }

    public void SetPositionLR(bool a_IsLeft)
    {
        transform.localPosition = new Vector3(a_IsLeft ? -SIDE_X : SIDE_X, 0f, 0f);
    }

    public void ActMove()
    {
        LeanTween.alpha(gameObject, 1f, 0f);
        LeanTween.moveLocalY(gameObject, transform.localPosition.y + MOVE_Y, MOVE_TIME);
        LeanTween.alpha(gameObject, 0f, MOVE_TIME).setOnComplete(() =>
        {
            if (m_Pool != null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                Destroy(gameObject);
            }
        });
    }
}
