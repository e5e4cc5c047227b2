/*
 * Pans the camera sideways with the arrow keys at speed units per second, stops once x passes
 * clampLeft or clampRight, and logs the starting x while Space is held.
 */
using UnityEngine;

public class CamerController : MonoBehaviour
{
    public float speed;
    public float clampLeft;
    public float clampRight;
    private float cameraX;

    // Start is called before the first frame update
    void Start()
    {
        cameraX = transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        // The clamp is checked before moving, so the last step can overshoot clampRight by up to
        // speed times deltaTime.
        if (Input.GetKey(KeyCode.RightArrow) && transform.position.x < clampRight) {
            transform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
        }

        if (Input.GetKey(KeyCode.LeftArrow) && transform.position.x > clampLeft) {
            transform.Translate(new Vector3(-speed * Time.deltaTime, 0, 0));
        }

        if (Input.GetKey(KeyCode.Space)) {
            Debug.Log(cameraX);
        }
    }
}
