#if UNITY_IPHONE && !UNITY_EDITOR
using AOT;
#endif

using UnityEngine;

namespace Umeng
{
    public class UmengManager : MonoBehaviour
    {
        public UmengManager()
        {
        }

        void Awake()
        {
            DontDestroyOnLoad(transform.gameObject);
        }

        void OnApplicationPause(bool isPause)
        {
			if (isPause) 
			{
				Analytics.onPause ();
			} 
			else 
			{
				Analytics.onResume();
			}
        }

		void OnApplicationQuit()
		{
			Analytics.onKillProcess();
		}
    }
}
