using System;
using System.ServiceProcess;
using SelneNix.Properties;

namespace SelneNix
{
    /// <summary>
    /// Starts and stops the service named in the resources. Status refreshes itself on each read,
    /// so every decision sees the live state. Start and Stop return true when the service is
    /// already in, or moving to, the target state. They act only from the opposite settled state
    /// and return false for any other state.
    /// </summary>
    class QPFRIServiceController
    {
        private ServiceController sc;

        public ServiceControllerStatus Status 
        {
            get
            {
                // ServiceController caches its status, and without Refresh the switches would act
                // on a stale state.
                sc.Refresh();
                return sc.Status;
            }
        }

        public QPFRIServiceController()
        {
            sc = new ServiceController(Resources.SERVICE_NAME_MQ);
        }

        public bool StartService()
        {
            switch (this.Status)
            {
                case ServiceControllerStatus.Running: return true;
                case ServiceControllerStatus.StartPending: return true;
                case ServiceControllerStatus.Stopped: 
                    sc.Start();
                    var timeout = TimeSpan.FromSeconds(5); 
                    // Unlike the stop path, a timeout here is not caught and reaches the caller as
                    // an exception.
                    sc.WaitForStatus(ServiceControllerStatus.Running, timeout); 
                    return true;
                // Covers Paused, the pause and continue pending states, and StopPending.
                default: return false;
            }
        }

        public bool StopService()
        {
            switch (this.Status)
            {
                case ServiceControllerStatus.Stopped: return true;
                case ServiceControllerStatus.StopPending: return true;
                case ServiceControllerStatus.Running: 
                    // A service that does not accept stop requests gives false without any call
                    // being made.
                    if (sc.CanStop)
                    {
                        sc.Stop(); 
                        var timeout = TimeSpan.FromSeconds(5);
                        try 
                        { 
                            // A timeout here gives false, as the service is still stopping.
                            sc.WaitForStatus(ServiceControllerStatus.Stopped, timeout); 

                        }
                        catch(Exception) { return false; }

                        return true;
                    }
                    else
                    {
                        return false;
                    }
                default: return false;
            }
        }

        public bool RestartService()
        {
            // Start is tried only after a successful stop. If the service was already StopPending,
            // Stop gives true at once, but Start then sees StopPending and gives false.
            return this.StopService() && this.StartService();
        }
        
    }
}
