using UnityEngine;
using UnityEngine.UI;

public class TranslateObject_enable : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnEnable()
    {
        // Converts on every enable. A Text component on this object is expected, because
        // changetext reads it.
        changetext();
    }

    void changetext()
    {
        print(GetComponent<Text>().text);
        LanguageManager._instance.changeTextPart(gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
