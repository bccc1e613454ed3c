/*
 * Loads the indexing settings from a registry key under the local machine hive and writes them
 * back. Read runs from the constructor and first sets defaults, then replaces each one only when
 * the key exists. The scan interval is stored in the registry in milliseconds but held here in
 * whole minutes: Read rounds it up and Save multiplies it back.
 */
using System;
using SelneNix.Properties;

namespace SelneNix
{
    class Config
    {
        const int OneMinuteInMS = 60 * 1000;

        public enum LogLevel
        {
            EMERGENCY = 0,
            ALERT = 1,
            CRITICAL = 2,
            ERROR = 3,
            WARNING = 4,
            NOTICE = 5,
            INFO = 6,
            DEBUG = 7
        }

        public String[] ArchiveRoots { get; set; }
        public Int32 IndexingAgeLimit { get; set; }
        public String FileExtensions { get; set; }
        public Int32 ListenPort { get; set; }
        public Config.LogLevel LoggingLevel { get; set; }
        public Int32 ScanInterval { get; set; }

        public Config()
        {
            Read();
        }

        public void Read()
        {
            // Opened read-only; a missing key gives null, and then only the defaults apply.
            var configkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Resources.REG_KN_MQ_PFRI);

            this.ListenPort = 515;
            var scanIntervalinms = 3600000;
            this.FileExtensions = ".mxf;.mov;.avi";
            this.LoggingLevel = LogLevel.INFO;
            this.IndexingAgeLimit = 6;

            if (configkey != null)
            {
                // A missing value leaves ArchiveRoots null, and a value that is not a multi-string
                // fails the cast.
                this.ArchiveRoots = (String[])configkey.GetValue(Resources.REG_VN_ARCHIVEROOTS); 
                this.FileExtensions = configkey.GetValue(Resources.REG_VN_FILEEXTENSIONS, this.FileExtensions).ToString(); 
                // Going through ToString and Int32.Parse accepts a number stored either as a DWORD
                // or as a string, and a non-numeric string throws FormatException; the enum cast
                // does not reject numbers outside 0 to 7.
                this.LoggingLevel = (LogLevel)Int32.Parse(configkey.GetValue(Resources.REG_VN_LOGGINGLEVEL, (int)this.LoggingLevel).ToString()); 
                this.ListenPort = Int32.Parse(configkey.GetValue(Resources.REG_VN_LISTENPORT, this.ListenPort).ToString());
                scanIntervalinms = Int32.Parse(configkey.GetValue(Resources.REG_VN_SCANINTERVAL, scanIntervalinms).ToString());
                this.IndexingAgeLimit = Int32.Parse(configkey.GetValue(Resources.REG_VN_INDEXING_AGE_LIMIT, this.IndexingAgeLimit).ToString()); 
                configkey.Close();
            }

            // This is a ceiling division. The default 3600000 ms gives (3600000 + 59999) / 60000 =
            // 60 minutes, and 90001 ms gives 150000 / 60000 = 2.
            this.ScanInterval = (scanIntervalinms + OneMinuteInMS - 1) / OneMinuteInMS;
        }

        public void Save()
        {
            // CreateSubKey opens the key for writing, or creates it, so writing needs write access
            // to the local machine hive.
            var configkey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(Resources.REG_KN_MQ_PFRI);
            // ArchiveRoots is null when the value was never stored; an empty list is written then.
            configkey.SetValue(Resources.REG_VN_ARCHIVEROOTS, this.ArchiveRoots ?? new String[0]);
            configkey.SetValue(Resources.REG_VN_FILEEXTENSIONS, this.FileExtensions);
            configkey.SetValue(Resources.REG_VN_LOGGINGLEVEL, (int)this.LoggingLevel);
            configkey.SetValue(Resources.REG_VN_LISTENPORT, this.ListenPort);
            // Converts minutes back to milliseconds, so a stored 90001 is saved again as 120000
            // after a Read and Save.
            configkey.SetValue(Resources.REG_VN_SCANINTERVAL, this.ScanInterval * OneMinuteInMS);
            configkey.SetValue(Resources.REG_VN_INDEXING_AGE_LIMIT, this.IndexingAgeLimit);
            configkey.Close();
        }
    }
}
