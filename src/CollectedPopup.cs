/*
 * Moves this popup each frame by speed times its remaining distance to target, so with speed 0.1 a
 * 10-unit gap shrinks to 9. Within range, it adds a GameManager point and destroys itself.
 */
using UnityEngine;

public class CollectedPopup : MonoBehaviour
{
    public float speed = 0.1f;
    public float range = 1;
    public Transform target;

    private void Awake()
    {

    }

    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, target.position, speed);
        if (Vector3.Distance(transform.position, target.position) <= range)
        {
            Action(); Destroy(gameObject);
        }

    }
    
    void Action ()
    {
        GameManager.instance.AddScore();
    }
}
