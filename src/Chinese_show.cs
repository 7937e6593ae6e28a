/*
 * Shows this object only when LanguageManager.getLanguageType() matches its showType. chinese_show
 * objects appear when the type is 1, and english_show objects appear for any other type. It checks
 * again on Start and on every enable.
 */
using UnityEngine;

public class Chinese_show : MonoBehaviour
{
public enum showType{
    chinese_show,
    english_show,
}
public showType chinaShow = showType.chinese_show;
    void Start()
    {
        showorhide();
    }

    void OnEnable()
    {
        showorhide();
    }
    public void showorhide(){
        if(chinaShow == showType.chinese_show){
            //中文展示
            if(LanguageManager.getLanguageType()==1){
                gameObject.SetActive(true);
            }else{
                gameObject.SetActive(false);
            }
        } 
        if(chinaShow == showType.english_show){
            if(LanguageManager.getLanguageType()==1){
                gameObject.SetActive(false);
            }else{
                gameObject.SetActive(true);
            }
        }
    }

}
