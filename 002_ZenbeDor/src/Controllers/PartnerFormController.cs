using System.Data;
using ZenbeDor.Services;

namespace ZenbeDor.Controllers
{
    /// <summary>
    /// Controller of the partner's categories, shared by CategoriesForm and PartnerForm.
    /// </summary>
    public class PartnerFormController
    {
        private static PartnerFormController instance;

        private PartnerFormController()
        {
        }

        public static PartnerFormController GetInstance()
        {
            if (instance == null)
            {
                instance = new PartnerFormController();
            }
            return instance;
        }

        /// <summary>
        /// Categories the user may change: every one but "Common".
        /// </summary>
        public DataTable GetCategoriesExceptCommon()
        {
            return ServiceManager.getManagePartnersService().GetAllCategoriesExceptCommon();
        }

        public DataTable GetAllCategories()
        {
            return ServiceManager.getManagePartnersService().GetAllCategories();
        }

        public void AddCategory(string name)
        {
            // -1 makes the service insert a new category.
            ServiceManager.getManagePartnersService().SaveCategory(-1, name);
        }

        public void UpdateCategory(int id, string name)
        {
            ServiceManager.getManagePartnersService().SaveCategory(id, name);
        }

        public void RemoveCategory(int id)
        {
            ServiceManager.getManagePartnersService().RemoveCategory(id);
        }
    }
}
