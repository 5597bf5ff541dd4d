// Stand-in for the ad network's interstitial, which is not rebuilt: a show is printed and counted.
public static class AdsInterstitial
{
    public static int _nCountShow;

    public static void show()
    {
        _nCountShow++;
        System.Console.WriteLine("ad: interstitial");
    }
}
