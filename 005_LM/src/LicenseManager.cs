/*
 * Wraps LexActivator to work out the user's edition, package, license category and premium state,
 * and exposes them as properties. SetLicense is the central refresh: it clears the state, checks
 * the license, falls back to the trial and then to a NEAT default, and raises LicenseChanged when
 * the edition, package or flag changes. The activation and deactivation methods call LexActivator
 * and rerun SetLicense only when it returns 0. For activated licenses, metadata keys read through
 * CheckMetadata decide every edition and package bit. LexActivator's license callback runs
 * CheckLicense, which compares fresh metadata with the current state and reports differences
 * through LicenseManagerMessageSent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Cryptlex;
using LM.Enums;

namespace LM
{
    public class LicenseManager
    {
        /// <summary>
        /// Passed to SetProductData in the constructor, which runs before SetProductId and before
        /// any license check.
        /// </summary>
        private readonly string _productDataForCryptlex = "PRODUCT_DATA_PLACEHOLDER";

        public event EventHandler LicenseChanged;

        /// <summary>
        /// Metadata key under which activation stores a generated id; GetLicenseId reads it back
        /// from the same key.
        /// </summary>
        private string _id { get; } = "id";

        /// <summary>
        /// The premium fields are written by SetLicenseFromMetadata and TrySetTrial;
        /// HasPremiumExpiry means a premium entitlement exists, not that it has lapsed.
        /// </summary>
        public bool HasPremium { get; private set; }
        public bool HasPremiumExpiry { get; private set; }
        public bool HasPremiumGracePeriod { get; private set; }
        public DateTime PremiumExpiry { get; private set; }


        private Edition _edition;

        public Edition Edition
        {
            get => _edition;
            // Each write, including the compound |= updates, goes through this setter, so
            // License.Edition always mirrors the current value.
            private set
            {
                _edition = value;
                License.Edition = _edition;
            }
        }

        public EditionFlag EditionFlag { get; private set; }

        public EditionPackage EditionPackage { get; private set; }

        public LicenseStatus LicenseStatus { get; private set; }

        public DemonstrationEdition DemoEdition { get; private set; }

        /// <summary>
        /// CheckMetadata counts a key as set only when its value equals this string exactly; any
        /// other value or a missing key reads as false.
        /// </summary>
        private string LICENSE_METADATA_TRUE = "1";

        /// <summary>
        /// Cleared at the start of SetLicense and filled with the exception message when
        /// LexActivator throws there.
        /// </summary>
        public (bool hasError, string message) LicenseError { get; private set; }
        public EventHandler<string> LicenseManagerMessageSent { get; set; }

        #region Init

        /// <summary>
        /// Product data and product id must be configured before SetLicense queries LexActivator.
        /// The callback is registered after the first SetLicense, so it only covers later status
        /// updates.
        /// </summary>
        public LicenseManager()
        {
            LexActivator.SetProductData(_productDataForCryptlex);
            LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
            SetLicense();
            LexActivator.SetLicenseCallback(LicenseCallback);
        }

        #endregion Init

        #region SetSingleLicense

        /// <summary>
        /// Returns the highest edition bit that is set. For example, NEAT|EXT returns EXT, and NONE
        /// falls through to NEAT.
        /// </summary>
        public Edition GetCurrentMaxEdition()
        {
            if (Edition.HasFlag(Edition.OPEN)) return Edition.OPEN;
            if (Edition.HasFlag(Edition.EXT)) return Edition.EXT;
            return Edition.NEAT;
        }

        /// <summary>
        /// Returns true only when a trial applies. The code treats status 0 as an active trial and
        /// 25 as an expired trial. It ORs bits into the current values, so it relies on SetLicense
        /// having reset them to NONE first.
        /// </summary>
        public bool TrySetTrial()
        {
            int trialStatus = LexActivator.IsTrialGenuine();
            if (trialStatus == 0)
            {
                LicenseStatus = LicenseStatus.TRIAL;
                Edition |= Edition.NEAT;
                Edition |= Edition.EXT;
                Edition |= Edition.OPEN;
                EditionPackage |= EditionPackage.NEAT;
                EditionPackage |= EditionPackage.EXT;
                EditionPackage |= EditionPackage.OPEN;
                EditionFlag = EditionFlag.TRIAL;
                HasPremium = true;
                HasPremiumExpiry = true;
                HasPremiumGracePeriod = false;
                // The trial expiry is Unix seconds. The offset is zero, so ToLocalTime treats the
                // value as UTC and converts it to local time.
                PremiumExpiry = DateTimeOffset.FromUnixTimeSeconds((long)GetTrialLicenseExpiryTimestamp()).DateTime.ToLocalTime();
                return true;
            }

            // An expired trial keeps only NEAT, and EditionFlag is left as it was (NONE after
            // SetLicense's reset).
            if (trialStatus == 25)
            {
                LicenseStatus = LicenseStatus.TRIAL_EXPIRED;
                Edition |= Edition.NEAT;
                EditionPackage |= EditionPackage.NEAT;
                HasPremium = false;
                HasPremiumExpiry = true;
                HasPremiumGracePeriod = false;
                PremiumExpiry = DateTimeOffset.FromUnixTimeSeconds((long)GetTrialLicenseExpiryTimestamp()).DateTime.ToLocalTime();

                return true;
            }
            return false;
        }

        /// <summary>
        /// For a trial this is LexActivator's trial id. Otherwise it is the GUID.subkey string that
        /// the activate methods stored under _id, or empty if reading it throws.
        /// </summary>
        public string GetLicenseId()
        {
            if (EditionFlag == EditionFlag.TRIAL) return LexActivator.GetTrialId();

            try
            {
                return LexActivator.GetActivationMetadata(_id);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Snapshots edition, package and flag, resets them, and rebuilds them from LexActivator.
        /// Only HasPremium is reset here; the other premium fields keep their earlier values unless
        /// a later step writes them.
        /// </summary>
        public void SetLicense()
        {
            try
            {
                LicenseError = (false, null);
                var editionBefore = Edition;
                var editionPackageBefore = EditionPackage;
                var editionFlagBefore = EditionFlag;
                HasPremium = false;
                Edition = Edition.NONE;
                EditionPackage = EditionPackage.NONE;
                EditionFlag = EditionFlag.NONE;
                // The code treats 0 as a genuine license, and only then reads the edition and
                // package from metadata.
                int status = LexActivator.IsLicenseGenuine();
                if (status == 0)
                {
                    LicenseStatus = LicenseStatus.ACTIVATED;
                    SetLicenseFromMetadata();
                }
                else
                {
                    // With no license and no trial the user gets NEAT. The code maps status 20 to
                    // EXPIRED, 21 to SUSPENDED, and any other code to NONE.
                    if (!TrySetTrial())
                    {
                        Edition |= Edition.NEAT;
                        EditionPackage |= EditionPackage.NEAT;
                        if (status == 20) LicenseStatus = LicenseStatus.EXPIRED;
                        else if (status == 21) LicenseStatus = LicenseStatus.SUSPENDED;
                        else LicenseStatus = LicenseStatus.NONE;
                    }
                }

                // For these categories the metadata edition is replaced by the subset chosen
                // through DemoEdition.
                if (EditionFlag == EditionFlag.DEVELOPER || EditionFlag == EditionFlag.DISTRIBUTOR)
                {
                    SetEditionByCurrentDemonstartionEdition();
                }

                // Only edition, package or flag changes raise the event; a change in status or
                // premium alone does not.
                if (!Edition.Equals(editionBefore) || !EditionPackage.Equals(editionPackageBefore) || !EditionFlag.Equals(editionFlagBefore))
                {
                    LicenseChanged?.Invoke(null, null);
                }
            }
            catch (LexActivatorException exception)
            {
                LicenseError = (true, exception.Message);
                SetDefaultLicense();
            }
        }

        /// <summary>
        /// Fallback used after a LexActivator error: NEAT with no premium. On Linux it grants OPEN,
        /// ACTIVATED and premium instead. EditionFlag is not touched.
        /// </summary>
        public void SetDefaultLicense()
        {
            LicenseStatus = LicenseStatus.NONE;
            Edition = Edition.NEAT;
            EditionPackage = EditionPackage.NEAT;
            HasPremium = false;
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                LicenseStatus = LicenseStatus.ACTIVATED;
                Edition = Edition.OPEN;
                EditionPackage = EditionPackage.OPEN;
                HasPremium = true;
            }
        }
        #endregion

        #region LicenceNames

        #region SetLicensByStrings

        /// <summary>
        /// Fills every property from license metadata. Developer and distributor licenses get
        /// DemoEdition OPEN, which SetLicense's next step turns into all three editions.
        /// </summary>
        private void SetLicenseFromMetadata()
        {
            Edition = GetEdition();
            EditionPackage = GetEditionPackage();
            EditionFlag = GetEditionFlag();
            (var premium, var hasPrenium, var premiumExpiry, var isGrance) = GetPremium();
            HasPremium = premium;
            HasPremiumExpiry = hasPrenium;
            PremiumExpiry = premiumExpiry;
            HasPremiumGracePeriod = isGrance;
            if (EditionFlag == EditionFlag.DEVELOPER || EditionFlag == EditionFlag.DISTRIBUTOR)
            {
                DemoEdition = DemonstrationEdition.OPEN;
            }
        }

        /// <summary>
        /// Each key is checked independently and the bits are combined. For example, settings_neat
        /// and settings_open both "1" give NEAT|OPEN.
        /// </summary>
        private Edition GetEdition()
        {
            var edition = Edition.NONE;
            if (CheckMetadata("settings_neat"))
            {
                edition |= Edition.NEAT;
            }
            if (CheckMetadata("settings_ext"))
            {
                edition |= Edition.EXT;
            }
            if (CheckMetadata("settings_open"))
            {
                edition |= Edition.OPEN;
            }
            return edition;
        }
        private EditionPackage GetEditionPackage()
        {
            var editionPackage = EditionPackage.NONE;
            if (CheckMetadata("pack_neat"))
            {
                editionPackage |= EditionPackage.NEAT;
            }
            if (CheckMetadata("pack_ext"))
            {
                editionPackage |= EditionPackage.EXT;
            }
            if (CheckMetadata("pack_open"))
            {
                editionPackage |= EditionPackage.OPEN;
            }
            return editionPackage;
        }

        /// <summary>
        /// The first matching key wins, in the order shown, so a license with both flag_dev and
        /// flag_dist yields DEVELOPER.
        /// </summary>
        private EditionFlag GetEditionFlag()
        {
            var editionFlag = EditionFlag.NONE;
            if (CheckMetadata("flag_openfree"))
            {
                editionFlag = EditionFlag.OPEN_FREE;
            }
            else if (CheckMetadata("flag_dev"))
            {
                editionFlag = EditionFlag.DEVELOPER;
            }
            else if (CheckMetadata("flag_dist"))
            {
                editionFlag = EditionFlag.DISTRIBUTOR;
            }
            else if (CheckMetadata("flag_legacy"))
            {
                editionFlag = EditionFlag.LEGACY;
            }

            return editionFlag;
        }

        /// <summary>
        /// Returns (premium active, premium entitlement present, expiry, in grace period). A
        /// missing or unparseable expiry becomes DateTime.MaxValue, which never lapses.
        /// </summary>
        private (bool, bool, DateTime, bool) GetPremium()
        {
            bool premium = false;
            bool hasPremium = false;
            bool grace = false;
            DateTime premiumExpiry = default;
            if (CheckMetadata("feature_premium"))
            {
                premium = true;
                #region Lejárat
                try
                {
                    premiumExpiry = CheckPremiumMetadata("premium_expiry");
                }
                catch (Exception)
                {
                    premiumExpiry = DateTime.MaxValue;
                }

                // Example: an expiry day D parses to 23:59:59 on D. After that moment premium
                // stays on in grace until 23:59:59 on D+1, and then turns off.
                if (premiumExpiry < DateTime.Now)
                {
                    premium = false;
                    var expiryGrace = premiumExpiry.AddDays(1);
                    if (DateTime.Now < expiryGrace)
                    {
                        premium = true;
                        grace = true;
                    }
                }
                #endregion
                hasPremium = true;
            }

            return (premium, hasPremium, premiumExpiry, grace);
        }

        /// <summary>
        /// Any exception from the metadata read, such as a missing key, counts as not set rather
        /// than propagating.
        /// </summary>
        private bool CheckMetadata(string key)
        {
            try
            {
                return LexActivator.GetLicenseMetadata(key) == LICENSE_METADATA_TRUE ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Parses dd.MM.yyyy and moves to the last second of that day: midnight plus one day minus
        /// one second gives 23:59:59. A missing or malformed value throws, and GetPremium catches
        /// it.
        /// </summary>
        private DateTime CheckPremiumMetadata(string key)
        {
            var licenseMetadata = LexActivator.GetLicenseMetadata(key);
            DateTime expiry = DateTime.ParseExact(licenseMetadata, "dd.MM.yyyy", CultureInfo.InvariantCulture);
            expiry = expiry.AddDays(1);
            return expiry.AddSeconds(-1);
        }

        #endregion

        #region ActivationProccess

        /// <summary>
        /// Only status 0 refreshes the state; status 25 maps to TRIAL_EXPIRED and any other code to
        /// FAIL.
        /// </summary>
        public LicenseActivationResult ActivateTrial()
        {
            var result = LexActivator.ActivateTrial();

            if (result == 0)
            {
                SetLicense();
                return LicenseActivationResult.OK;
            }
            else if (result == 25)
            {
                return LicenseActivationResult.TRIAL_EXPIRED;
            }

            return LicenseActivationResult.FAIL;
        }

        public LicenseActivationResult ActivateOnline(string key)
        {
            LexActivator.SetLicenseKey(key);

            // The subkey is the last dash-separated part of the key, lowercased; "AB-CD" gives
            // "cd". A key without a dash is used whole.
            var subKey = key
                .Split('-')
                .Last()
                .ToLowerInvariant();

            // A new GUID is stored before activation, so each activation carries a distinct id
            // that GetLicenseId can read back.
            LexActivator.SetActivationMetadata(_id, $"{Guid.NewGuid()}.{subKey}");

            var result = LexActivator.ActivateLicense();

            if (result == 0)
            {
                SetLicense();
                return LicenseActivationResult.OK;
            }

            if (result == 20)
            {
                return LicenseActivationResult.LICENSE_EXPIRED;
            }

            if (result == 21)
            {
                return LicenseActivationResult.LICENSE_SUSPENDED;
            }

            return LicenseActivationResult.FAIL;
        }

        /// <summary>
        /// Same flow as ActivateOnline, but activation uses the response file at path instead of a
        /// network call.
        /// </summary>
        public LicenseActivationResult ActivateOffline(string key, string path)
        {
            LexActivator.SetLicenseKey(key);

            var subKey = key
                .Split('-')
                .Last()
                .ToLowerInvariant();

            LexActivator.SetActivationMetadata(_id, $"{Guid.NewGuid()}.{subKey}");

            var result = LexActivator.ActivateLicenseOffline(path);

            if (result == 0)
            {
                SetLicense();
                return LicenseActivationResult.OK;
            }

            if (result == 20)
            {
                return LicenseActivationResult.LICENSE_EXPIRED;
            }

            if (result == 21)
            {
                return LicenseActivationResult.LICENSE_SUSPENDED;
            }

            return LicenseActivationResult.FAIL;
        }

        /// <summary>
        /// Only status 0 refreshes the state; the code then falls back to trial or NEAT through
        /// SetLicense.
        /// </summary>
        public LicenseActivationResult DeactivateOnline()
        {
            var result = LexActivator.DeactivateLicense();

            if (result == 0)
            {
                SetLicense();
                return LicenseActivationResult.OK;
            }

            return LicenseActivationResult.FAIL;
        }

        /// <summary>
        /// Does nothing when the level is unchanged; otherwise it applies the new level and raises
        /// LicenseChanged.
        /// </summary>
        public void SetDemonstrationEdition(DemonstrationEdition demoEdition)
        {
            if (DemoEdition == demoEdition) return;
            DemoEdition = demoEdition;
            SetEditionByCurrentDemonstartionEdition();
            LicenseChanged?.Invoke(null, null);

        }

        /// <summary>
        /// Levels are cumulative: NEAT gives NEAT, EXT gives NEAT|EXT, and OPEN gives all three,
        /// for both edition and package. Any other value leaves both unchanged.
        /// </summary>
        private void SetEditionByCurrentDemonstartionEdition()
        {
            if (DemoEdition == DemonstrationEdition.NEAT)
            {
                Edition = Edition.NEAT;
                EditionPackage = EditionPackage.NEAT;
                return;
            }

            if (DemoEdition == DemonstrationEdition.EXT)
            {
                Edition = Edition.NEAT | Edition.EXT;
                EditionPackage = EditionPackage.NEAT | EditionPackage.EXT;
                return;
            }

            if (DemoEdition == DemonstrationEdition.OPEN)
            {
                Edition = Edition.NEAT | Edition.EXT | Edition.OPEN;
                EditionPackage = EditionPackage.NEAT | EditionPackage.EXT | EditionPackage.OPEN;

            }
        }

        /// <summary>
        /// Writes an activation request for the key to path; the local license state is not
        /// changed.
        /// </summary>
        public void SaveOfflineActivationRequest(string key, string path)
        {
            LexActivator.SetLicenseKey(key);
            LexActivator.GenerateOfflineActivationRequest(path);
        }

        /// <summary>
        /// Status 0 refreshes the state through SetLicense; any other code returns FAIL and leaves
        /// the state unchanged.
        /// </summary>
        public LicenseActivationResult SaveOfflineDeactivationRequest(string path)
        {
            var result = LexActivator.GenerateOfflineDeactivationRequest(path);

            if (result == 0)
            {
                SetLicense();
                return LicenseActivationResult.OK;
            }

            return LicenseActivationResult.FAIL;
        }

        #endregion

        #region CheckProccess

        /// <summary>
        /// Both getters return LexActivator's raw Unix-seconds value without conversion.
        /// </summary>
        public uint GetLicenseExpiryTimestamp()
        {
            return LexActivator.GetLicenseExpiryDate();
        }

        public uint GetTrialLicenseExpiryTimestamp()
        {
            return LexActivator.GetTrialExpiryDate();
        }

        /// <summary>
        /// The status argument is not used; every callback runs a full CheckLicense.
        /// </summary>
        private void LicenseCallback(uint status)
        {
            CheckLicense();
        }

        /// <summary>
        /// Returns false when fresh metadata differs from the current state, after reloading
        /// through SetLicense and sending the collected text. Trials skip the comparison.
        /// </summary>
        public bool CheckLicense()
        {
            if (LicenseStatus != LicenseStatus.TRIAL)
            {
                string message = "";

                var edition = GetEdition();
                var editionPackage = GetEditionPackage();
                var editionFlags = GetEditionFlag();
                (var premium, var hasPrenium, _, _) = GetPremium();

                // Developer and distributor editions are first set back to all three, so the
                // comparison uses the full set rather than the demonstration subset.
                if (EditionFlag == EditionFlag.DEVELOPER || EditionFlag == EditionFlag.DISTRIBUTOR)
                {
                    Edition = Edition.NEAT | Edition.EXT | Edition.OPEN;
                }

                // Only the highest new edition is named. If the new edition has none of the three
                // bits, no text is added, so that change alone does not trigger a reload.
                if (edition != Edition)
                {
                    if (edition.HasFlag(Edition.OPEN))
                    {
                        message += "License has been updated to Open.\n";
                    }
                    else if (edition.HasFlag(Edition.EXT))
                    {
                        message += "License has been updated to Ext.\n";
                    }
                    else if (edition.HasFlag(Edition.NEAT))
                    {
                        message += "License has been updated to Neat.\n";
                    }
                }

                // A change to NONE adds no text, so on its own it does not trigger a reload.
                if (EditionFlag != editionFlags)
                {
                    if (editionFlags == EditionFlag.OPEN_FREE)
                    {
                        message += "License has been updated to Open free.\n";
                    }
                    else if (editionFlags == EditionFlag.DEVELOPER)
                    {
                        message += "License has been updated to Developer.\n";
                    }
                    else if (editionFlags == EditionFlag.DISTRIBUTOR)
                    {
                        message += "License has been updated to Distributor.\n";
                    }
                    else if (editionFlags == EditionFlag.LEGACY)
                    {
                        message += "License has been updated to Legacy.\n";
                    }
                }

                // Premium here already includes the one-day grace period from GetPremium, so a
                // license in grace still counts as premium.
                if (premium != HasPremium)
                {
                    if (!premium)
                    {
                        message += "Your Premium license expired.\n";
                    }
                    else
                    {
                        message += "License has been updated to Premium.\n";
                    }
                }

                // Any text means something changed: the state is rebuilt before listeners see the
                // message.
                if (message.Length != 0)
                {
                    SetLicense();
                    LicenseManagerMessageSent?.Invoke(this, message);
                    return false;
                }
            }
            if (EditionFlag == EditionFlag.DEVELOPER || EditionFlag == EditionFlag.DISTRIBUTOR)
            {
                SetDemonstrationEdition(DemoEdition);
            }
            return true;

        }

        #endregion
        #endregion

        /// <summary>
        /// Joins the set bits in NEAT, EXT, OPEN order; NEAT|OPEN gives "NEAT | OPEN", and an empty
        /// set gives "NONE".
        /// </summary>
        public string EditionToString()
        {
            var result = new List<string>();

            if (Edition.HasFlag(Edition.NEAT))
            {
                result.Add("NEAT");
            }

            if (Edition.HasFlag(Edition.EXT))
            {
                result.Add("EXT");
            }

            if (Edition.HasFlag(Edition.OPEN))
            {
                result.Add("OPEN");
            }

            if (result.Count == 0)
            {
                return "NONE";
            }

            return string.Join(" | ", result);
        }

        /// <summary>
        /// Same formatting as EditionToString, applied to EditionPackage.
        /// </summary>
        public string EditionPackageToString()
        {
            var result = new List<string>();

            if (EditionPackage.HasFlag(EditionPackage.NEAT))
            {
                result.Add("NEAT");
            }

            if (EditionPackage.HasFlag(EditionPackage.EXT))
            {
                result.Add("EXT");
            }

            if (EditionPackage.HasFlag(EditionPackage.OPEN))
            {
                result.Add("OPEN");
            }

            if (result.Count == 0)
            {
                return "NONE";
            }

            return string.Join(" | ", result);
        }

        /// <summary>
        /// Any value not matched below, including combined bits, returns "NONE".
        /// </summary>
        public string EditionFlagToString()
        {
            if (EditionFlag == EditionFlag.DEVELOPER)
            {
                return "DEVELOPER";
            }

            if (EditionFlag == EditionFlag.DISTRIBUTOR)
            {
                return "DISTRIBUTOR";
            }

            if (EditionFlag == EditionFlag.LEGACY)
            {
                return "LEGACY";
            }

            if (EditionFlag == EditionFlag.OPEN_FREE)
            {
                return "OPEN_FREE";
            }

            if(EditionFlag == EditionFlag.TRIAL)
            {
                return "TRIAL";
            }

            return "NONE";
        }
    }
}
