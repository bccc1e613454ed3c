using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.ComponentModel;

namespace SelneNix
{
    /// <summary>
    /// Listens for UDP datagrams on one port from inside a BackgroundWorker and passes each
    /// non-empty message to the worker's owner through ReportProgress. The receive is asynchronous.
    /// Its callback only sets a flag, which Process polls, and this lets cancellation end the loop.
    /// After each report Process blocks until the owner assigns CanContinue. Failures are kept in
    /// Error rather than thrown, so the owner must check Error once the worker ends.
    /// </summary>
    public class QPFRISListener
    {
        private UdpClient udpClient;
        private IPEndPoint remoteIPEndPoint;
        private int port;
        /// <summary>
        /// Handshake between Process and the progress handler: the handler must set CanContinue, or
        /// the worker thread waits forever.
        /// </summary>
        ManualResetEvent canContinue = new ManualResetEvent(false);
        private Exception error = null;
        public Exception Error
        {
            get { return error; }
        }
        public QPFRISListener(int port)
        {
            this.port = port;
        }
        private String receivedMessage;
        public String ReceivedMessage
        {
            get { return receivedMessage; }
        }
        public Boolean CanContinue
        {
            // Any assigned value releases Process; the value itself is ignored.
            set { canContinue.Set(); }
        }
        private Boolean messageReceived = false;
        private BackgroundWorker worker;

        /// <summary>
        /// Gets back the instance that Process passed as the state argument to BeginReceive.
        /// </summary>
        public static void StaticReceiveCallback(IAsyncResult ar)
        {
            QPFRISListener listener = (QPFRISListener)ar.AsyncState;
            listener.ReceiveCallback(ar);
        }

        public void ReceiveCallback(IAsyncResult ar)
        {
            // After a cancellation, Process closes the client before this callback runs, so
            // EndReceive is skipped then.
            if (!this.worker.CancellationPending)//No need to process the incoming message if we are trying to abort the thread
            {
                Byte[] receiveBytes = udpClient.EndReceive(ar, ref remoteIPEndPoint);
                receivedMessage = Encoding.ASCII.GetString(receiveBytes);
            }
            // Set on both paths, because both wait loops in Process end only on this flag.
            messageReceived = true;
        }

        // Receive a message from the host
        public void Process(BackgroundWorker w)
        {
            this.worker = w;
            try
            {
                // EndReceive overwrites this endpoint with the sender's address.
                remoteIPEndPoint = new IPEndPoint(IPAddress.Any, port);
                udpClient = new UdpClient(port);
                
                while (true)
                {
                    messageReceived = false;

                    udpClient.BeginReceive(new AsyncCallback(StaticReceiveCallback), this);

                    // The receive is polled every 100 ms so cancellation is noticed even when no
                    // datagram arrives, or when one arrives as the cancellation is requested.
                    while (!messageReceived || worker.CancellationPending)
                    {
                        Thread.Sleep(100);

                        if (worker.CancellationPending)
                        {
                            udpClient.Close();

                            // Returning only after the callback has run keeps it from touching the
                            // worker or fields after Process ends.
                            while (!messageReceived) //Wait until the ReceiveCallback returns
                            {
                                Thread.Sleep(100);
                            }
                            return;
                        }
                    }

                    // Empty datagrams are not reported.
                    if (receivedMessage.Length > 0)
                    {
                        // Reset comes before reporting, so a Set left over from an earlier message
                        // cannot let WaitOne pass at once.
                        canContinue.Reset();
                        worker.ReportProgress(0);
                        canContinue.WaitOne();
                    }
                }
            }
            catch (Exception e)
            {
                // For example, a port already in use fails in the UdpClient constructor and ends
                // up here, and Process then returns normally.
                this.error = e;
                if (udpClient != null)
                {
                    udpClient.Close();
                }
            }
        }
    }
}
