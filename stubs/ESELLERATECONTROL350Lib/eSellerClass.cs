// Stands in for ESELLERATECONTROL350Lib, the eSellerate 3.5 purchase and licensing ActiveX
// control. Nothing here can be bought, so the stand-in answers unpaid.
namespace ESELLERATECONTROL350Lib
{
    /// <summary>
    /// The eSellerate control as SettingsService.Eseller hands it out.
    /// </summary>
    public class eSellerClass
    {
    }
}
