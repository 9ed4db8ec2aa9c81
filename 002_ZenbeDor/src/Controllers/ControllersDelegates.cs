/*
 * Declares callback signatures: two take a single result item of different types, one takes a
 * status string, and three take no arguments.
 */
using ZenbeDor.Model;
using ZenbeDor.Model.Services;

namespace ZenbeDor.Controllers
{
    public delegate void DelegateFillGrid(SearchResultItem result);
    public delegate void DelegateFillLinksGrid(PartnerLinkInfo result);
    public delegate void DelegateThreadFinished();
    public delegate void DelegateLinksThreadFinished();
    public delegate void DelegateSendEmailThreadFinished();
    public delegate void DelegateSendEmailStatus(string status);
}
