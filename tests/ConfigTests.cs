/*
 * Tests that Config round-trips through the registry and that MainForm's Apply and Browse handlers
 * reject bad input. Every test begins with the configuration key deleted, so a missing key gives
 * the defaults. Parallel runs are turned off for the whole assembly, because the tests share that
 * key, the service and fixed ports. Private controls and handlers are reached by reflection
 * through Field and ServiceTests.Call. Modal dialogs are dismissed by ClickOkInDialogs, which also
 * records their titles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using SelneNix;
using SelneNix.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // MONO_REGISTRY_PATH (tests/run.sh) keeps HKLM in a folder of the run's own.
    public class ConfigTests
    {
        public ConfigTests()
        {
            // Passing false means no exception is thrown when the key is already absent.
            Registry.LocalMachine.DeleteSubKeyTree(Resources.REG_KN_MQ_PFRI, false);
        }

        [Fact]
        public void SaveThenReadGivesBackEveryValue()
        {
            // Every field is set away from its default, so a value that was not saved shows up as
            // a default on reading.
            var config = new Config
            {
                ArchiveRoots = new[] { "/srv/a\\", "/srv/b\\" },
                FileExtensions = ".mxf",
                LoggingLevel = Config.LogLevel.DEBUG,
                ListenPort = 5151,
                ScanInterval = 5,
                IndexingAgeLimit = 12
            };
            config.Save();

            var read = new Config();
            Assert.Equal(config.ArchiveRoots, read.ArchiveRoots);
            Assert.Equal(".mxf", read.FileExtensions);
            Assert.Equal(Config.LogLevel.DEBUG, read.LoggingLevel);
            Assert.Equal(5151, read.ListenPort);
            Assert.Equal(5, read.ScanInterval);
            Assert.Equal(12, read.IndexingAgeLimit);
        }

        [Fact]
        public void ScanIntervalIsRoundedUpToWholeMinutes()
        {
            // The stored value is in milliseconds: 90001 ms is just over 1.5 minutes, which is
            // rounded up to 2.
            Registry.LocalMachine.CreateSubKey(Resources.REG_KN_MQ_PFRI).SetValue(Resources.REG_VN_SCANINTERVAL, 90001);
            Assert.Equal(2, new Config().ScanInterval);
        }

        [Fact]
        public void AbsentKeyGivesTheDefaults()
        {
            var config = new Config();
            // With no key there are no archive roots at all (null), not an empty list.
            Assert.Null(config.ArchiveRoots);
            Assert.Equal(".mxf;.mov;.avi", config.FileExtensions);
            Assert.Equal(Config.LogLevel.INFO, config.LoggingLevel);
            Assert.Equal(515, config.ListenPort);
            Assert.Equal(60, config.ScanInterval);
            Assert.Equal(6, config.IndexingAgeLimit);
        }
    
        [Fact]
        public void SaveWithNoArchiveRootsWritesAnEmptyList()
        {
            new Config().Save();
            // Saving null roots writes an empty list, so reading back gives an empty array rather
            // than null.
            Assert.Empty(new Config().ArchiveRoots);
        }

        [Fact]
        public void ApplyWithAnEmptyNumberShowsTheErrorAndSavesNothing()
        {
            // The saved interval of 5 is the value that must survive the failed Apply.
            new Config { ArchiveRoots = new string[0], ListenPort = 0, ScanInterval = 5 }.Save();
            using (var form = new MainForm())
            {
                Field<TextBox>(form, "txtScanInterval").Text = "";
                // Exactly one dialog appears, the configuration error box, showing that validation
                // stops Apply before anything is written.
                Assert.Equal(new[] { "Contoso PFR Index Configuration" }, ClickOkInDialogs(() => ServiceTests.Call(form, "btnApply_Click", null, EventArgs.Empty)));
                // Apply stays enabled because nothing was saved.
                Assert.True(Field<Button>(form, "btnApply").Enabled);
            }
            Assert.Equal(5, new Config().ScanInterval);
        }

        [Fact]
        public void BrowseAddsTheChosenFolderButNoDriveRoot()
        {
            new Config { ArchiveRoots = new string[0], ListenPort = 0 }.Save();
            using (var form = new MainForm())
            {
                var folders = Field<ListBox>(form, "lbArchiveRoots");
                // The trailing '/' is trimmed so that the expected entry below is the path plus
                // the backslash that the form appends.
                Field<FolderBrowserDialog>(form, "folderBrowserDialog").SelectedPath = Path.GetTempPath().TrimEnd('/');
                Assert.Equal(new[] { "Browse For Folder" }, ClickOkInDialogs(() => ServiceTests.Call(form, "btnBrowseArchiveRoot_Click", null, EventArgs.Empty)));
                Assert.Equal(new[] { Path.GetTempPath().TrimEnd('/') + "\\" }, folders.Items.Cast<string>());
                Assert.True(Field<Button>(form, "btnApply").Enabled);

                // "/" is a drive root: the browse dialog is followed by an error box, and the list
                // keeps its single entry.
                Field<FolderBrowserDialog>(form, "folderBrowserDialog").SelectedPath = "/";
                Assert.Equal(new[] { "Browse For Folder", "Contoso PFR Index Configuration" }, ClickOkInDialogs(() => ServiceTests.Call(form, "btnBrowseArchiveRoot_Click", null, EventArgs.Empty)));
                Assert.Single(folders.Items);
            }
        }

        internal static T Field<T>(MainForm form, string name)
        {
            // Reads a non-public instance field; a misspelt name makes GetField return null and
            // the call throw.
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        // Runs action and clicks OK in each dialog that it shows, as a user would; returns their titles.
        static List<string> ClickOkInDialogs(Action action)
        {
            var titles = new List<string>();
            // A Windows Forms timer ticks on this thread's message loop, which a modal dialog
            // keeps pumping, so ticks fire while action is blocked in ShowDialog.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // The open forms are copied first because clicking OK closes a form and
                    // changes Application.OpenForms during the loop. Each open form must have an
                    // OK button, or First throws.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        titles.Add(dialog.Text);
                        dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    }
                };
                timer.Start();
                action();
            }
            return titles;
        }
    }
}
