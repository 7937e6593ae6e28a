using UnityEngine;

public class guoneishow : MonoBehaviour
{
    public GameObject loading;
    // Start is called before the first frame update
    void Start()
    {
        // The object is shown only for language type 1. hasshow is static, so loading turns on
        // once per app run, not once per scene.
        if (LanguageManager.getLanguageType() == 1)
        {
            gameObject.SetActive(true);
            if (loading&&!hasshow)
            {    hasshow = true;
                loading.SetActive(true);
            }
        }
        else
        {
            gameObject.SetActive(false);
            if (loading)
            {

                loading.SetActive(false);
            }
        }
    }
    static bool hasshow;
    // Update is called once per frame
    void Update()
    {
        
    }
}
