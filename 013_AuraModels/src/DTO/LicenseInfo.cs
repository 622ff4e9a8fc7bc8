/*
 * Reports fixed license details: each instance has the OPEN edition, premium enabled and one
 * constant version string.
 */
using Aura.Models.Enums;
using Edition = LM.Enums.Edition;

namespace Aura.Models.DTO
{
    public class LicenseInfo
    {
        public Edition Edition { get; }
        public bool HasPremium { get; }
        public string Version { get; }

        public LicenseInfo()
        {
            Edition = Edition.OPEN;
            HasPremium = true;
            Version = "VERSION_PLACEHOLDER";
        }
    }
}
