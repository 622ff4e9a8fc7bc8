/*
 * Checks that LicenseManager refuses everything. A new manager reports the NEAT edition and
 * package, no licence status, no premium, no error and an empty licence id. Every online, offline
 * and trial activation and every deactivation returns FAIL and leaves the edition at NEAT. The
 * tests share the SettingsDB collection with the CLI tests.
 */
using LM;
using LM.Enums;
using Xunit;

namespace Aura.Tests
{
    [Collection("SettingsDB")]
    public class LicenseTests
    {
        [Fact]
        public void NewManagerIsRefusedAndFallsBackToNeat()
        {
            var lm = new LicenseManager();

            Assert.Equal(Edition.NEAT, lm.Edition);
            Assert.Equal(EditionPackage.NEAT, lm.EditionPackage);
            Assert.Equal(LicenseStatus.NONE, lm.LicenseStatus);
            // The static License.Edition must agree with the manager.
            Assert.Equal(Edition.NEAT, License.Edition);
            Assert.False(lm.HasPremium);
            Assert.False(lm.LicenseError.hasError);
            Assert.Equal(Edition.NEAT, lm.GetCurrentMaxEdition());
            Assert.Equal(string.Empty, lm.GetLicenseId());
        }

        [Fact]
        public void ActivationTrialAndDeactivationAreRefused()
        {
            var lm = new LicenseManager();

            Assert.Equal(LicenseActivationResult.FAIL, lm.ActivateOnline("AAAA-BBBB-CCCC"));
            Assert.Equal(LicenseActivationResult.FAIL, lm.ActivateOffline("AAAA-BBBB-CCCC", "response.dat"));
            Assert.Equal(LicenseActivationResult.FAIL, lm.ActivateTrial());
            Assert.Equal(LicenseActivationResult.FAIL, lm.DeactivateOnline());
            Assert.False(lm.TrySetTrial());
            Assert.Equal(Edition.NEAT, lm.Edition);
            Assert.Equal(LicenseStatus.NONE, lm.LicenseStatus);
        }
    }
}
