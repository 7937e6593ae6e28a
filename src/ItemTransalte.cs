/*
 * Replaces this object's text, font, sprite or texture with fixed translated values set in the
 * inspector, but only when the language type and the manager's isChinese flag disagree.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTransalte : MonoBehaviour
{
    public string transstr;
    public Sprite trancsprite;
    // Start is called before the first frame update
    void Start()
    {
        // Together with the next check, only two cases go on: language type 1 without isChinese,
        // or any other type with isChinese.
        if(LanguageManager.getLanguageType()!=1&&!LanguageManager._instance.isChinese)
        {
            return;
        }
        if(LanguageManager.getLanguageType()==1&&LanguageManager._instance.isChinese)
        {
            return;
        }
        if(gameObject.GetComponent<Text>())
        {
            Text tx=gameObject.GetComponent<Text>();    
            if(tx.font!=LanguageManager._instance.font&&LanguageManager._instance.font)         {
                tx.font=LanguageManager._instance.font;
            }
            gameObject.GetComponent<Text>().text=transstr;
        }
        // Image and RawImage are each updated only when a sprite is assigned; a RawImage gets the
        // sprite's whole texture.
        if(gameObject.GetComponent<Image>()&&trancsprite)
        {
            gameObject.GetComponent<Image>().sprite=trancsprite; 
        }
        if(gameObject.GetComponent<RawImage>()&&trancsprite)
        {
            gameObject.GetComponent<RawImage>().texture=trancsprite.texture;
        }
    }
}
