 /// <summary>
 /// Holds static defaults for orientation, company, product, package and key strings, plus chinese_
 /// variants, which AndroidMainfestScript copies into its fields.
 /// </summary>
 public class AndroidMainfestConfig
{

    public static bool islandscape = true;
    public static string companyName = "aaaaaaaaaaa";
    public static string productName = "aaaaaaaaaaa";
    public static string packageName = "aaaaaaaaaaa";
    public static string umengKey = "aaaaaaaaaaa";

    public static string chinese_productName = "木匠模拟器";
    public static string chinese_packageName = "aaaaaaaaaaa";
    public static string chinese_umengKey = "aaaaaaaaaaa";
}
