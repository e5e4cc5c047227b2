using UnityEngine;

/// <summary>
/// The spell effect launched by VFXManager: flies to its target and resolves the pick there.
/// </summary>
public class ProjectileMover : MonoBehaviour
{
    public GameObject target;
    public float speed;

    void Update()
    {
        Vector3 goal = new Vector3(target.transform.position.x, target.transform.position.y, transform.position.z);
        transform.position = Vector3.MoveTowards(transform.position, goal, speed * Time.deltaTime);
        if (transform.position == goal)
        {
            // A timeout has already taken its shield and either dealt the next round, whose timer
            // runs, or ended the fight.
            if (!GameManager.Instance.CanStartTimer && !GameManager.Instance.loose)
            {
                GameManager.Instance.ExplodeShield();
                GameManager.Instance.MasterCheck();
            }
            Destroy(gameObject);
        }
    }
}
