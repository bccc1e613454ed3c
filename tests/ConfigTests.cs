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
            Registry.LocalMachine.DeleteSubKeyTree(Resources.REG_KN_MQ_PFRI, false);
        }

        [Fact]
        public void SaveThenReadGivesBackEveryValue()
        {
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
            Registry.LocalMachine.CreateSubKey(Resources.REG_KN_MQ_PFRI).SetValue(Resources.REG_VN_SCANINTERVAL, 90001);
            Assert.Equal(2, new Config().ScanInterval);
        }

        [Fact]
        public void AbsentKeyGivesTheDefaults()
        {
            var config = new Config();
            Assert.Null(config.ArchiveRoots);
            Assert.Equal(".mxf;.mov;.avi", config.FileExtensions);
            Assert.Equal(Config.LogLevel.INFO, config.LoggingLevel);
            Assert.Equal(515, config.ListenPort);
            Assert.Equal(60, config.ScanInterval);
            Assert.Equal(6, config.IndexingAgeLimit);
        }
    }
}
