/*
 * Command-line driver that indexes one video file through IndexDriver, prints its start timecode
 * and duration, and, given a frame range, restores that part. Frame numbers become timecodes
 * offset from the file's start. byteRange maps those timecodes to bytes, startRegen launches the
 * restore, and getStatus is polled once a second until it reports the end. Exit code 2 means bad
 * usage, 1 means any driver step failed, and 0 means success.
 */
using System;
using System.Threading;

namespace IndexerTest
{
    class Program
    {
        static int Main(string[] args)
        {
            // One argument only indexes; five also restore, and any other count is rejected before
            // a driver is made.
            if (args.Length != 1 && args.Length != 5)
            {
                Console.WriteLine("Usage: IndexerTest <video file> [<first frame> <last frame> <part file> <out file>]");
                return 2;
            }

            IndexDriver driver = new IndexDriver(args[0]);
            // Short-circuit: indexing is requested only when the file is not already indexed, and
            // results holds the reason on failure.
            if (!driver.isIndexed() && !driver.indexedFile())
            {
                Console.WriteLine(driver.results);
                return 1;
            }
            Console.WriteLine("Start [" + driver.tcStart.asString() + "] Duration [" + driver.duration + "]");

            if (args.Length == 5)
            {
                // The frame arguments are offsets from the file's first timecode, not absolute
                // timecodes.
                mqTimecode tcIn = moved(driver.tcStart, int.Parse(args[1]));
                mqTimecode tcOut = moved(driver.tcStart, int.Parse(args[2]));
                long inByte = 0;
                long outByte = 0;
                if (!driver.byteRange(tcIn, tcOut, ref inByte, ref outByte))
                {
                    return 1;
                }
                Console.WriteLine("Bytes [" + inByte + " - " + outByte + "]");

                if (!driver.startRegen(tcIn, tcOut, inByte, outByte, args[3], args[4]))
                {
                    return 1;
                }
                // getStatus returns false while the restore is still running, so this loop blocks
                // until it reports completion.
                while (!driver.getStatus(args[4]))
                {
                    Thread.Sleep(1000);
                }
            }
            return 0;
        }

        // A copy of tc moved on by the given number of frames.
        static mqTimecode moved(mqTimecode tc, int frames)
        {
            mqTimecode result = new mqTimecode(tc);
            result.frames += frames;
            // Carries the added frames into seconds, minutes and hours, so a large offset still
            // gives a valid timecode.
            result.normalise();
            return result;
        }
    }
}
