/*
 * Defines four ranks whose values rise from BEST at zero to POOR at three.
 */
namespace ZenbeDor.Services
{
    public enum OurRank { BEST = 0, GOOD = 1, AVERAGE = 2, POOR = 3};
}
