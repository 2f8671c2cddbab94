/*
 * Keeps per-workstation settings for certificate issuing in an Arm object's ArmSettings, read and
 * written by string keys. InitDefaultArmSettings and ResetRange each load the arm's stored
 * settings through ArmManager, change values, save them back and then make that arm the current
 * one in GlobalContextService. The static properties have no arm parameter: each get or set goes
 * through GlobalContextService.GetCurrentArm(), so they act on whichever arm was made current
 * last, and a current arm must be set before they are used.
 */
using JalvaTor.Framework.settings;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.model;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.service;

namespace JalvaTor.TALVAVEL1_certificate.util.helper
{
    public static class ArmSettingsHelper
    {
        /// <summary>
        /// Works on arm.ArmSettings as loaded by LoadArmSettings(arm).
        /// </summary>
        public static void InitDefaultArmSettings(this ArmSettings armSettings, Arm arm)
        {
            IArmManager armManager = ArmManager.Instance;
            armManager.LoadArmSettings(arm);

            // Each check writes back the empty, zero or false value it tested for, so a value
            // already in use is kept and a blank one is written explicitly; for example, a
            // ReferenceNrEnd of 500 is kept, and 0 is written as 0.
            if (arm.ArmSettings.GetString("BelmevelInfo") == "" || arm.ArmSettings.GetString("BelmevelInfo") == null)
            {
                arm.ArmSettings.SetString("BelmevelInfo", "");
            }

            if (arm.ArmSettings.GetString("Expert") == "" || arm.ArmSettings.GetString("Expert") == null)
            {
                arm.ArmSettings.SetString("Expert", "");
            }

            if (arm.ArmSettings.GetInt("ReferenceNrStart") == 0)
            {
                arm.ArmSettings.SetInt("ReferenceNrStart", 0);
            }

            if (arm.ArmSettings.GetInt("ReferenceNrEnd") == 0)
            {
                arm.ArmSettings.SetInt("ReferenceNrEnd", 0);
            }

            if (arm.ArmSettings.GetString("ArchiveFilePath") == "" || arm.ArmSettings.GetString("ArchiveFilePath") == null)
            {
                arm.ArmSettings.SetString("ArchiveFilePath", "");
            }

            if (arm.ArmSettings.GetBool("CreateArchWhenStart") == false)
            {
                arm.ArmSettings.SetBool("CreateArchWhenStart", false);
            }

            if (arm.ArmSettings.GetBool("CreateArchWhenFinished") == false)
            {
                arm.ArmSettings.SetBool("CreateArchWhenFinished", false);
            }

            if (arm.ArmSettings.GetBool("ReferBlankNr") == false)
            {
                arm.ArmSettings.SetBool("ReferBlankNr", false);
            }

            if (arm.ArmSettings.GetInt("LastBlankNr") == 0)
            {
                arm.ArmSettings.SetInt("LastBlankNr", 0);
            }

            // This is the only key whose default differs from its blank value: a stored 0 becomes
            // 10, while 12 stays 12.
            if (arm.ArmSettings.GetInt("Grafa12FontSize") == 0)
            {
                arm.ArmSettings.SetInt("Grafa12FontSize", 10);
            }

            bool IsOkcodReferenceUpdated = arm.ArmSettings.GetBool("IsOkcodReferenceUpdated");

            // Because saving comes before SetCurrentArm, the arm made current already has its
            // defaults persisted.
            armManager.SaveArmSettings(arm);

            GlobalContextService.SetCurrentArm(arm);
        }

        /// <summary>
        /// None of these setters calls SaveArmSettings, unlike InitDefaultArmSettings and
        /// ResetRange.
        /// </summary>
        public static string BelmevelInfo
        {
            get
            {
                return GlobalContextService.GetCurrentArm().ArmSettings.GetString("BelmevelInfo");
            }
            set
            {
                GlobalContextService.GetCurrentArm().ArmSettings.SetString("BelmevelInfo", value);
            }
        }

