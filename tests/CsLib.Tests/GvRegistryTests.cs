/*
 * Tests the static GvRegistry against the real current-user registry. It checks the defaults on an
 * empty key, values that come back after Reset, names stored as codes, and the removal of a value.
 * The tests share both the registry and GvRegistry's static caches. So a test that changes a
 * shared name sets its default back before it ends.
 */
using CsLib;
using Microsoft.Win32;
using Xunit;

namespace CsLib.Tests
{
    public class GvRegistryTests
    {
        static GvRegistryTests()
        {
            // The registry outlives a run: each run starts with GvRegistry's key gone.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\IxmeZo\K-FrameMenu", false);
        }

        [Fact]
        public void AnEmptyRegistryGivesTheDefaults()
        {
            Assert.Equal(12, GvRegistry.ScheduledBackupHour);
            Assert.Equal("Weeks", GvRegistry.FileAgeUnit);
            Assert.Equal("MMS-{1:dd-MMM-yy}-{0:0000}.xml", GvRegistry.FileNameTemplate);
            Assert.Equal(6130, GvRegistry.CplSourcePort);
            Assert.Equal("KayenneSystem", GvRegistry.SwitcherSystemType);
            Assert.Equal("KayennePanel", GvRegistry.InstalledPanelType);
            Assert.Equal("Localization/en-US.xml", GvRegistry.LanguageResourcePath);
            Assert.Equal(500, GvRegistry.MouseDoubleClickSpeed);
            // GetInteger's own default here is 0. Getting 500 shows that DoubleClickSpeed under
            // MouseProperties had been stored by the time of this read.
            Assert.Equal(500, GvRegistry.The.GetInteger("DoubleClickSpeed", 0, "MouseProperties"));
        }

        [Fact]
        public void ValuesThatAreSetComeBackFromTheRegistry()
        {
            GvRegistry.BackupPath = "/backups/mms";
            GvRegistry.KnobComPort = 7;
            // 3000000000 is above int.MaxValue (2147483647), so FileSizeThreshold has to
            // round-trip as a 64-bit value.
            GvRegistry.FileSizeThreshold = 3000000000L;
            GvRegistry.IsForcingFullScreen = true;
            GvRegistry.EnableSchedule = true;
            // Reset comes between the writes and the reads because the test requires the values to
            // come back from the registry.
            GvRegistry.The.Reset();

            Assert.Equal("/backups/mms", GvRegistry.BackupPath);
            Assert.Equal(7, GvRegistry.KnobComPort);
            Assert.Equal(3000000000L, GvRegistry.FileSizeThreshold);
            Assert.True(GvRegistry.IsForcingFullScreen);
            // EnableSchedule is checked as the raw value under the nested subkey. The boolean
            // comes from GetBoolean's conversion of the stored text.
            Assert.True(GvRegistry.The.GetBoolean("EnableSchedule", false, @"StillStore\Scheduled Backup Settings"));
        }

        [Fact]
        public void SystemAndPanelNamesAreStoredAsTheirCodes()
        {
            GvRegistry.SwitcherSystemType = "KarreraKFrame";
            // Setting a name stores a code, not the name. The panel name is stored under a code
            // that differs from its own name.
            Assert.Equal("KARRERA_KFRAME", GvRegistry.The.GetString("SystemType", null));
            GvRegistry.InstalledPanelType = "TakoPanel";
            Assert.Equal("KARRERA", GvRegistry.The.GetString("PanelType", null));
            GvRegistry.The.Reset();
            Assert.Equal("TakoPanel", GvRegistry.InstalledPanelType);

            // A different code written straight to PanelType reads back as the same name after
            // Reset, so more than one code maps to that name.
            GvRegistry.The.SetValue("PanelType", "TAKO");
            GvRegistry.The.Reset();
            Assert.Equal("TakoPanel", GvRegistry.InstalledPanelType);

            // Back to the default names, which the static caches keep for the other tests.
            GvRegistry.SwitcherSystemType = "KayenneSystem";
            GvRegistry.InstalledPanelType = "KayennePanel";
        }

        [Fact]
        public void TheLanguageResourceValueExistsOnceItIsSet()
        {
            GvRegistry.The.Reset();
            string detail;
            // With the value not yet set, the out detail names the missing LanguageResourceFolder.
            Assert.False(GvRegistry.The.GetWhetherLanguageResourceValueExists(out detail));
            Assert.Contains("LanguageResourceFolder", detail);

            GvRegistry.LanguageResourceFolder = "Localization";
            Assert.True(GvRegistry.The.GetWhetherLanguageResourceValueExists(out detail));
        }

        [Fact]
        public void RemovingTheApplicationDesignFolderDeletesItsValue()
        {
            GvRegistry.ApplicationDesignFolder = "/designs";
            GvRegistry.RemoveApplicationDesignFolderValue();

            // After removal the property reads "" while the raw value under DebugOptions is gone,
            // so the empty string is the property's own default.
            Assert.Equal("", GvRegistry.ApplicationDesignFolder);
            Assert.Null(GvRegistry.The.GetString("ApplicationDesignFolder", null, "DebugOptions"));
        }
    }
}
