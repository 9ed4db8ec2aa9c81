namespace ZenbeDor.Common
{
    public class Const
    {
        /// <summary>
        /// Shown when an unregistered copy would keep more than 5 partners.
        /// </summary>
        public const string WM4 = "The unregistered version keeps at most 5 partners. Please register to add more.";

        /// <summary>
        /// Results a search fetches when limited to the top sites.
        /// </summary>
        public const int GOOGLE_TOP = 40;
    }
}
