using System.Resources;

namespace ZenbeDor
{
    /// <summary>
    /// Messages shown to the user, kept in Msg.resx.
    /// </summary>
    public class Msg
    {
        private static readonly ResourceManager resources = new ResourceManager(typeof(Msg));

        public static string Get(string key)
        {
            return resources.GetString(key);
        }
    }
}
