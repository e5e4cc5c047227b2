/*
 * Launches projectile effects from a card toward a target. It aims the prefab along the line
 * between the two objects and switches off the origin collider, which ResetColllider turns back on
 * for both objects.
 */
using UnityEngine;

public class VFXManager : MonoBehaviour
{
    public static VFXManager Instance;
    public Camera cam;

    private void Awake()
    {
        // The first instance is kept. Later ones leave Instance unchanged.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    public void LaunchVFX(GameObject prefabToLaunch, Transform origin, Transform target) {
        origin.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        Vector3 targetVec = target.position - origin.position;
        // Atan2 gives the angle from origin to target. For example, a target straight above gives
        // 90 degrees.
        float angle = Mathf.Atan2(targetVec.y, targetVec.x) * Mathf.Rad2Deg;
        // z is -1 so the effect is placed at a fixed depth, separate from the cards.
        Vector3 position = new Vector3(origin.position.x, origin.position.y, -1f);
        // The target is set on the prefab before it is copied, so the new instance starts with
        // that target.
        prefabToLaunch.GetComponent<ProjectileMover>().target = target.gameObject;
        Instantiate(prefabToLaunch, position, Quaternion.Euler(0f, 0f, angle));
    }

    public void ResetColllider(GameObject ally, GameObject enemy)
    {
        ally.GetComponent<BoxCollider2D>().enabled = true;
        enemy.GetComponent<BoxCollider2D>().enabled = true;
    }

    private void OnDestroy()
    {
        // Clears the static instance so a later VFXManager can register in its own Awake.
        Instance = null;
    }
}
