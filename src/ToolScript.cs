/*
 * Updates PlayerController and DiscManager static state when this tool's trigger meets a
 * WantedShape collider.
 */
using UnityEngine;

public class ToolScript : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "WantedShape")
        {
            // When holding something outside smoother mode the tool counts as touching; with an
            // empty hand in smoother mode, each entry lowers furnishLeft by one.
            if (!PlayerController.isEmpty && !GameManager.isSmoother)
            {
                PlayerController.isTouchingShape = true;
            }
            else
            {
                PlayerController.isTouchingShape = false;
            }
            if (PlayerController.isEmpty && GameManager.isSmoother)
            {
                DiscManager.furnishLeft--;
                Debug.Log(DiscManager.furnishLeft);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "WantedShape")
        {
            PlayerController.isTouchingShape = false;
        }
    }

}
