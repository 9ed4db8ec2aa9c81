namespace ZenbeDor.Model
{
    /// <summary>
    /// Mailing settings. rok tells a registered copy; while it is false, the partner limit of
    /// an unregistered copy holds.
    /// </summary>
    public class EmailSettings
    {
        public static bool rok = false;
    }
}
