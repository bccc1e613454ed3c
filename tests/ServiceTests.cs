/*
 * Tests QPFRIServiceController start, restart and stop, and checks that a service started right
 * after Config.Save uses the new settings. Also tests QPFRISListener running inside a
 * BackgroundWorker, and how MainForm reports a cancelled listen. Each test starts with the
 * configuration key deleted, and Dispose stops the service after every test whether or not it was
 * started. Listen wires the worker the same way for both listener tests, and Call invokes
 * MainForm's private handlers by reflection.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SelneNix;
using SelneNix.Properties;
using Xunit;

namespace Tests
{
    public class ServiceTests : IDisposable
    {
        readonly QPFRIServiceController sc = new QPFRIServiceController();

        public ServiceTests()
        {
            Registry.LocalMachine.DeleteSubKeyTree(Resources.REG_KN_MQ_PFRI, false);
        }

        public void Dispose()
        {
            sc.StopService();
        }

        [Fact]
        public void StartRestartAndStopTheService()
        {
            Assert.True(sc.StartService());
            Assert.Equal(ServiceControllerStatus.Running, sc.Status);
            // A second controller sees the same status, so the status comes from the service
            // rather than from the controller instance.
            Assert.Equal(ServiceControllerStatus.Running, new QPFRIServiceController().Status);
            Assert.True(sc.RestartService());
            Assert.Equal(ServiceControllerStatus.Running, sc.Status);
            Assert.True(sc.StopService());
            Assert.Equal(ServiceControllerStatus.Stopped, sc.Status);
        }

        [Fact]
        public void ServiceStartedRightAfterSaveRunsOnTheSavedSettings()
        {
            // The port is bound before the service starts, so its first status datagram is not
            // lost. The 10 s timeout makes Receive throw instead of hanging.
            using (var status = new UdpClient(5156))
            {
                status.Client.ReceiveTimeout = 10000;
                // ListenPort is the UDP port the service sends its status lines to, here the one
                // bound above.
                new Config { ArchiveRoots = new[] { "/srv/new-root" }, ListenPort = 5156 }.Save();
                Assert.True(sc.StartService());
                var from = new IPEndPoint(IPAddress.Any, 0);
                string line = Encoding.ASCII.GetString(status.Receive(ref from));
                Assert.StartsWith("NOTICE: Service started: archive roots [/srv/new-root]", line);
            }
        }

        // Runs the listener as MainForm's bgwListenThread does, and returns the worker.
        static BackgroundWorker Listen(QPFRISListener listener, Action<string> received, ManualResetEvent completed)
        {
            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            // Process runs on the worker thread with the worker passed in, so it can report
            // progress and check for cancellation.
            worker.DoWork += (s, e) => listener.Process(worker);
            // ReceivedMessage is read before CanContinue is set, so the handler has the message
            // before the flag is raised.
            worker.ProgressChanged += (s, e) => { received(listener.ReceivedMessage); listener.CanContinue = true; };
            // Signals whenever DoWork returns, whether it ended by cancellation or by error.
            worker.RunWorkerCompleted += (s, e) => completed.Set();
            worker.RunWorkerAsync();
            return worker;
        }

        [Fact]
        public void ListenerHandsOnADatagramAndReturnsWhenCancelled()
        {
            var listener = new QPFRISListener(5153);
            string message = null;
            var received = new ManualResetEvent(false);
            var completed = new ManualResetEvent(false);
            var worker = Listen(listener, m => { message = m; received.Set(); }, completed);
            // Gives the listener time to bind; a UDP datagram sent to an unbound port is dropped.
            Thread.Sleep(300);
            using (var client = new UdpClient())
            {
                byte[] datagram = Encoding.ASCII.GetBytes("INFO: hello");
                client.Send(datagram, datagram.Length, "127.0.0.1", 5153);
            }
            Assert.True(received.WaitOne(5000));
            Assert.Equal("INFO: hello", message);
            // CancelAsync only sets CancellationPending, and Process must notice it to return.
            worker.CancelAsync();
            Assert.True(completed.WaitOne(5000));
            Assert.Null(listener.Error);
        }

        [Fact]
        public void PortInUseEndsInError()
        {
            // Another program's socket; Mono's own UdpClient lets a second one share the port.
            using (var occupant = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { ExclusiveAddressUse = true })
            {
                // ExclusiveAddressUse must be set before Bind to stop the listener sharing the
                // port.
                occupant.Bind(new IPEndPoint(IPAddress.Any, 5154));
                var listener = new QPFRISListener(5154);
                var completed = new ManualResetEvent(false);
                Listen(listener, m => { }, completed);
                Assert.True(completed.WaitOne(5000));
                // The bind failure is stored in Error rather than thrown, and the worker still
                // completes.
                Assert.IsType<SocketException>(listener.Error);
            }
        }

        [Fact]
        public void MainFormReportsACancelledListen()
        {
            new Config { ArchiveRoots = new string[0], ListenPort = 5155 }.Save();
            using (var form = new MainForm())
            {
                var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                // Cancelling before DoWork runs makes CancellationPending already true when the
                // handler checks it.
                worker.CancelAsync();
                var work = new DoWorkEventArgs(null);
                // The handler is called directly on the test thread, so it returns at once with
                // work.Cancel set.
                Call(form, "bgwListenThread_DoWork", worker, work);
                Assert.True(work.Cancel);
                // The cancel flag is passed on as the completed event's Cancelled value, which the
                // form turns into the list message.
                Call(form, "bgwListenThread_RunWorkerCompleted", worker, new RunWorkerCompletedEventArgs(null, null, work.Cancel));
                var messages = ConfigTests.Field<ListBox>(form, "lbMessages");
                Assert.Contains("Cfg: Listen cancelled", messages.Items.Cast<string>());
            }
        }

        internal static void Call(MainForm form, string method, params object[] arguments)
        {
            // An exception thrown by the handler arrives wrapped in a TargetInvocationException.
            typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, arguments);
        }
    }
}
