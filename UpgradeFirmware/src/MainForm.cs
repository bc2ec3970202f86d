/*
 * Runs a multi-page wizard that replaces either an instrument's application executable or its OS
 * image over FTP, after backing up the file it replaces. The page handlers route navigation by the
 * chosen option and enable the Next button from the path and address fields, and the file-info
 * page downloads the instrument's current executable to compare versions. Showing the upgrade page
 * starts the background worker, whose DoWork runs these steps in order: connect, back up, upload
 * under a temporary name, check the directory listing, rename. Progress goes through
 * ReportProgress with the step index in the percentage slot, and ProgressChanged and
 * RunWorkerCompleted update the step labels on the UI thread. Fields holding paths, the file size,
 * the current step and the connection are shared between DoWork and the FTP event handlers.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using nsoftware.IPWorks;
using DevComponents.DotNetBar;
using UpgradeFirmware.Properties;

namespace UpgradeFirmware
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Steps of the upgrade in the order DoWork reaches them. Each value is passed as the
        /// ProgressPercentage of a progress report and cast back in ProgressChanged to pick the
        /// status label, so OpenConnection (0) maps to labelCheckStep1 and VerifyFile (4) maps to
        /// labelCheckStep5.
        /// </summary>
        private enum eSteps
        {
            OpenConnection,
            Connected,
            DownloadExistingFile,
            UploadNewFile,
            VerifyFile,
            /// <summary>
            /// NoOf equals the number of steps before it (5), and ProgressChanged has no label for
            /// it.
            /// </summary>
            NoOf
        };

        /// <summary>
        /// Local file to upload, taken from the firmware or OS text box when DoWork starts.
        /// </summary>
        private string m_UpdateFilePath = string.Empty;
        /// <summary>
        /// Final file name on the instrument, relative to m_DestinationFolder. The upload lands as
        /// update.tmp and is then renamed to this name.
        /// </summary>
        private string m_DestinationPath = string.Empty;
        private string m_DestinationFolder = string.Empty;
        /// <summary>
        /// Local backup path built with a timestamp, so each run writes a new file rather than
        /// overwriting an earlier backup.
        /// </summary>
        private string m_BackFilePath = string.Empty;
        /// <summary>
        /// Path on the instrument of the file that is downloaded as the backup.
        /// </summary>
        private string m_BackFileSource = string.Empty;
        private string m_BackFolder = string.Empty;
        /// <summary>
        /// Size in bytes of the local update file, the denominator of every transfer percentage in
        /// both OnTransfer handlers.
        /// </summary>
        private long m_FileSize;
        /// <summary>
        /// Cleared before the directory listing and set by m_Ftp_OnDirList when update.tmp appears
        /// in it.
        /// </summary>
        private bool m_FileVerfied;
        /// <summary>
        /// Current step, read by the event handlers so that their reports land on the label of the
        /// step in progress.
        /// </summary>
        private eSteps m_State;
        /// <summary>
        /// Set from the radio buttons by the page-change handler, the upgrade page and DoWork. It
        /// chooses the file-info text, whether config.bin is backed up, and whether the destination
        /// file is deleted on failure.
        /// </summary>
        private bool m_UpdatingOS;
        /// <summary>
        /// Connection used by DoWork. Its event handlers run while a call on it is in progress.
        /// </summary>
        private Ftp m_Ftp;

        public MainForm()
        {
            InitializeComponent();

            // Appends the application's product version to the title set in the designer.
            this.Text = this.Text + " - Version: " + Application.ProductVersion.ToString();
            // Creates the backup root up front; CreateDirectory does nothing if the folder already
            // exists.
            Directory.CreateDirectory( Application.StartupPath + "\\Backup" );
        }

        /// <summary>
        /// The step goes in the percentage slot of BackgroundWorker.ReportProgress, and the real
        /// percentage travels inside ReportState. For example, an upload at 40% arrives as
        /// ProgressPercentage 3 with PercentComplete 40.
        /// </summary>
        private void ReportProgress( BackgroundWorker worker, eSteps state, ReportState.eResult passfail, string message, int percentComplete )
        {
            worker.ReportProgress( ( int )state, new ReportState( message, passfail, percentComplete ) );
        }

        /// <summary>
        /// Called between steps. A pending cancel sets e.Cancel and throws, so the outer catch in
        /// DoWork cleans up and Logoff runs in its finally; otherwise the method waits 250 ms
        /// before the next step.
        /// </summary>
        private void CheckCancel( BackgroundWorker worker, DoWorkEventArgs e )
        {
            if( worker.CancellationPending )
            {
                e.Cancel = true;
                throw new ApplicationException( "Cancelled by user" );
            }
            Thread.Sleep( 250 );
        }

        /// <summary>
        /// Fetches one remote file over a separate connection that logs on as ftpuser only, with no
        /// anonymous retry. It returns false if any call throws, and its progress reaches
        /// progressBarRemote through Ftp_OnTransfer.
        /// </summary>
        private bool DownloadFile( string source, string destination )
        {
            bool ret = true;
            Ftp ftp = null;
            try
            {
                ftp = new Ftp( "<IPWORKS-RUNTIME-LICENSE>" );
                if( ftp != null )
                {
                    ftp.User = "ftpuser";
                    ftp.Password = "<FTP-PASSWORD>";
                    ftp.RemoteHost = ipAddressControl1.Text;
                    ftp.TransferMode = FtpTransferModes.tmBinary;
                    ftp.Overwrite = true;
                    ftp.RemoteFile = source;
                    ftp.LocalFile = destination;
                    ftp.InvokeThrough = this;
                    // Ftp_OnTransfer writes to progressBarRemote directly; this method is called
                    // on the UI thread from wizardPageFileInfo_AfterPageDisplayed.
                    ftp.OnTransfer += new Ftp.OnTransferHandler( Ftp_OnTransfer );
                    ftp.Download();
                }
            }
            catch( Exception )
            {
                ret = false;
            }
            finally
            {
                // The connection is closed whether or not the download succeeded.
                if( ftp != null )
                {
                    ftp.Logoff();
                }
            }
            return ret;
        }

        /// <summary>
        /// The percentage is bytes transferred divided by m_FileSize, which the caller sets to the
        /// local update file's length, so the remote file is measured against that size. Math.Min
        /// caps the bar at 100 when the remote file is larger: 3,000,000 bytes against 2,000,000
        /// gives 150, which is shown as 100.
        /// </summary>
        private void Ftp_OnTransfer( object sender, FtpTransferEventArgs e )
        {
            int progress = Math.Min( 100, ( int )( ( ( float )e.BytesTransferred / ( float )m_FileSize ) * 100.0 ) );
            progressBarRemote.Value = progress;
        }

        /// <summary>
        /// Runs off the UI thread and performs the whole upgrade. It builds the paths for the
        /// chosen mode, connects, backs up, uploads, checks and renames, reporting each step. Any
        /// exception ends the run and, unless the run was cancelled, reaches RunWorkerCompleted as
        /// e.Error.
        /// </summary>
        private void backgroundWorker1_DoWork( object sender, DoWorkEventArgs e )
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            if( worker != null )
            {
                try
                {
                    // The controls belong to the UI thread, so their text is read there.
                    string address = ( string )this.Invoke( new Func<string>( () => ipAddressControl1.Text ) );
                    string instrumentFile = ( string )this.Invoke( new Func<string>( () => textBoxInstrument.Text ) );
                    string osFile = ( string )this.Invoke( new Func<string>( () => textBoxOSFileLocation.Text ) );
                    // Backups are kept per instrument address, under Backup\<address> beside the
                    // executable.
                    m_BackFolder = Application.StartupPath + "\\Backup\\" + address;
                    Directory.CreateDirectory( m_BackFolder );
                    DateTime now = DateTime.Now;
                    // The date, time and millisecond parts give names such as
                    // Backup<yyyyMMdd>_<HHmmss>_<fff>.exe. The millisecond part keeps two runs
                    // within the same second apart.
                    string date = now.Year.ToString( "0000" ) + now.Month.ToString( "00" ) + now.Day.ToString( "00" );
                    string time = now.Hour.ToString( "00" ) + now.Minute.ToString( "00" ) + now.Second.ToString( "00" );
                    string millisecond = now.Millisecond.ToString( "000" );
                    // Firmware mode replaces update.exe under \Hard Disk\Upgrade and backs up
                    // \Hard Disk\Device\Device.exe. OS mode replaces nk.bin in \Hard Disk and
                    // backs up the existing nk.bin.
                    if( this.radioButtonFirmware.Checked == true )
                    {
                        m_UpdatingOS = false;
                        m_UpdateFilePath = instrumentFile;
                        m_DestinationPath = "update.exe";
                        m_BackFilePath = m_BackFolder + "\\Backup" + date + "_" + time + "_" + millisecond + ".exe";
                        m_BackFileSource = "\\Hard Disk\\Device\\Device.exe";
                        m_DestinationFolder = "\\Hard Disk\\Upgrade";
                    }
                    else
                    {
                        m_UpdatingOS = true;
                        m_UpdateFilePath = osFile;
                        m_DestinationPath = "nk.bin";
                        m_BackFilePath = m_BackFolder + "\\Nk" + date + "_" + time + "_" + millisecond + ".bin";
                        m_BackFileSource = "\\Hard Disk\\nk.bin";
                        m_DestinationFolder = "\\Hard Disk";
                    }

                    m_State = eSteps.OpenConnection;
                    ReportProgress( worker, m_State, ReportState.eResult.None, "Configuring Communications", 0 );
                    CheckCancel( worker, e );
                    m_Ftp = new Ftp( "<IPWORKS-RUNTIME-LICENSE>" );
                    if( m_Ftp != null )
                    {
                        // The size is read before connecting, so a missing local file throws here
                        // and ends the run before anything on the instrument changes.
                        FileInfo finfo = new FileInfo( m_UpdateFilePath );
                        m_FileSize = finfo.Length;
                            
                        m_Ftp.OnTransfer += new Ftp.OnTransferHandler( m_Ftp_OnTransfer );
                        m_Ftp.OnPITrail += new Ftp.OnPITrailHandler( m_Ftp_OnPITrail );
                        m_Ftp.OnDirList += new Ftp.OnDirListHandler( m_Ftp_OnDirList );
                        m_Ftp.User = "ftpuser";
                        m_Ftp.Password = "<FTP-PASSWORD>";
                        m_Ftp.RemoteHost = address;
                        m_Ftp.TransferMode = FtpTransferModes.tmBinary;
                        m_Ftp.Overwrite = true;
                        m_Ftp.RemotePath = "\\Hard Disk";
                        ReportProgress( worker, m_State, ReportState.eResult.Pass, "Communications Initialized", 0 );
                        CheckCancel( worker, e );
                        m_State = eSteps.Connected;
                        ReportProgress( worker, m_State, ReportState.eResult.None, "Establising Connection", 0 );
                        CheckCancel( worker, e );
                        // If logging on as ftpuser throws, the connection is reset with Logoff and
                        // one anonymous logon is tried. If that second logon fails, the run ends.
                        try
                        {
                            m_Ftp.Logon();
                        }
                        catch( Exception )
                        {
                            ReportProgress( worker, m_State, ReportState.eResult.None, "Retrying Connection", 0 );
                            CheckCancel( worker, e );
                            m_Ftp.Logoff();
                            m_Ftp.User = "anonymous";
                            m_Ftp.Logon();
                        }
                        ReportProgress( worker, m_State, ReportState.eResult.Pass, "Successfully Connected", 0 );
                        CheckCancel( worker, e );
                        // Backup errors are caught here: the step is marked failed, but the
                        // upgrade still continues to the upload.
                        try
                        {
                            m_Ftp.RemoteFile = m_BackFileSource;
                            m_Ftp.LocalFile = m_BackFilePath;
                            m_State = eSteps.DownloadExistingFile;
                            ReportProgress( worker, m_State, ReportState.eResult.None, "Backing up existing File", 0 );
                            CheckCancel( worker, e );
                            m_Ftp.Download();
                            // Firmware mode also saves config.bin, using the same timestamp.
                            if( m_UpdatingOS == false )
                            {
                                m_Ftp.RemoteFile = "\\Hard Disk\\config.bin";
                                m_Ftp.LocalFile = m_BackFolder + "\\config" + date + "_" + time + "_" + millisecond + ".bin";
                                m_State = eSteps.DownloadExistingFile;
                                ReportProgress( worker, m_State, ReportState.eResult.None, "Backing up config File", 0 );
                                CheckCancel( worker, e );
                                m_Ftp.Download();
                            }
                            ReportProgress( worker, m_State, ReportState.eResult.Pass, "Backup Complete", 0 );
                        }
                        catch( Exception exception )
                        {
                            Trace.Write( exception.Message );
                            ReportProgress( worker, m_State, ReportState.eResult.Fail, "Backup Complete", 0 );
                        }
                        m_State = eSteps.UploadNewFile;
                        ReportProgress( worker, m_State, ReportState.eResult.None, "Commencing File Transfer", 0 );
                        CheckCancel( worker, e );
                        // From here on, names are relative to the destination folder, so
                        // update.tmp and m_DestinationPath both resolve inside it.
                        m_Ftp.RemotePath = m_DestinationFolder;
                        // Removes an update.tmp left by an earlier run; any error, such as the
                        // file not existing, is ignored.
                        try
                        {
                            m_Ftp.DeleteFile( "update.tmp" );
                        }
                        catch( Exception )
                        {
                        }
                        // Uploading under a temporary name leaves the existing destination file in
                        // place until the upload has finished.
                        m_Ftp.RemoteFile = "update.tmp";
                        m_Ftp.LocalFile = m_UpdateFilePath;
                        m_Ftp.Upload();
                        ReportProgress( worker, m_State, ReportState.eResult.Pass, "Transfer Complete", 100 );
                        CheckCancel( worker, e );
                        m_State = eSteps.VerifyFile;
                        ReportProgress( worker, m_State, ReportState.eResult.None, "Verifying File", 0 );
                        m_FileVerfied = false;
                        // The listing raises m_Ftp_OnDirList for each entry, which sets
                        // m_FileVerfied if update.tmp is present. The check looks only at the
                        // name, not at size or content.
                        m_Ftp.ListDirectory();
                        Thread.Sleep( 1000 );
                        // The old destination file is deleted, ignoring errors, so that update.tmp
                        // can then be renamed onto that name.
                        try
                        {
                            m_Ftp.DeleteFile( m_DestinationPath );
                        }
                        catch( Exception )
                        {
                        }
                        m_Ftp.RemoteFile = "update.tmp";
                        m_Ftp.RenameFile( m_DestinationPath );
                        Thread.Sleep( 1000 );

                        // An unverified file raises an exception, which the outer catch turns into
                        // cleanup of update.tmp and, in firmware mode, of the destination file.
                        if( m_FileVerfied == true )
                        {
                            ReportProgress( backgroundWorker, m_State, ReportState.eResult.Pass, "File Verified", 0 );
                        }
                        else
                        {
                            ReportProgress( backgroundWorker, m_State, ReportState.eResult.Fail, "File Failed Verification", 0 );
                            throw new ApplicationException( "Unable to verify target file.\nPlease try the upgrade again" );
                        }
                        Thread.Sleep( 500 );
                    }
                }
                catch( Exception exception )
                {
                    // Before the connection object exists there is nothing on the instrument to
                    // clean up.
                    if( m_Ftp != null )
                    {
                        // Cleanup any files left
                        m_Ftp.RemotePath = m_DestinationFolder;
                        try
                        {
                            m_Ftp.DeleteFile( "update.tmp" );
                        }
                        catch( Exception )
                        {
                        }
                        // In OS mode the destination nk.bin is left in place; only firmware mode
                        // also deletes the destination file.
                        if( m_UpdatingOS == false )
                        {
                            try
                            {
                                m_Ftp.DeleteFile( m_DestinationPath );
                            }
                            catch( Exception )
                            {
                            }
                        }
                    }
                    // A transfer aborted by Cancel arrives here without passing CheckCancel, so
                    // the pending cancel is taken here.
                    if( worker.CancellationPending == true )
                    {
                        e.Cancel = true;
                    }
                    if( e.Cancel == false )
                    {
                        // Rethrow the exception for reporting
                        throw exception;
                    }
                }
                finally
                {
                    // Logoff runs on success, failure and cancel alike, once the connection
                    // object exists.
                    if( m_Ftp != null )
                    {
                        m_Ftp.Logoff();
                    }
                }
            }
        }

        /// <summary>
        /// Raised once per listed entry during ListDirectory in DoWork. An entry named update.tmp,
        /// compared without regard to case, sets the flag. Every other entry posts a Fail report to
        /// the current step's label, and a later report on that step replaces it.
        /// </summary>
        private void m_Ftp_OnDirList( object sender, FtpDirListEventArgs e )
        {
            if( string.Compare( e.FileName, "update.tmp", true ) == 0 )
            {
                m_FileVerfied = true;
            }
            else
            {
                ReportProgress( backgroundWorker, m_State, ReportState.eResult.Fail, "File Verifcation Failed", 0 );
            }
        }

        /// <summary>
        /// Writes each OnPITrail message from the connection to the trace output.
        /// </summary>
        private void m_Ftp_OnPITrail( object sender, FtpPITrailEventArgs e )
        {
            Trace.TraceInformation( e.Message );
        }

        /// <summary>
        /// Reports each chunk of a DoWork transfer against the current step, so backup downloads
        /// fill progressBar1 and the upload fills progressBar2. Both use m_FileSize, the local
        /// update file's length, as the denominator, capped at 100.
        /// </summary>
        private void m_Ftp_OnTransfer( object sender, FtpTransferEventArgs e )
        {
            int progress = Math.Min( 100, ( int )( ( ( float )e.BytesTransferred / ( float )m_FileSize ) * 100.0 ) );
            if( backgroundWorker.CancellationPending == true )
            {
                // Cancelling mid-transfer aborts the FTP call. The exception it raises reaches the
                // outer catch, which takes the pending cancel, and the next CheckCancel is never
                // hit.
                m_Ftp.Abort();
            }
            ReportProgress( backgroundWorker, m_State, ReportState.eResult.None, "Transferring File", progress );
        }

        /// <summary>
        /// Runs on the UI thread. The step index from ProgressPercentage picks the label. For the
        /// backup and upload steps, the step's progress bar is shown while the report carries no
        /// image and hidden once it carries one, leaving the image visible.
        /// </summary>
        private void backgroundWorker1_ProgressChanged( object sender, ProgressChangedEventArgs e )
        {
            ReportState reportState = e.UserState as ReportState;
            Label label = null;
            switch( ( eSteps )e.ProgressPercentage )
            {
                case eSteps.OpenConnection:
                    label = labelCheckStep1;
                    break;

                case eSteps.Connected:
                    label = labelCheckStep2;
                    break;

                case eSteps.DownloadExistingFile:
                    label = labelCheckStep3;
                    if( reportState.DisplayImage == null )
                    {
                        this.progressBar1.Value = reportState.PercentComplete;
                        this.progressBar1.Visible = true;
                    }
                    else
                    {
                        this.progressBar1.Visible = false;
                    }
                    break;

                case eSteps.UploadNewFile:
                    label = labelCheckStep4;
                    if( reportState.DisplayImage == null )
                    {
                        this.progressBar2.Value = reportState.PercentComplete;
                        this.progressBar2.Visible = true;
                    }
                    else
                    {
                        this.progressBar2.Visible = false;
                    }
                    break;

                case eSteps.VerifyFile:
                    label = labelCheckStep5;
                    break;
            }
            // Every report replaces both the text and the image, so a later report on the same
            // step overwrites an earlier pass or fail mark.
            label.Text = reportState.Message;
            label.Image = reportState.DisplayImage;
        }

        /// <summary>
        /// After the worker ends, only Finish stays usable. On cancel or error, each step label
        /// that has no image yet gets the fail image, so steps already marked keep their mark.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            Cursor.Current = Cursors.Default;
            this.wizardPageUpgrade.BackButtonVisible = eWizardButtonState.False;
            this.wizardPageUpgrade.CancelButtonVisible = eWizardButtonState.False;
            this.wizardPageUpgrade.FinishButtonEnabled = eWizardButtonState.Auto;
            if( e.Cancelled == true )
            {
                SetImageFail( this.labelCheckStep1 );
                SetImageFail( this.labelCheckStep2 );
                SetImageFail( this.labelCheckStep3 );
                SetImageFail( this.labelCheckStep4 );
                SetImageFail( this.labelCheckStep5 );
                this.progressBar1.Visible = false;
                this.progressBar2.Visible = false;
                MessageBox.Show( "Operation was canceled", "Instrument Upgrade Utility", MessageBoxButtons.OK, MessageBoxIcon.Information );
            }
            else if( e.Error != null )
            {
                SetImageFail( this.labelCheckStep1 );
                SetImageFail( this.labelCheckStep2 );
                SetImageFail( this.labelCheckStep3 );
                SetImageFail( this.labelCheckStep4 );
                SetImageFail( this.labelCheckStep5 );
                this.progressBar1.Visible = false;
                this.progressBar2.Visible = false;
                MessageBox.Show( e.Error.Message, "Instrument Upgrade Failed", MessageBoxButtons.OK, MessageBoxIcon.Hand );
            }
            else
            {
                MessageBox.Show( "The Instrument has been upgraded\nPlease restart the unit now", "Instrument Upgrade Succceeded", MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
        }

        /// <summary>
        /// Finish on the last page ends the application.
        /// </summary>
        private void wizardPageUpgrade_FinishButtonClick( object sender, CancelEventArgs e )
        {
            Application.Exit();
        }

        /// <summary>
        /// While the worker runs, Cancel only requests cancellation, which CheckCancel or
        /// m_Ftp_OnTransfer picks up; otherwise Cancel ends the application.
        /// </summary>
        private void wizard1_CancelButtonClick( object sender, CancelEventArgs e )
        {
            if( this.backgroundWorker.IsBusy == true )    
            {
                this.backgroundWorker.CancelAsync();
            }
            else
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Marks a step as failed only when it has no image yet, so a pass or fail already reported
        /// for that step stays.
        /// </summary>
        private void SetImageFail( Label label )
        {
             if( label.Image == null )
             {
                label.Image = Resources.statusBad;
                label.Text = string.Empty;
             }
        }

        /// <summary>
        /// Pages run Welcome, option, OS location, folder location, target, file info, confirm,
        /// upgrade. This handler sends Next on the option page to one of the two location pages,
        /// sends Back on either location page to the option page, and sends Next on the OS page
        /// past the folder page to the target page. All other moves follow the page order.
        /// </summary>
        private void wizard1_WizardPageChanging( object sender, WizardCancelPageChangeEventArgs e )
        {
            if( e.OldPage == this.wizardPageSelectOption && e.PageChangeSource == eWizardPageChangeSource.NextButton )
            {
                if( this.radioButtonFirmware.Checked == true )
                {
                    e.NewPage = this.wizardPageFolderLocation;
                    m_UpdatingOS = false;
                }
                else
                {
                    e.NewPage = this.wizardPageOSLocation;
                    m_UpdatingOS = true;
                }
            }
            else if( e.OldPage == wizardPageFolderLocation && e.PageChangeSource == eWizardPageChangeSource.BackButton )
            {
                e.NewPage = wizardPageSelectOption;
            }
            else if( e.OldPage == wizardPageOSLocation && e.PageChangeSource == eWizardPageChangeSource.BackButton )
            {
                e.NewPage = wizardPageSelectOption;
            }
            else if( e.OldPage == wizardPageOSLocation && e.PageChangeSource == eWizardPageChangeSource.NextButton )
            {
                e.NewPage = wizardPageTarget;
            }
        }

        /// <summary>
        /// Only an executable that passes ValidateFile is put into the text box; the OS file button
        /// does no such check.
        /// </summary>
        private void buttonFind_Click( object sender, EventArgs e )
        {
            if( openFileDialogInstrument.ShowDialog() == DialogResult.OK )
            {
                if( ValidateFile( openFileDialogInstrument.FileName ) == true )
                {
                    this.textBoxInstrument.Text = openFileDialogInstrument.FileName;
                }
                else
                {
                    MessageBox.Show( "The file selected does not appear to be a valid Instrument Firmware file\r\nPlease select a new file", "Invalid Update File", MessageBoxButtons.OK, MessageBoxIcon.Hand );
                }
            }
        }

        private void buttonFindOSFile_Click( object sender, EventArgs e )
        {
            if( this.openFileDialogOS.ShowDialog() == DialogResult.OK )
            {
                this.textBoxOSFileLocation.Text = this.openFileDialogOS.FileName;
            }
        }

        /// <summary>
        /// When the page appears, Next is enabled only if the OS path box is non-empty;
        /// textBoxOSFileLocation_TextChanged keeps it in step while the page is shown.
        /// </summary>
        private void wizardPageOSLocation_BeforePageDisplayed( object sender, WizardCancelPageChangeEventArgs e )
        {
            if( textBoxOSFileLocation.Text.Length > 0 )
            {
                wizardPageOSLocation.NextButtonEnabled = eWizardButtonState.True;
            }
            else
            {
                wizardPageOSLocation.NextButtonEnabled = eWizardButtonState.False;
            }
        }

        /// <summary>
        /// Same rule for the firmware path box: Next is enabled for any non-empty path, and the
        /// file itself is checked later on the file-info page.
        /// </summary>
        private void wizardPageFolderLocation_BeforePageDisplayed( object sender, WizardCancelPageChangeEventArgs e )
        {
            if( textBoxInstrument.Text.Length > 0 )
            {
                wizardPageFolderLocation.NextButtonEnabled = eWizardButtonState.True;
            }
            else
            {
                wizardPageFolderLocation.NextButtonEnabled = eWizardButtonState.False;
            }
        }

        /// <summary>
        /// Keeps the OS page's Next button in line with the text as it is typed or picked, using
        /// the same non-empty rule as on display.
        /// </summary>
        private void textBoxOSFileLocation_TextChanged( object sender, EventArgs e )
        {
            if( textBoxOSFileLocation.Text.Length > 0 )
            {
                wizardPageOSLocation.NextButtonEnabled = eWizardButtonState.True;
            }
            else
            {
                wizardPageOSLocation.NextButtonEnabled = eWizardButtonState.False;
            }
        }

        /// <summary>
        /// Keeps the firmware page's Next button in line with its text box, using the same
        /// non-empty rule.
        /// </summary>
        private void textBoxInstrument_TextChanged( object sender, EventArgs e )
        {
            if( textBoxInstrument.Text.Length > 0 )
            {
                wizardPageFolderLocation.NextButtonEnabled = eWizardButtonState.True;
            }
            else
            {
                wizardPageFolderLocation.NextButtonEnabled = eWizardButtonState.False;
            }
        }

        /// <summary>
        /// Locks navigation and shows the waiting message and an empty progress bar before
        /// AfterPageDisplayed fetches the instrument's current version.
        /// </summary>
        private void wizardPageFileInfo_BeforePageDisplayed( object sender, WizardCancelPageChangeEventArgs e )
        {
            this.wizardPageFileInfo.NextButtonEnabled = eWizardButtonState.False;
            this.wizardPageFileInfo.BackButtonEnabled = eWizardButtonState.False;
            this.labelWait.Visible = true;
            this.progressBarRemote.Visible = true;
            this.progressBarRemote.Value = 0;
            this.labelFileInfo.Text = string.Empty;
        }

        /// <summary>
        /// The file is accepted only if its version resource has one of the two exact company names
        /// and the exact file description. A missing or empty path, or a file that does not exist,
        /// returns false.
        /// </summary>
        private bool ValidateFile( string path )
        {
            bool ret = false;
            if( string.IsNullOrEmpty( path ) == false && File.Exists( path ) == true )
            {
                FileVersionInfo fVersionInfo = FileVersionInfo.GetVersionInfo( path );
                if( fVersionInfo != null )
                {
                    // The comparisons are exact and case-sensitive, so a name that differs only in
                    // case or spacing is rejected.
                    if( fVersionInfo.CompanyName == "Zenritro API" || 
                        fVersionInfo.CompanyName == "Zenritro Advanced Pollution Instrumentation" )
                    {
                        if( fVersionInfo.FileDescription == "Instrument Application" )
                        {
                            ret = true;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// When the page appears, Next is enabled for an address longer than 3 characters; edits
        /// use the stricter check in ipAddressControl1_TextChanged.
        /// </summary>
        private void wizardPageTarget_BeforePageDisplayed( object sender, WizardCancelPageChangeEventArgs e )
        {
            if( ipAddressControl1.Text.Length > 3 )
            {
                wizardPageTarget.NextButtonEnabled = eWizardButtonState.True;
            }
            else
            {
                wizardPageTarget.NextButtonEnabled = eWizardButtonState.False;
            }
        }

        private void ipAddressControl1_TextChanged( object sender, EventArgs e )
        {
            // Seven characters is the length of the shortest dotted four-part address, such as
            // 1.2.3.4.
            bool okay = ipAddressControl1.Text.Length >= 7;

            if( okay == true )
            {
                wizardPageTarget.NextButtonEnabled = eWizardButtonState.True;
            }
            else
            {
                wizardPageTarget.NextButtonEnabled = eWizardButtonState.False;
            }
        }

        /// <summary>
        /// Disables Finish until the worker ends, reads the mode from the radio buttons, clears
        /// every step label and starts the upgrade. The clearing matters because SetImageFail only
        /// marks labels without an image, and ProgressChanged hides a bar once its label has an
        /// image.
        /// </summary>
        private void wizardPageUpgrade_AfterPageDisplayed( object sender, WizardPageChangeEventArgs e )
        {
            wizardPageUpgrade.FinishButtonEnabled = eWizardButtonState.False;
            // DoWork builds the same per-address backup folder again.
            m_BackFolder = Application.StartupPath + "\\Backup\\" + ipAddressControl1.Text;
            Directory.CreateDirectory( m_BackFolder );
            if( this.radioButtonFirmware.Checked == true )
            {
                m_UpdatingOS = false;
            }
            else
            {
                m_UpdatingOS = true;
            }
            labelCheckStep1.Image = null;
            labelCheckStep2.Image = null;
            labelCheckStep3.Image = null;
            labelCheckStep4.Image = null;
            labelCheckStep5.Image = null;
            labelCheckStep1.Text = string.Empty;
            labelCheckStep2.Text = string.Empty;
            labelCheckStep3.Text = string.Empty;
            labelCheckStep4.Text = string.Empty;
            labelCheckStep5.Text = string.Empty;
            this.progressBar1.Visible = false;
            this.progressBar2.Visible = false;
            this.backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Saves the three inputs so that they reappear at the next start through the settings
        /// bindings in the designer.
        /// </summary>
        private void MainForm_FormClosing( object sender, FormClosingEventArgs e )
        {
            Settings.Default.LastInstrumentFile = this.textBoxInstrument.Text;
            Settings.Default.LastIPAddress = this.ipAddressControl1.Text;
            Settings.Default.LastOSImage = this.textBoxOSFileLocation.Text;
            Settings.Default.Save();
        }

        /// <summary>
        /// In firmware mode this downloads the instrument's current executable synchronously on the
        /// UI thread, then shows its version next to the selected file's version. In OS mode it
        /// shows only the local file's name and creation time.
        /// </summary>
        private void wizardPageFileInfo_AfterPageDisplayed( object sender, WizardPageChangeEventArgs e )
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            if( m_UpdatingOS == false )
            {
                if( ValidateFile( this.textBoxInstrument.Text) == true )
                {
                    builder.Append( "You are about to update the instrument software from\r\n\r\n" );
                    FileInfo finfo = new FileInfo( this.textBoxInstrument.Text );
                    // Sets the denominator for Ftp_OnTransfer, so the remote download's progress
                    // is measured against the new file's size.
                    m_FileSize = finfo.Length;
                    string tmpfile = Application.StartupPath + "\\temp.exe";
                    bool download = DownloadFile( "Hard Disk\\Device\\Device.exe", tmpfile );
                    if( download == true )
                    {
                        builder.Append( GetFileInfo( tmpfile ) );
                    }
                    else
                    {
                        builder.Append( "Unknown version" );
                    }
                    // Removes the temporary copy; File.Delete does not throw when a failed
                    // download left no file.
                    File.Delete( Application.StartupPath + "\\temp.exe" );
                    builder.Append( "\r\n\nTo\r\n\n" );
                    builder.Append( GetFileInfo( this.textBoxInstrument.Text ) );
                    this.labelFileInfo.Text = builder.ToString();
                    this.wizardPageFileInfo.NextButtonEnabled = eWizardButtonState.True;
                    this.wizardPageFileInfo.BackButtonEnabled = eWizardButtonState.True;
                    this.labelWait.Visible = false;
                    this.progressBarRemote.Visible = false;
                }
                else
                {
                    // For an invalid file, Next stays disabled and Back returns to the wizard's
                    // default, so the user can go back and pick another file.
                    MessageBox.Show( "The file is not a valid instrument upgrade file", "Invalid File", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
                    this.wizardPageFileInfo.BackButtonEnabled = eWizardButtonState.Auto;
                    this.wizardPageFileInfo.NextButtonEnabled = eWizardButtonState.False;
                }
            }
            else
            {
                // OS mode skips the remote download, so the waiting controls are hidden at once.
                this.labelWait.Visible = false;
                this.progressBarRemote.Visible = false;
                this.labelFileInfo.Visible = true;
                builder.Append( "You are about to update the instrument operating system with\r\n\r\n" );
                FileInfo info = new FileInfo( this.textBoxOSFileLocation.Text );
                if( info != null )
                {
                    builder.Append( "Filename : " );
                    builder.Append( info.Name );
                    builder.Append( "\r\nFile Date : " );
                    builder.Append( info.CreationTime.ToString() );
                }
                this.labelFileInfo.Text = builder.ToString();
                this.wizardPageFileInfo.NextButtonEnabled = eWizardButtonState.True;
                this.wizardPageFileInfo.BackButtonEnabled = eWizardButtonState.True;
            }
        }

        private string GetFileInfo( string filename )
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            FileVersionInfo fVersionInfo = FileVersionInfo.GetVersionInfo( filename );
            if( fVersionInfo != null )
            {
                builder.Append( "Instrument: " );
                builder.Append( fVersionInfo.ProductName );
                builder.Append( "  " );
                if( string.IsNullOrEmpty( fVersionInfo.ProductVersion ) == false )
                {
                    builder.Append( "Version: " );
                    builder.Append( fVersionInfo.ProductVersion.Replace( ',', '.' ) );
                    builder.Append( "  " );
                }
                if( string.IsNullOrEmpty( fVersionInfo.Comments) == false )
                {
                    string[] split = fVersionInfo.Comments.Split( new char[] { ' ' } );
                    if( split.Length > 0 )
                    {
                        foreach( string element in split )
                        {
                            if( element.Contains( "PN:" ) == true )
                            {
                                builder.Append( element );
                            }
                        }
                    }
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Shows the about box as the form's help action; setting e.Cancel stops Windows Forms from
        /// entering its help cursor mode.
        /// </summary>
        private void MainForm_HelpButtonClicked( object sender, CancelEventArgs e )
        {
            AboutBox ab = new AboutBox();
            ab.ShowDialog();
            e.Cancel = true;
        }
    }
}
