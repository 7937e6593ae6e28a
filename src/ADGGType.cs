/*
 * Hides this object 0.01 seconds after each enable when ADManager's ggtype is 0.
 */
using UnityEngine;

public class ADGGType : MonoBehaviour
{

    void Awake()
    {
    }

    void Start()
    {

    }
    void Update()
    {
    }

    void OnEnable()
    {

        Invoke("iv", 0.01f);
    }

    void iv()
    {
        if (ADManager._instance.ggtype == 0)
        {
            gameObject.SetActive(false);
        }
    }

}
