// Stand-in for the ad service: nothing is shown; each call writes its own name.
public static class TsAdsManager {
    public static void HideAdmob() => System.Console.WriteLine("HideAdmob");
    public static void InitializeAdmobInterstitial() => System.Console.WriteLine("InitializeAdmobInterstitial");
    public static void ShowUnityAd() => System.Console.WriteLine("ShowUnityAd");
    public static void VisibleAdmob() => System.Console.WriteLine("VisibleAdmob");
    public static void ShowAdmobInterstitial() => System.Console.WriteLine("ShowAdmobInterstitial");
}