        public static string Expert
        {
            get
            {
                return GlobalContextService.GetCurrentArm().ArmSettings.GetString("Expert");
            }
            set
            {
                GlobalContextService.GetCurrentArm().ArmSettings.SetString("Expert", value);
            }
        }

        /// <summary>
        /// ReferenceNrStart and ReferenceNrEnd are the bounds that ResetRange sets back to 0, and
        /// both default to 0.
        /// </summary>
        public static int ReferenceNrStart
        {
            get
            {
                return GlobalContextService.GetCurrentArm().ArmSettings.GetInt("ReferenceNrStart");
            }
            set
            {
                GlobalContextService.GetCurrentArm().ArmSettings.SetInt("ReferenceNrStart", value);
            }
        }

        public static int ReferenceNrEnd
        {
            get
            {
                return GlobalContextService.GetCurrentArm().ArmSettings.GetInt("ReferenceNrEnd");
            }
            set
            {
                GlobalContextService.GetCurrentArm().ArmSettings.SetInt("ReferenceNrEnd", value);
            }
        }

        /// <summary>
        /// CreateArchWhenStart and CreateArchWhenFinished both default to false in
        /// InitDefaultArmSettings.
        /// </summary>
        public static bool CreateArchWhenStart
        {
            get
            {
                return GlobalContextService.GetCurrentArm().ArmSettings.GetBool("CreateArchWhenStart");
            }
            set
            {
                GlobalContextService.GetCurrentArm().ArmSettings.SetBool("CreateArchWhenStart", value);
            }
        }

        public static bool CreateArchWhenFinished
        {
            get
            {
                return GlobalContextService.GetCurrentArm().ArmSettings.GetBool("CreateArchWhenFinished");
            }
            set
            {
                GlobalContextService.GetCurrentArm().ArmSettings.SetBool("CreateArchWhenFinished", value);
            }
        }

        public static bool ReferBlankNr
        {
            get
            {
                return GlobalContextService.GetCurrentArm().ArmSettings.GetBool("ReferBlankNr");
            }
            set
            {
                GlobalContextService.GetCurrentArm().ArmSettings.SetBool("ReferBlankNr", value);
            }
        }

        public static string ArchiveFilePath
        {
            get
            {
                return GlobalContextService.GetCurrentArm().ArmSettings.GetString("ArchiveFilePath");
            }
            set
            {
                GlobalContextService.GetCurrentArm().ArmSettings.SetString("ArchiveFilePath", value);
            }
        }
        /// <summary>
        /// RangeModifyYear gets no default in InitDefaultArmSettings and is left unchanged by
        /// ResetRange.
        /// </summary>
        public static int RangeModifyYear
        {
            get
            {
                return GlobalContextService.GetCurrentArm().ArmSettings.GetInt("RangeModifyYear");
            }
            set
            {
                GlobalContextService.GetCurrentArm().ArmSettings.SetInt("RangeModifyYear", value);
            }
        }

        /// <summary>
        /// Loads the stored settings, sets only the two range bounds to 0, saves, and makes the arm
        /// current; every other key keeps its loaded value. Like InitDefaultArmSettings, it works
        /// on arm.ArmSettings.
        /// </summary>
        public static void ResetRange(this ArmSettings armSettings, Arm arm)
        {
            IArmManager armManager = ArmManager.Instance;
            armManager.LoadArmSettings(arm);

            arm.ArmSettings.SetInt("ReferenceNrStart", 0);
            arm.ArmSettings.SetInt("ReferenceNrEnd", 0);

            armManager.SaveArmSettings(arm);

            GlobalContextService.SetCurrentArm(arm);
        }

        /// <summary>
        /// Defaults to 10 through InitDefaultArmSettings when the stored value is 0.
        /// </summary>
        public static int Grafa12FontSize
        {
            get
            {
                return GlobalContextService.GetCurrentArm().ArmSettings.GetInt("Grafa12FontSize");
            }
            set
            {
                GlobalContextService.GetCurrentArm().ArmSettings.SetInt("Grafa12FontSize", value);
            }
        }
    }
}
