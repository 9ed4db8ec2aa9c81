namespace ZenbeDor.Model.Services
{
    /// <summary>
    /// What a link check passes to DelegateFillLinksGrid for one partner page; no member of it is
    /// called.
    /// </summary>
    public class PartnerLinkInfo
    {
    }
}
