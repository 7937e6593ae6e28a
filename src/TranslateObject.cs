using UnityEngine;

public class TranslateObject : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Converts this subtree once in Start. Re-enabling the object does not convert it again.
        LanguageManager._instance.changeTextPart(gameObject);
    }

    private void OnEnable()
    {
       
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
