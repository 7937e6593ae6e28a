using UnityEngine;

public class bingOtherNoadBtn : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        int noadpaytype = PlayerPrefs.GetInt("pay_noad");

        if (noadpaytype == 1)
        {
            gameObject.active = false;
        }
        print("==haspaynoad==" + noadpaytype);
        // The object is registered even when already hidden. Dictionary.Add throws if it is added
        // twice.
        PayManager._instance.noad_bind_object.Add(gameObject, 1);
    }
}
