/*
 * Runs IndexerTest.exe under mono end to end to restore frames 50–99 of a 250-frame file, and
 * checks mqTimecode parsing and normalising. With 1000 bytes per frame, frames 50–99 cover bytes
 * 50000–99999, and the restored output must equal the 50000-byte part file byte for byte. The
 * timecode tests trace carries at the rate 29.97 rounded to 30, and drop-frame numbering that
 * skips frames 0 and 1 at each minute not divisible by ten.
 */
using System;
using System.Diagnostics;
using System.IO;
using IndexerTest;
using Xunit;

namespace Tests
{
    public class RestoreTests : IClassFixture<RunningService>
    {
        [Fact]
        public void IndexerTestRestoresAPartOfTheFile()
        {
            // 250000 bytes index as 250 frames.
            string video = RunningService.NewFile(".mxf", 250000);
            string part = RunningService.NewFile(".part", 50000);
            string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mxf");
            var start = new ProcessStartInfo("mono", string.Join(" ", Path.Combine(Path.GetDirectoryName(typeof(RestoreTests).Assembly.Location), "IndexerTest.exe"), video, 50, 99, part, output))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process program = Process.Start(start))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // block the child while the test waits.
                string printed = program.StandardOutput.ReadToEnd();
                program.WaitForExit();
                Assert.Equal(0, program.ExitCode);
                Assert.Contains("Start [00:00:00:00] Duration [250]", printed);
                // The end byte is inclusive: 50 frames of 1000 bytes starting at 50000 end at
                // 99999.
                Assert.Contains("Bytes [50000 - 99999]", printed);
                Assert.Contains("Status [Complete: 100]", printed);
            }
            Assert.Equal(File.ReadAllBytes(part), File.ReadAllBytes(output));
        }

        [Fact]
        public void StatusOfAnUnknownTargetEndsThePolling()
        {
            // An unknown target counts as finished, so the polling loop in Main ends instead of
            // spinning forever.
            Assert.True(new IndexDriver("clip.mxf").getStatus("/no/such/restore.mxf"));
        }
    }

    public class TimecodeTests
    {
        [Fact]
        public void BothSeparatorsParse()
        {
            // A ';' before the frames marks drop-frame and ':' marks non-drop, but both fill the
            // same four fields.
            var drop = new mqTimecode("01:02:03;04", "29.97");
            var nonDrop = new mqTimecode("01:02:03:04", "25");
            Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { drop.hours, drop.mins, drop.secs, drop.frames });
            Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { nonDrop.hours, nonDrop.mins, nonDrop.secs, nonDrop.frames });
        }

        [Fact]
        public void NormaliseCarriesAtTheRoundedRate()
        {
            // 75 frames at 30 per second give 2 s and 15 frames. 58 + 2 s carries to the next
            // minute, and minute 59 + 1 carries to the hour. Minute 60 is divisible by ten, so no
            // frames are skipped.
            var tc = new mqTimecode("00:59:58:75", "29.97");
            tc.normalise();
            Assert.Equal("01:00:00;15", tc.asString());
        }

        [Fact]
        public void DropFrameSkipsFramesZeroAndOneOutsideEveryTenthMinute()
        {
            // 30 frames carry to minute 1, which is not divisible by ten, so frames 0 and 1 are
            // skipped and numbering starts at ;02.
            var dropped = new mqTimecode("00:00:59:30", "29.97");
            dropped.normalise();
            Assert.Equal("00:01:00;02", dropped.asString());

            var tenth = new mqTimecode("00:09:59:30", "29.97");
            tenth.normalise();
            Assert.Equal("00:10:00;00", tenth.asString());

            // At 25 fps, 25 frames make exactly one second, and ':' shows the timecode is
            // non-drop.
            var nonDrop = new mqTimecode("00:00:59:25", "25");
            nonDrop.normalise();
            Assert.Equal("00:01:00:00", nonDrop.asString());
        }
    }
}
