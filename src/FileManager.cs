/*
 * Collects the strings of UI Text components in a hierarchy into a language config file, writing
 * one line per new non-numeric string. addRootText deletes the file so a collection run can start
 * fresh. partText walks every child, including inactive ones, and passes each entry to WriteFile.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class FileManager : MonoBehaviour {
    /// <summary>
    /// Holds the strings already seen in this session across all partText calls. The dedupe applies
    /// even when WriteFile writes nothing.
    /// </summary>
    public static Dictionary<string, string> addht = new Dictionary<string, string>();
    public static void addRootText(GameObject gopart) {
        string path = "E:/languageconfig.txt";
        if (File.Exists(path)) {
            File.Delete(path);
        }
    }

    public static void partText(GameObject gopart) {

        foreach (Transform childtransform in gopart.transform.GetComponentsInChildren<Transform>(true)) {
            Text text = childtransform.GetComponent<Text>();
            if (text) {
                string mit = text.text;
                if (!addht.ContainsKey(mit) && !IsNumeric(mit)) {
                    addht.Add(mit, "");
                    // Each line is a C# style array entry with an empty middle field and the text
                    // last, escaped as a C# string.
                    string savelines = "{\"1.0\",\"\",\"" + mit.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"},";
                    WriteFile("E:/languageconfig.txt", savelines);
                }
            }
        }
    }
    public static void WriteFile(string Path, string Strings) {

        // Writes only while a LanguageManager instance exists with printTextArrr set. Each write
        // appends one UTF-8 line and creates the file first if it is missing.
        if (!LanguageManager._instance || !LanguageManager._instance.printTextArrr)
            return;
        if (!File.Exists(Path)) {
            FileStream fs = File.Create(Path);
            fs.Close();
            fs.Dispose();
        }
        StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.UTF8);
        sw.WriteLine(Strings);
        sw.Close();
        sw.Dispose();
    }

    public static bool IsNumeric(string value) {
        // Matches an optional sign, digits, an optional dot and digits. This means "12", "-3.5",
        // "." and the empty string all count as numeric and are skipped.
        return Regex.IsMatch(value, @"^[+-]?\d*[.]?\d*$");
    }
}
