/*
 * Hides this object two seconds after its first Start. Because Start runs only once, a later
 * re-enable does not hide it again.
 */
using UnityEngine;

public class loadingEnable : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Invoke("dispear", 2f);
    }
    private void dispear()
    {
        gameObject.SetActive(false);
    }

}
