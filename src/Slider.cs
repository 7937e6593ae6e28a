/*
 * Moves this object to follow the mouse every physics step, 2 world units below the cursor's world
 * point while keeping its own z. Update raycasts up to 100 units under the cursor and notes a
 * Deformable hit while Fire1 is held and the player is not furnished.
 */
using UnityEngine;

public class Slider : MonoBehaviour
{
    private Vector3 mousePos;
    bool oneTime;

    Vector3 temp;
    // Start is called before the first frame update
    void Start()
    {
        oneTime = false;
        temp = transform.position;
    }
    void FixedUpdate()
    {

        OnMouseDrag();
    }
    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray,out hit, 100.0f))
        {

            if (hit.collider.CompareTag("Deformable"))
            {

                if (Input.GetButton("Fire1") && !PlayerController.isFurnished)
                {
                    oneTime = true;
                }
            }
        }
    }


    private void OnMouseDrag()
    {
        Vector3 vec3 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(vec3.x, vec3.y - 2, transform.position.z);
    }
}
