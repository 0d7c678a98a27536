// Stand-in for Unity's SystemInfo (deviceUniqueIdentifier: UNITY_DEVICE_ID, else an MD5 of this
// machine's and user's names, stable on one machine), GUIUtility.systemCopyBuffer (a clipboard kept
// in memory) and the namespaces src/ only names in `using` lines: UnityEngine.Playables,
// UnityEngine.SocialPlatforms and AOT.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID");
                if (!string.IsNullOrEmpty(id)) return id;
                byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
        static GUIUtility() { Host.Resets.Add(() => systemCopyBuffer = ""); }
    }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour { }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}
