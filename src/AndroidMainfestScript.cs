/*
 * Rewrites Android build files in place by matching line text. It edits AndroidManifest.xml under
 * Assets/Plugins/Android and ProjectSettings.asset, with both paths built from the current
 * directory using backslashes. init_pkg_value edits manifest attribute values through ReplaceValue
 * and replace. init_pkg_value1 edits "key: value" settings lines through ReplaceValue1.
 * getInstance creates one lazily, and its fields take the AndroidMainfestConfig values current at
 * that moment.
 */
using UnityEngine;
using System.IO;
using System;
using System.Text.RegularExpressions;

public class AndroidMainfestScript
{
    private static AndroidMainfestScript _instance;
    public bool islandscape = AndroidMainfestConfig.islandscape;
    public string companyName = AndroidMainfestConfig.companyName;
    public string productName = AndroidMainfestConfig.productName;
    public string packageName = AndroidMainfestConfig.packageName;
    public string umengKey = AndroidMainfestConfig.umengKey;

    public string chinese_productName = AndroidMainfestConfig.chinese_productName;
    public string chinese_packageName = AndroidMainfestConfig.chinese_packageName;
    public string chinese_umengKey = AndroidMainfestConfig.chinese_umengKey;


    private string fpath = Environment.CurrentDirectory + "\\Assets\\Plugins\\Android\\AndroidManifest.xml";
    private string fpath1 = Environment.CurrentDirectory + "\\ProjectSettings\\ProjectSettings.asset";
    public static AndroidMainfestScript getInstance()
    {
        if (_instance == null)
        {
            _instance = new AndroidMainfestScript();
        }
        return _instance;
    }

    public void Start()
    {
    }
    public void init_pkg_value(string packageName, string umengKey)
    {
        // Changes the android:value of the line containing Package_Name and of the line containing
        // UMENG_APPKEY.
        ReplaceValue(fpath, "Package_Name", "android:value=\"", "\"", packageName);
        ReplaceValue(fpath, "UMENG_APPKEY", "android:value=\"", "\"", umengKey);
        if (islandscape)
        {
            // Here bfStr is a bare quote, so the quoted text right after the attribute name is
            // swapped, turning screenOrientation="portrait" into "landscape".
            ReplaceValue(fpath, "android:screenOrientation", "\"", "\"", "landscape");
        }
        else
        {
            ReplaceValue(fpath, "android:screenOrientation", "\"", "\"", "portrait");
        }
    }
    public void init_pkg_value1(string gamename, string company, string packagename)
    {

        // The package id is written only on an Android: line that directly follows a line
        // containing applicationIdentifier. The version lines are reset to 1.0 and 1.
        ReplaceValue1(fpath1, "companyName", ": ", company);
        ReplaceValue1(fpath1, "productName", ": ", gamename);
        ReplaceValue1(fpath1, "    Android:", ": ", packagename);
        ReplaceValue1(fpath1, "bundleVersion", ": ", "1.0");
        ReplaceValue1(fpath1, "AndroidBundleVersionCode", ": ", "1");

    }

    /// <summary>
    /// Every line containing bjStr goes through replace, and then the whole file is rewritten. A
    /// missing file leaves everything untouched.
    /// </summary>
    public void ReplaceValue(string fpath, string bjStr, string bfStr, string afStr, string rpconent)
    {
        Debug.Log(rpconent);
        if (File.Exists(fpath))
        {
            string[] lines = File.ReadAllLines(fpath);
            for (int i = 0; i < lines.Length; i++)
            {
                string oldLine = lines[i];
                if (oldLine.Contains(bjStr))
                {
                    lines[i] = this.replace(oldLine, bjStr, bfStr, afStr, rpconent);

                }
            }
            File.WriteAllLines(fpath, lines);

        }
    }
    /// <summary>
    /// Splits each matching line on ": " and replaces the text after the first separator with
    /// rpconent. For example, "  productName: Old" becomes "  productName: New".
    /// </summary>
    public void ReplaceValue1(string fpath, string bjStr, string fgf, string rpconent)
    {
        Debug.Log(rpconent);
        string lastoldLine = "";
        if (File.Exists(fpath))
        {
            string[] lines = File.ReadAllLines(fpath);
            for (int i = 0; i < lines.Length; i++)
            {
                string oldLine = lines[i];
                if (oldLine.Contains(bjStr))
                {
                    string[] parm = Regex.Split(oldLine, fgf, RegexOptions.IgnoreCase);
                    if (parm.Length > 1)
                    {
                        // ProjectSettings holds many "    Android:" lines. Only the one right
                        // after applicationIdentifier is the package id, which is why lastoldLine
                        // tracks the previous line.
                        if (parm[0].Equals("    Android") && lastoldLine.Contains("applicationIdentifier"))
                        {
                            lines[i] = lines[i].Replace(parm[1], rpconent);
                        }
                        else if (!bjStr.Equals("    Android:"))
                        {
                            if (lines[i] != "")
                                lines[i] = lines[i].Replace(parm[1], rpconent);
                        }
                    }
                }
                // The line is recorded after its edit, so the next iteration sees the updated
                // text.
                lastoldLine = lines[i];
            }
            File.WriteAllLines(fpath, lines);

        }

    }
    /// <summary>
    /// Finds bjStr, then the first bfStr after it, then the first afStr after that, and replaces
    /// only the text between the last two. For example, with bjStr UMENG_APPKEY, bfStr
    /// android:value=" and afStr ", the line name="UMENG_APPKEY" android:value="x" becomes
    /// android:value="k".
    /// </summary>
    public string replace(string totalStr, string bjStr, string bfStr, string afStr, string rpconent)
    {
        int index = totalStr.IndexOf(bjStr);
        string oldqian = totalStr.Substring(0, index);
        string oldhou = totalStr.Substring(index, totalStr.Length - index);

        int index1 = oldhou.IndexOf(bfStr);
        string oldqian1 = oldhou.Substring(0, index1 + bfStr.Length);
        string oldhou1 = oldhou.Substring(index1 + bfStr.Length, (oldhou.Length - (index1 + bfStr.Length)));

        int index2 = oldhou1.IndexOf(afStr);
        string oldhou2 = oldhou1.Substring(index2, (oldhou1.Length - index2));
        return oldqian + oldqian1 + rpconent + oldhou2;
    }







}
