/*
 * Defines three partner states with explicit integer values starting at zero.
 */
namespace ZenbeDor.Model
{
    public enum PartnerStatus { New = 0, Active = 1, Unactive = 2 };
}
