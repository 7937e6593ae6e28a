/*
 * Counts enables across all InertEnable objects in one static counter that is never reset. Once
 * the count reaches ADManager.startAdtime, each enable requests an interstitial, either
 * immediately or after 0.01 s when isdelay is set.
 */
using UnityEngine;

public class InertEnable : MonoBehaviour
{
    public bool isdelay = false;
    static int intime = 0;
   void OnEnable()
    {

        intime++;
        if (isdelay)
        {
            Invoke("iv", 0.01f);
        }
        else
        {
            iv();
        }

    }

    void iv()
    {
       
        print(gameObject.name + "==onenable" + intime);
        if (intime >= ADManager._instance.startAdtime)
        {
            ADManager._instance.showInsert();
        }
    }
}
