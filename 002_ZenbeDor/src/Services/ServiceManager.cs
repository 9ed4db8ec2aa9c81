/*
 * Hands out the application's services. Every getter constructs a new instance, so two calls never
 * return the same object and no instance carries state from one use to the next.
 */
using ZenbeDor.Model;
using ZenbeDor.Services.Links;

namespace ZenbeDor.Services
{
    public class ServiceManager
    {
        public static SearchPartnersService getSearchPartnersService()
        {
            return new SearchPartnersService();
        }

        public static ManagePartnersService getManagePartnersService()
        {
            return new ManagePartnersService();
        }        

        public static SettingsService getSettingsService()
        {
			return new SettingsService();
        }
        
        public static MailBlastService getMailBlastService()
        {
            return new MailBlastService();
        }

        public static LinksPageService getLinksPageService()
        {
            return new LinksPageService();
        }
    }
}
