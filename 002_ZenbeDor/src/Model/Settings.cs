namespace ZenbeDor.Model
{
    /// <summary>
    /// Program settings. No licence key is made, so LicenseKey holds none and
    /// SettingsService.Register refuses.
    /// </summary>
    public class Settings
    {
        public static readonly string LicenseKey = "";

        public static readonly int LicenseCheckSum = 0;
    }
}
