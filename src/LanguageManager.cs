/*
 * Keeps one persistent language manager that reads a language code from the Android activity, maps
 * it to a column of LanguageConfig.languageArray, and rewrites UI text, fonts, images and button
 * sprites under a given root. Awake loads replacement sprites from several Resources folders into
 * spriteArr and into a name_width_height lookup in ht before translation runs. getLanguageText
 * matches a string against the source column chosen by changeType and returns the target column's
 * entry, and changeTextPart applies these lookups to every descendant.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour
{
    public int languagType = 1;
    public static LanguageManager _instance;
    public bool isChinese;
    public Font font;
    public bool printTextArrr;
    /// <summary>
    /// Maps the raw code to a languageArray column index, e.g. raw 1 gives 1, 0 gives 2, 10 gives 4
    /// and 13 gives 7. Any unlisted code falls back to 2, the same as 0. Needs _instance to be set.
    /// </summary>
    public static int getLanguageType()
    {
        switch (_instance.languagType)
        {
            case 1:
                return 1;
            case 0:
                return 2;
            case 2:

                return 3;
            case 10:

                return 4;
            case 9:

                return 5;
            case 3:

                return 6;
            case 13:

                return 7;
            case 8:

                return 8;
            default:
                return 2;
        }


    }

    /// <summary>
    /// Column holding the source strings that UI text is matched against; Awake sets it to 1 when
    /// isChinese.
    /// </summary>
    private static int changeType = 2;

    /// <summary>
    /// Linear scan for the first row whose source column equals str; unmatched strings come back
    /// unchanged. With source column 2, only target 1 picks another column, and other languages
    /// keep column 2's text. With source column 1, id 3 reads LanguageConfig.arlarr by row instead
    /// of the table.
    /// </summary>
    public static string getLanguageText(string str)
    {
        string target = str;
        int id = getLanguageType();
        for (int i = 0; i < LanguageConfig.languageArray.GetLength(0); i++)
        {
            if (str.Equals(LanguageConfig.languageArray[i, changeType]))
            {
                if (changeType == 2)
                {
                    if (id == 1)
                    {
                        target = LanguageConfig.languageArray[i, id];
                    }
                    else
                    {
                        target = LanguageConfig.languageArray[i, 2];
                    }
                }
                else
                {
                    if (id == 3)
                    {
                        target = LanguageConfig.arlarr[i];
                    }
                    else
                    {
                        target = LanguageConfig.languageArray[i, id];
                    }
                }

                break;
            }
        }

        return target;
    }

    public void changeText()
    {
        FileManager.addRootText(GameObject.Find("Canvas"));
        changeTextPart(GameObject.Find("Canvas"));
    }

    public void changeTextPart(GameObject gopart)
    {
        FileManager.partText(gopart);
        {

            // Texts are left alone when the device language already equals the source column, e.g.
            // changeType 2 with raw code 0 gives type 2 and returns early.
            int needchangeid = 1;
            if (changeType == 2)
            {
                needchangeid = 2;
            }
            print(getLanguageType() + "+" + needchangeid);
            if (getLanguageType() == needchangeid)
            {
                return;
            }//语言相同就不改变了

        }
        Transform[] childs = gopart.transform.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < childs.Length; i++)
        {
            // Else-if chain: an object with a Text gets no image or button handling, and the
            // button branch runs only when the object has neither Text nor Image.
            if (childs[i].GetComponent<Text>())
            {
                Text tx = childs[i].GetComponent<Text>();
                tx.font = font;
                tx.text = LanguageManager.getLanguageText(tx.text);
            }
            else if (childs[i].GetComponent<Image>())
            {

                Image im = childs[i].GetComponent<Image>();
                changeEnglishImage(im);
            }
            else if (childs[i].GetComponent<Button>())
            {
                if (childs[i].GetComponent<Button>().transition == Selectable.Transition.SpriteSwap)
                {
                    var state = childs[i].GetComponent<Button>().spriteState;
                    if (state.highlightedSprite != null)
                    {

                        // Uses the same key format built in Awake, so a sprite is swapped only for
                        // a loaded one with the same name and pixel size.
                        string nm = state.highlightedSprite.name + "_" + state.highlightedSprite.textureRect.width + "_" + state.highlightedSprite.textureRect.height;
                        if (ht.Contains(nm))
                        {
                            state.highlightedSprite = (Sprite)ht[nm];
                        }
                    }
                    if (state.pressedSprite != null)
                    {

                        string nm = state.pressedSprite.name + "_" + state.pressedSprite.textureRect.width + "_" + state.pressedSprite.textureRect.height;
                        if (ht.Contains(nm))
                        {
                            state.pressedSprite = (Sprite)ht[nm];
                        }
                    }
                    if (state.disabledSprite != null)
                    {

                        string nm = state.disabledSprite.name + "_" + state.disabledSprite.textureRect.width + "_" + state.disabledSprite.textureRect.height;
                        if (ht.Contains(nm))
                        {
                            state.disabledSprite = (Sprite)ht[nm];
                        }
                    }
                    // SpriteState is a struct, so the edited copy must be assigned back to take
                    // effect.
                    childs[i].GetComponent<Button>().spriteState = state;

                }


            }


        }


    }

    public void changeEnglishImage(Image img)
    {
        if (img.sprite == null)
        {
            if (img!=null)
            {
                return;
            }
        }
        // Matches by name only, unlike ht, which also uses size; the first match in load order
        // wins.
        for (int j = 0; j < spriteArr.Length; j++)
        {
            if (spriteArr[j] != null)
                if (spriteArr[j].name.Equals(img.sprite.name))
                {
                    img.sprite = spriteArr[j];
                    break;
                }
        }
    }

    [HideInInspector]
  public Sprite[] spriteArr;
    public Hashtable ht;
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);

        print("====Awake===000=");
        if (isChinese)
        {
            changeType = 1;
        }
        ht = new Hashtable();
        {
            // Reads the language code from the current Android activity's getLanguageType method,
            // replacing the inspector value.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    languagType= currentActivity.Call<int>("getLanguageType");
                }

            }
        }
        // Folder order sets the order of spriteArr, and so which same-named sprite
        // changeEnglishImage picks.
        string[] fnl = new string[] { "chinese/Textures", "chinese/Textures/LevelIcon", "chinese/UI 2.0", "chinese/UI 2.0/2.0" };


        int cnt = 0;

        for (int i = 0; i < fnl.Length; i++)
        {
            UnityEngine.Object[] sprites = Resources.LoadAll(fnl[i], typeof(Sprite));
            Array.Resize(ref spriteArr, cnt + sprites.Length);

            for (int j = 0; j < sprites.Length; j++)
            {
                spriteArr[cnt] = (Sprite)sprites[j];

                string nm = spriteArr[cnt].name + "_" + spriteArr[cnt].textureRect.width + "_" + spriteArr[cnt].textureRect.height;
                // For duplicate keys, the sprite loaded first is kept.
                if (!ht.ContainsKey(nm))
                {
                    ht.Add(nm, spriteArr[cnt]);

                }
                cnt++;
            }
        }
    }
    

    // Update is called once per frame
    void Update()
    {
        
    }
}
