using UnityEngine;
using UnityEngine.UI;

public class MoreScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The object is hidden unless ADManager reports isGuoNei.
        if (!ADManager._instance.isGuoNei)
        {
            gameObject.SetActive(false);
        }
    }

    public void clickMore()
    {
        ADManager._instance.more();
    }
}
