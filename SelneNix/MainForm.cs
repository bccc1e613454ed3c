/*
 * Edits the indexer's settings and drives its Windows service, and shows the service's messages.
 * Settings move one way at a time: UpdateConfigDialogFromConfig copies the Config object into the
 * controls, and UpdateConfigFromDialog copies them back before Save writes it out. Any edit turns
 * on Apply and Cancel, and loading from config turns them off again. Service commands go through
 * the service controller and then re-read its status to set the toolbar and menu items. When the
 * configured port is not zero, a BackgroundWorker runs a listener whose progress reports become
 * "Srv:" lines in the message list.
 */
using System;
using System.Net.Sockets;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Timers;

namespace SelneNix
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Single settings object shared by the dialog, the Apply path and the listener, which
        /// reads ListenPort from it each time it starts.
        /// </summary>
        Config config;
        QPFRIServiceController sc;
        /// <summary>
        /// Replaced on every worker run in bgwListenThread_DoWork and read back on the UI thread by
        /// the progress and completion handlers.
        /// </summary>
        QPFRISListener listener;

        public MainForm()
        {
            InitializeComponent();

            // The title set here replaces the one the designer assigned.
            this.Text = Properties.Resources.MAIN_APP_NAME_BLACKPEARL;
            config = new Config();

            // Fills the log level list with every level from EMERGENCY up to DEBUG, the highest.
            for (Config.LogLevel level = Config.LogLevel.EMERGENCY; level <= Config.LogLevel.DEBUG; level++ )
            {
                cbLogLevel.Items.Add(level.ToString());
            }

            // The controller must exist before UpdateServiceControlButtons, which reads its
            // Status.
            sc = new QPFRIServiceController();

            // Button state is set before the listener check below, because an enabled Stop button
            // is how the constructor tells that the service is running.
            UpdateServiceControlButtons();
            // Filling the controls fires their change events, which enable Apply and Cancel; this
            // method turns them off again at its end, so the form opens with nothing pending.
            UpdateConfigDialogFromConfig();
            if(tsBtnStopService.Enabled)
            {
                StartListening();
            }

            // Index 1 is the Settings tab, so the form opens on the settings rather than the
            // message list.
            tabControl.SelectedIndex = 1;
            EnableAddAndRemoveButtons();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // int.Parse and Enum.Parse throw on empty or non-numeric text. The message is shown
            // before DisableApplyCancel and Save, so a failed parse leaves the buttons enabled and
            // the registry unchanged.
            try
            {
                UpdateConfigFromDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Contoso PFR Index Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Apply and Cancel are turned off before saving, so the same values cannot be applied
            // twice while the restart prompt is open.
            DisableApplyCancel();
            config.Save();
            // The prompt appears only when Restart is enabled, that is when the last status read
            // showed the service running.
            if(tsBtnRestartService.Enabled
                && DialogResult.Yes == MessageBox.Show("Configuration Changed.  Restart service?",
                                    "Contoso PFR Index Configuration",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                // The service is stopped first. The listener is then restarted, so it picks up a
                // changed ListenPort, before the service is started again. StartService's own
                // StartListening call does nothing here, because the worker is already busy.
                StopService();
                RestartListening();
                StartService();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel only reloads the in-memory config into the controls, so it discards edits
            // made since the last successful UpdateConfigFromDialog.
            UpdateConfigDialogFromConfig();
        }

        /// <summary>
        /// Maps the service status onto the paired toolbar buttons and Action menu items, so each
        /// pair always agrees.
        /// </summary>
        private void UpdateServiceControlButtons()
        {
            // Get state:
            try
            {
                // Reading Status is treated as the test for whether the service exists; if it
                // throws, the catch below disables everything and shows the not-installed note.
                switch (sc.Status)
                {
                    case System.ServiceProcess.ServiceControllerStatus.Stopped:
                    {
                        tsBtnStartService.Enabled = true;
                        tsMIStartService.Enabled = true;
                        tsBtnStopService.Enabled = false;
                        tsMIStopService.Enabled = false;
                        tsBtnRestartService.Enabled = false;
                        tsMIRestartService.Enabled = false;
                        break;
                    }
                    case System.ServiceProcess.ServiceControllerStatus.Running:
                    {
                        tsBtnStartService.Enabled = false;
                        tsMIStartService.Enabled = false;
                        tsBtnStopService.Enabled = true;
                        tsMIStopService.Enabled = true;
                        tsBtnRestartService.Enabled = true;
                        tsMIRestartService.Enabled = true;
                        break;
                    }
                    // Pending states and paused states enable no command until a later refresh
                    // sees Stopped or Running.
                    default:
                    {
                        tsBtnStartService.Enabled = false;
                        tsMIStartService.Enabled = false;
                        tsBtnStopService.Enabled = false;
                        tsMIStopService.Enabled = false;
                        tsBtnRestartService.Enabled = false;
                        tsMIRestartService.Enabled = false;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                tsBtnStartService.Enabled = false;
                tsMIStartService.Enabled = false;
                tsBtnStopService.Enabled = false;
                tsMIStopService.Enabled = false;
                tsBtnRestartService.Enabled = false;
                tsMIRestartService.Enabled = false;
                MessageBox.Show("Note: Contoso PFR Indexer service not installed", "Contoso PFR Index Configuration", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Clears the list first, so that reloading never duplicates entries; a null ArchiveRoots
        /// leaves the list empty.
        /// </summary>
        private void UpdateConfigDialogFromConfig()
        {
            lbArchiveRoots.Items.Clear();
            if (config.ArchiveRoots != null)
            {
                foreach (string dir in config.ArchiveRoots)
                {
                    lbArchiveRoots.Items.Add(dir);
                }
            }
            txtScanInterval.Text = config.ScanInterval.ToString();
            txtListenPort.Text = config.ListenPort.ToString();
            cbLogLevel.Text = config.LoggingLevel.ToString();
            txtIndexingAgeLimit.Text = config.IndexingAgeLimit.ToString();
            DisableApplyCancel();
        }
        /// <summary>
        /// Fields are assigned in order, so a parse failure leaves the earlier fields already
        /// changed in the in-memory config, though not saved.
        /// </summary>
        private void UpdateConfigFromDialog()
        {
            int count = lbArchiveRoots.Items.Count;
            // The array is rebuilt from the list box in display order, so removals and reorderings
            // in the dialog carry over exactly.
            config.ArchiveRoots = new string[count];
            for (int i = 0; i < count; i++)
            {
                config.ArchiveRoots[i] = lbArchiveRoots.Items[i].ToString();
            }
            config.ScanInterval = int.Parse(txtScanInterval.Text);
            config.ListenPort = int.Parse(txtListenPort.Text);
            // Enum.Parse needs a name in the log-level enum; free text typed into the combo box
            // that matches none throws, and btnApply_Click reports it.
            config.LoggingLevel = (Config.LogLevel)Enum.Parse(typeof(Config.LogLevel), cbLogLevel.Text);
            config.IndexingAgeLimit = int.Parse(txtIndexingAgeLimit.Text);
        }

        private void EnableApplyCancel()
        {
            btnApply.Enabled = true;
            btnCancel.Enabled = true;
        }
        private void DisableApplyCancel()
        {
            btnApply.Enabled = false;
            btnCancel.Enabled = false;
        }
        private void txtArchiveRoot_TextChanged(object sender, EventArgs e)
        {
            EnableApplyCancel();
        }
        private void txtIndexRoot_TextChanged(object sender, EventArgs e)
        {
            EnableApplyCancel();
        }
        private void txtScanInterval_TextChanged(object sender, EventArgs e)
        {
            EnableApplyCancel();
        }
        private void txtListenPort_TextChanged(object sender, EventArgs e)
        {
            EnableApplyCancel();
        }
        private void txtFileExtensions_TextChanged(object sender, EventArgs e)
        {
            EnableApplyCancel();
        }
        private void cbLogLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableApplyCancel();
        }
        /// <summary>
        /// Picks a folder, starting the dialog at the selected entry when there is one, and appends
        /// it with a trailing backslash.
        /// </summary>
        private void btnBrowseArchiveRoot_Click(object sender, EventArgs e)
        {
            if (null != lbArchiveRoots.SelectedItem)
            {
                folderBrowserDialog.SelectedPath = lbArchiveRoots.SelectedItem.ToString();
            }
            DialogResult result = folderBrowserDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                String selectedDir = folderBrowserDialog.SelectedPath;

                // Path.GetDirectoryName returns null for a drive root. For example "C:\" is
                // rejected, while "C:\Data" has parent "C:\" and is stored as "C:\Data\".
                if (Path.GetDirectoryName(selectedDir) == null)
                {
                    MessageBox.Show("The indexer cannot index from the root folder of a drive", "Contoso PFR Index Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (!selectedDir.EndsWith("\\"))
                {
                    selectedDir = selectedDir + "\\";
                }

                lbArchiveRoots.Items.Add(selectedDir);
                EnableApplyCancel();
            }
        }

        private void tsBtnStartService_Click(object sender, EventArgs e)
        {
            StartService();
        }
        /// <summary>
        /// The listener is started before the service, so messages sent by the service while it
        /// starts up can be received; it does nothing if the port is 0 or the worker is already
        /// running.
        /// </summary>
        private void StartService()
        {
            try
            {
                StartListening();
                ShowMessage("Cfg: Starting Contoso PFR Index service ...");
                sc.StartService();
                UpdateServiceControlButtons();
                ShowMessage("Cfg: Service started");
            }
            catch(Exception ex)
            {
                ReportException(ex);
            }
        }
        private void tsBtnStopService_Click(object sender, EventArgs e)
        {
            StopService();
        }
        private void StopService()
        {
            try
            {
                ShowMessage("Cfg: Stopping Contoso PFR Index service ...");
                sc.StopService();
                UpdateServiceControlButtons();
                ShowMessage("Cfg: Service stopped");
            }
            catch (Exception ex)
            {
                ReportException(ex);
            }
        }
        private void tsBtnRestartService_Click(object sender, EventArgs e)
        {
            RestartService();
        }
        private void RestartService()
        {
            try
            {
                ShowMessage("Cfg: Restarting Contoso PFR Index service ...");
                sc.RestartService();
                UpdateServiceControlButtons();
                ShowMessage("Cfg: Service restarted");
            }
            catch (Exception ex)
            {
                ReportException(ex);
            }
        }
        private void tsBtnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateServiceControlButtons();
            }
            catch (Exception ex)
            {
                ReportException(ex);
            }
        }

        /// <summary>
        /// Disables only the three toolbar buttons; the Action menu items keep their state until
        /// UpdateServiceControlButtons runs again.
        /// </summary>
        private void ReportException(Exception ex)
        {
            tsBtnStartService.Enabled = false;
            tsBtnStopService.Enabled = false;
            tsBtnRestartService.Enabled = false;
            MessageBox.Show(ex.ToString(), "Contoso PFR Index Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Keeps at most 200 lines: adding the 201st removes the oldest, so the count stays at 200.
        /// </summary>
        private void ShowMessage(String message)
        {
            lbMessages.Items.Add(message);
            if (lbMessages.Items.Count > 200)
            {
                lbMessages.Items.RemoveAt(0);
            }
            // Selecting the last line scrolls it into view, and clearing the selection afterwards
            // leaves no line highlighted.
            lbMessages.SelectedIndex = lbMessages.Items.Count - 1;
            lbMessages.SelectedIndex = -1;
        }

        private void StartListening()
        {
            // A ListenPort of 0 means no listener is run, and the IsBusy check stops a second
            // RunWorkerAsync, which would throw.
            if ((config.ListenPort != 0) && (!bgwListenThread.IsBusy))
            {
                bgwListenThread.RunWorkerAsync();
            }
        }
        private void StopListening()
        {
            if (bgwListenThread.IsBusy)
            {
                bgwListenThread.CancelAsync();
            }
        }
        /// <summary>
        /// Runs if a listener is active or a port is configured, so a change to port 0 still stops
        /// the old listener; StartListening then declines to start a new one.
        /// </summary>
        private void RestartListening()
        {
            if (bgwListenThread.IsBusy || config.ListenPort != 0)
            {
                StopListening();
                // CancelAsync only requests a stop. Pumping messages lets the worker's completion
                // be delivered on the UI thread and IsBusy clear, so the new worker does not start
                // while the old one is still running.
                while (bgwListenThread.IsBusy)
                {
                    Application.DoEvents();
                }
                StartListening();
            }
        }
        /// <summary>
        /// Runs on the worker thread. A new listener is built for the current port on every run,
        /// and Process is given the worker so it can report progress and see cancellation.
        /// </summary>
        private void bgwListenThread_DoWork(object sender, DoWorkEventArgs e)
        {
            listener = new QPFRISListener(config.ListenPort);
            listener.Process(sender as BackgroundWorker);
            // Copying CancellationPending into e.Cancel is what makes RunWorkerCompleted see
            // Cancelled after a stop request.
            e.Cancel = (sender as BackgroundWorker).CancellationPending;
        }
        private void bgwListenThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. CanContinue is set only after the received message has been
            // shown.
            ShowMessage("Srv: " + listener.ReceivedMessage);
            listener.CanContinue = true;
        }
        /// <summary>
        /// Checks run in order: an exception thrown from DoWork first, then an error the listener
        /// recorded, and only then cancellation. A normal finish shows nothing.
        /// </summary>
        private void bgwListenThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Process system error:
            if (e.Error != null)
            {
                this.ReportException(e.Error);
                return;
            }

            // Process listener error:
            if (listener.Error != null)
            {
                this.ReportException(listener.Error);
                return;
            }

            // Process success:
            if (e.Cancelled)
            {
                ShowMessage("Cfg: Listen cancelled");
            }
        }

        private void txtScanInterval_KeyPress(object sender, KeyPressEventArgs e)
        {
            LimitKeyPressNumeric(sender, e);
        }
        private void txtListenPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            LimitKeyPressNumeric(sender, e);
        }

        /// <summary>
        /// Lets digits and control characters such as Backspace through, and swallows every other
        /// key by marking it handled.
        /// </summary>
        private void LimitKeyPressNumeric(Object sender, KeyPressEventArgs e)
        {
            if (!(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The Action menu items forward to the toolbar handlers, so each menu item and its toolbar
        /// button behave the same.
        /// </summary>
        private void tsMIStartService_Click(object sender, EventArgs e)
        {
            tsBtnStartService_Click(sender, e);
        }

        private void tsMIStopService_Click(object sender, EventArgs e)
        {
            tsBtnStopService_Click(sender, e);
        }

        private void tsMIRestartService_Click(object sender, EventArgs e)
        {
            tsBtnRestartService_Click(sender, e);
        }

        private void tsMIRefresh_Click(object sender, EventArgs e)
        {
            tsBtnRefresh_Click(sender, e);
        }

        /// <summary>
        /// Starts the dialog at the selected entry if there is one. Cancelling the dialog leaves
        /// the list unchanged, and a drive root is rejected by the null-parent test.
        /// </summary>
        private void AddArchive()
        {
            string selectedDir = null;


            if (null != lbArchiveRoots.SelectedItem)
            {
                folderBrowserDialog.SelectedPath = lbArchiveRoots.SelectedItem.ToString();
            }

            DialogResult result = folderBrowserDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                selectedDir = folderBrowserDialog.SelectedPath;
            }

            
            if (result == DialogResult.OK)
            {
                // Check the selection.  We don't want to re-index the
                // whole drive, for example:
                string parent = Path.GetDirectoryName(selectedDir);
                if (parent == null)
                {
                    MessageBox.Show("The indexer cannot index from the root folder of a drive", "Contoso PFR Index Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Otherwise, fit the selection into the list box:
                lbArchiveRoots.Items.Add(EnsureTrailingSlash(selectedDir));
                // Selecting the new entry raises SelectedIndexChanged, which keeps the Remove
                // button in step.
                lbArchiveRoots.SelectedIndex = lbArchiveRoots.Items.Count - 1;
                EnableApplyCancel();
            }
        }

        /// <summary>
        /// Does nothing without a selection. Removing the selected item clears the selection, so
        /// the caller refreshes the Remove button.
        /// </summary>
        private void DeleteArchive()
        {
            if (null != lbArchiveRoots.SelectedItem)
            {
                lbArchiveRoots.Items.RemoveAt(lbArchiveRoots.SelectedIndex);
                EnableApplyCancel();
            }
        }


        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddArchive();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteArchive();
        }

        /// <summary>
        /// Replaces the selected entry in place with the chosen folder: it is removed and a new one
        /// is inserted at the same index, so the list order is kept. Does nothing when no entry is
        /// selected.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string selectedDir = null;

            if (null != lbArchiveRoots.SelectedItem)
            {
                folderBrowserDialog.SelectedPath = lbArchiveRoots.SelectedItem.ToString();
                DialogResult result = folderBrowserDialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    selectedDir = folderBrowserDialog.SelectedPath;
                    if (Path.GetDirectoryName(selectedDir) == null)
                    {
                        MessageBox.Show("The indexer cannot index from the root folder of a drive", "Contoso PFR Index Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    int lbIndex = lbArchiveRoots.SelectedIndex;
                    lbArchiveRoots.Items.RemoveAt(lbArchiveRoots.SelectedIndex);
                    lbArchiveRoots.Items.Insert(lbIndex, EnsureTrailingSlash(selectedDir));
                    lbArchiveRoots.SelectedIndex = lbIndex;
                    EnableApplyCancel();
                }
            }
        }

        private void lbArchiveRoots_DoubleClick(object sender, EventArgs e)
        {
            editToolStripMenuItem_Click(sender,e);
        }

        /// <summary>
        /// Appends a backslash only when one is missing, so "D:\Logs" becomes "D:\Logs\" and
        /// "D:\Logs\" is unchanged.
        /// </summary>
        private string EnsureTrailingSlash(string s)
        {
            if (!s.EndsWith("\\"))
            {
                s = s + "\\";
            }

            return s;
        }

        /// <summary>
        /// Add stays available at all times; Delete and Edit are enabled only while an entry is
        /// selected, since both act on the selection.
        /// </summary>
        private void cmsAddDelete_Opening(object sender, CancelEventArgs e)
        {
            if (null != lbArchiveRoots.SelectedItem)
            {
                deleteToolStripMenuItem.Enabled = true;
                editToolStripMenuItem.Enabled = true;
            }
            else
            {
                deleteToolStripMenuItem.Enabled = false;
                editToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Insert or numeric-pad plus adds, Delete or numeric-pad minus removes, and Enter edits,
        /// by the same paths as the context menu.
        /// </summary>
        private void lbArchiveRoots_KeyDown(object sender, KeyEventArgs e)
        {
            if ((Keys.Insert == e.KeyCode) || (Keys.Add == e.KeyCode))
            {
                addToolStripMenuItem_Click(sender, e);
            }
            else if ((Keys.Delete == e.KeyCode) || (Keys.Subtract == e.KeyCode))
            {
                deleteToolStripMenuItem_Click(sender, e);
            }
            else if (Keys.Return == e.KeyCode)
            {
                editToolStripMenuItem_Click(sender, e);
            }
        }

        /// <summary>
        /// Add is always enabled, and Remove follows whether an entry is selected.
        /// </summary>
        private void EnableAddAndRemoveButtons()
        {
            addArchive.Enabled = true;
            if (null == lbArchiveRoots.SelectedItem)
            {
                removeArchive.Enabled = false;
            }
            else
            {
                removeArchive.Enabled = true;
            }
            
        }
        private void addArchive_Click(object sender, EventArgs e)
        {
            AddArchive();
            EnableAddAndRemoveButtons();
        }
        private void removeArchive_Click(object sender, EventArgs e)
        {
            DeleteArchive();
            EnableAddAndRemoveButtons();
        }

        private void lbArchiveRoots_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableAddAndRemoveButtons();
        }

        private void txtIndexingAgeLimit_TextChanged(object sender, EventArgs e)
        {
            EnableApplyCancel();
        }

    }
}
