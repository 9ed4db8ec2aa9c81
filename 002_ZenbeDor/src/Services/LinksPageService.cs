namespace ZenbeDor.Services.Links
{
    /// <summary>
    /// Service for the user's links page, handed out by ServiceManager.getLinksPageService; no
    /// member of it is called.
    /// </summary>
    public class LinksPageService
    {
    }
}
