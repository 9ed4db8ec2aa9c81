namespace ZenbeDor.Model
{
    /// <summary>
    /// Mailing settings. rok tells a registered copy; it stays false, so the partner limit of
    /// an unregistered copy holds (only a test's own call sets it).
    /// </summary>
    public class EmailSettings
    {
        public static bool rok = false;
    }
}
