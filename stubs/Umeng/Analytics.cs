// Stand-in for the Umeng analytics SDK, which no registry serves: each event is printed, nothing is sent.
namespace Umeng
{
    public static class Analytics
    {
        public static void onPause()
        {
            System.Console.WriteLine("analytics: pause");
        }

        public static void onResume()
        {
            System.Console.WriteLine("analytics: resume");
        }

        public static void onKillProcess()
        {
            System.Console.WriteLine("analytics: kill");
        }
    }
}
