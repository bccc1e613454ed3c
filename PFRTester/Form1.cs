/*
 * Lets the user choose a video file through a dialog or by dropping it on the text box, then asks
 * the indexing service to index it. Test Index turns the path into a full path and, for mapped
 * drives, a UNC path, then runs IndexDriver.indexedFile on a worker thread. The outcome comes back
 * to the UI thread through Invoke and SetText, which shows it and makes the button usable again.
 * The thread field is non-null while a run is in progress, and that keeps the button disabled.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.Web;
using System.IO;
using System.Threading;
using IndexerTest;

namespace PFRTester
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Has the same signature as SetText, so the worker thread can hand it to Invoke.
        /// </summary>
        private delegate void SetTextCallback(string text, Color clr);

        public Form1()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();

            dialog.AddExtension = true;
            dialog.CheckFileExists = true;
            dialog.Filter = "Video Files (*.MXF, *.mov)|*.MXF;*.mov|All Files (*.*)|*.*";
            dialog.Title = "Select Video File";

            if (fileNameEdit.Text.Length > 0)
            {
                // Splits the current text at its last backslash so the dialog opens there:
                // "C:\clips\a.mxf" gives folder "C:\clips" and name "a.mxf".
                int idx = fileNameEdit.Text.LastIndexOf("\\");

                if (idx != -1)
                {
                    dialog.FileName = fileNameEdit.Text.Substring(idx + 1);
                    dialog.InitialDirectory = fileNameEdit.Text.Substring(0, idx);
                }
                else
                    dialog.FileName = fileNameEdit.Text;
            }

            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                fileNameEdit.Text = dialog.FileName;
            }
        }

        private void fileNameEdit_DragDrop(object sender, DragEventArgs e)
        {
            string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (filenames != null)
            {
                if (filenames.Length != 0)
                {
                    // Only the first of several dropped files is used.
                    fileNameEdit.Text = filenames[0];
                }
            }
        }

        private void fileNameEdit_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = true;
        }

        private void fileNameEdit_DragEnter(object sender, DragEventArgs e)
        {
            string[] filenames =
              (string[])e.Data.GetData(DataFormats.FileDrop);
            if (filenames != null)
            {
                if (filenames.Length != 0)
                {
                    // Without this the effect stays None, so drops with no file list are refused.
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }

        /// <summary>
        /// Converts a path on a mapped network drive to its UNC path.
        /// Other paths are returned unchanged.
        /// </summary>
        /// <param name="sPath">the path to convert</param>
        public string getUncPath(string sPath)
        {
            if (!sPath.StartsWith("\\\\"))
            {
                // get logical device associated with this path
                ManagementObject oLogical = new ManagementObject();
                // The first two characters must be a drive letter and colon, so the caller passes a
                // full path.
                oLogical.Path = new ManagementPath(string.Format(
                    "Win32_LogicalDisk='{0}'", sPath.Substring(0, 2)));

                // DriveType 4 is a network drive in Win32_LogicalDisk; its ProviderName is the
                // share, such as "\\server\share", to which the rest of the path is appended.
                if (Convert.ToUInt32(oLogical["DriveType"]) == 4)
                {
                    // this is a mapped drive so return
                    // server UNC path instead of drive letter
                    return Convert.ToString(oLogical["ProviderName"]) + sPath.Substring(2);
                }
            }
            return sPath;
        }

        private void fileNameEdit_TextChanged(object sender, EventArgs e)
        {
            // A running thread keeps the button off, even while the text changes.
            testIdxBtn.Enabled = fileNameEdit.Text.Length > 0 && (thread == null);
        }

        private void testIdxBtn_Click(object sender, EventArgs e)
        {
            resultsBox.ResetText();
            if (File.Exists(fileNameEdit.Text))
            {
                string sUncPath = getUncPath(Path.GetFullPath(fileNameEdit.Text));

                // Setting the text raises TextChanged, which may turn the button back on because
                // thread is still null, so the button is disabled after this line.
                fileNameEdit.Text = sUncPath;
                UseWaitCursor = true;
                testIdxBtn.Enabled = false;

                thread = new Thread(new ParameterizedThreadStart(do_idx));
                resultsBox.ForeColor = Color.Black;
                resultsBox.AppendText("Processing ... ");
                thread.Start(sUncPath);
            }
            else
            {
                resultsBox.ForeColor = Color.Red;
                resultsBox.AppendText("File Not Found");
            }

        }

        public void SetText(string text, Color clr)
        {
            resultsBox.ForeColor = clr;
            resultsBox.AppendText(text);
            // Runs on the UI thread through Invoke; clearing thread lets TextChanged enable the
            // button again.
            UseWaitCursor = false;
            thread = null;
            testIdxBtn.Enabled = true;
        }

        private void do_idx(object sFile)
        {
            // The UNC path is handed in, as the text box belongs to the UI thread.
            IndexDriver driver = new IndexDriver((string)sFile);

            if ( driver.indexedFile() )
            {
                SetTextCallback d = new SetTextCallback(SetText);
                // Invoke blocks until SetText has finished on the UI thread.
                Invoke(d, new object[] { "Success", Color.Black });
            }
            else
            {
                SetTextCallback d = new SetTextCallback(SetText);
                Invoke(d, new object[] { driver.results, Color.Red });
            }
        }
    }
}
