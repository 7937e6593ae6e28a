 public class AndroidMainfestConfig
{

    /// <summary>
    /// Defaults copied into AndroidMainfestScript fields when its single instance is created.
    /// </summary>
    public static bool islandscape = true;
    public static string companeName = "aaaaaaaaaaa";
    public static string productName = "aaaaaaaaaaa";
    public static string packageName = "aaaaaaaaaaa";
    public static string umentKey = "aaaaaaaaaaa";

    public static string chinese_productName = "木匠模拟器";
    public static string chinese_packageName = "aaaaaaaaaaa";
    public static string chinese_umentKey = "aaaaaaaaaaa";
}
