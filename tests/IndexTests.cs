/*
 * Tests IndexDriver with and without the index service running. RunningService is an xUnit class
 * fixture: it clears the configuration key, starts the service, waits until its TCP port accepts
 * connections, and stops the service when the class's tests finish. NewFile creates zero-filled
 * temp files of a given size to index. NoServiceTests run without the fixture and also cover
 * Form1's mapping of drive letters to UNC paths.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;
using PFRTester;
using SelneNix;
using SelneNix.Properties;
using Xunit;

namespace Tests
{
    // The index service stand-in, started with the default settings as SelneNix starts it.
    public class RunningService : IDisposable
    {
        readonly QPFRIServiceController sc = new QPFRIServiceController();

        public RunningService()
        {
            Registry.LocalMachine.DeleteSubKeyTree(Resources.REG_KN_MQ_PFRI, false);
            sc.StartService();
            var waited = Stopwatch.StartNew();
            // Retries the connection every 100 ms; once 10 s have passed the filter is false, the
            // SocketException escapes, and the fixture fails.
            while (true)
            {
                try
                {
                    new TcpClient("127.0.0.1", 60792).Close();
                    return;
                }
                catch (SocketException) when (waited.ElapsedMilliseconds < 10000)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            sc.StopService();
        }

        public static string NewFile(string extension, int bytes)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
            // Only the length matters here: in these tests duration comes out as bytes/1000, so
            // 5000 bytes gives 5.
            File.WriteAllBytes(file, new byte[bytes]);
            return file;
        }
    }

    public class TestIndexTests : IClassFixture<RunningService>
    {
        [Fact]
        public void AnExistingVideoFileIsIndexed()
        {
            var driver = new IndexerTest.IndexDriver(RunningService.NewFile(".mxf", 5000));
            Assert.True(driver.indexedFile());
            Assert.Equal("00:00:00:00", driver.tcStart.asString());
            Assert.Equal(5, driver.duration);
        }

        [Fact]
        public void AnotherExtensionFailsWithTheReason()
        {
            var driver = new IndexerTest.IndexDriver(RunningService.NewFile(".txt", 10));
            Assert.False(driver.indexedFile());
            // Results hold the status and the reason on separate lines joined by CRLF.
            Assert.Equal("Failed\r\nExtension not indexed: .txt", driver.results);
        }
    }

    public class NoServiceTests
    {
        [Fact]
        public void WithNoServiceTheConnectionErrorBecomesResults()
        {
            // No fixture runs for this class, so the connection fails and the socket error text
            // becomes results instead of an exception.
            var driver = new IndexerTest.IndexDriver(RunningService.NewFile(".mxf", 10));
            Assert.False(driver.indexedFile());
            Assert.Contains("ConnectFailure", driver.results);
        }

        [Fact]
        public void MappedDrivesBecomeUncPathsAndOtherPathsStay()
        {
            // Maps drive Z to a share through the current user's Network key, which getUncPath
            // reads.
            Registry.CurrentUser.CreateSubKey(@"Network\Z").SetValue("RemotePath", @"\\srv\media");
            using (var form = new Form1())
            {
                Assert.Equal(@"\\srv\media\clips\a.mxf", form.getUncPath(@"Z:\clips\a.mxf"));
                // A path with no drive letter is returned unchanged.
                Assert.Equal("/srv/media/a.mxf", form.getUncPath("/srv/media/a.mxf"));
            }
        }
    }
}
