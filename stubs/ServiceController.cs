// Stand-in for the Windows service manager, which does not exist here: the members of
// System.ServiceProcess.ServiceController that QPFRIServiceController calls, compiled into SelneNix
// in place of the framework assembly where the OS is not Windows. The service named N is the
// program N.exe beside this one, which Start runs under Mono. Its process id is kept in N.pid in
// the temp folder, so that every process, also one started later, finds the service's state again.
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4
    }

    public class ServiceController
    {
        private readonly string name;
        private readonly string program;
        private readonly string pidFile;

        public ServiceController(string name)
        {
            this.name = name;
            program = Path.Combine(Path.GetDirectoryName(typeof(ServiceController).Assembly.Location), name + ".exe");
            pidFile = Path.Combine(Path.GetTempPath(), name + ".pid");
        }

        public ServiceControllerStatus Status
        {
            get
            {
                if (!File.Exists(program))
                {
                    throw new InvalidOperationException("Service " + name + " was not found on computer '.'.");
                }
                return ServiceProcess() != null ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            }
        }

        public bool CanStop
        {
            get { return true; }
        }

        // Status is read afresh each time, so there is nothing to refresh.
        public void Refresh()
        {
        }

        public void Start()
        {
            var service = Process.Start(new ProcessStartInfo("mono", "\"" + program + "\"") { UseShellExecute = false });
            File.WriteAllText(pidFile, service.Id.ToString());
        }

        public void Stop()
        {
            var service = ServiceProcess();
            if (service != null)
            {
                service.Kill();
                service.WaitForExit();
            }
            File.Delete(pidFile);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            var end = DateTime.Now + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("Time out has expired and the operation has not been completed.");
                }
                Thread.Sleep(100);
            }
        }

        // The process that the pid file names, or null when there is none or it has ended.
        private Process ServiceProcess()
        {
            try
            {
                var service = Process.GetProcessById(int.Parse(File.ReadAllText(pidFile)));
                return service.HasExited ? null : service;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
