/*
 * Wraps one EvdaVanUserData record in the data property, which stays null until it is assigned.
 */
namespace Obsalin
{
    public class EvdaVanUser
    {
        public EvdaVanUserData data { get; set; }
    }
}
