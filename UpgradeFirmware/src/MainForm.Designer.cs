using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IPAddressControlLib;
using UpgradeFirmware.Properties;

namespace UpgradeFirmware
{
	partial class MainForm
	{
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private IContainer components = null;

		#region Windows Form Designer generated code
		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( MainForm ) );
			this.wizard1 = new DevComponents.DotNetBar.Wizard();
			this.wizardPageWelcome = new DevComponents.DotNetBar.WizardPage();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.wizardPageSelectOption = new DevComponents.DotNetBar.WizardPage();
			this.label5 = new System.Windows.Forms.Label();
			this.radioButtonOS = new System.Windows.Forms.RadioButton();
			this.radioButtonFirmware = new System.Windows.Forms.RadioButton();
			this.wizardPageOSLocation = new DevComponents.DotNetBar.WizardPage();
			this.label7 = new System.Windows.Forms.Label();
			this.buttonFindOSFile = new System.Windows.Forms.Button();
			this.textBoxOSFileLocation = new System.Windows.Forms.TextBox();
			this.wizardPageFolderLocation = new DevComponents.DotNetBar.WizardPage();
			this.label6 = new System.Windows.Forms.Label();
			this.buttonFind = new System.Windows.Forms.Button();
			this.textBoxInstrument = new System.Windows.Forms.TextBox();
			this.wizardPageTarget = new DevComponents.DotNetBar.WizardPage();
			this.label9 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.ipAddressControl1 = new IPAddressControlLib.IPAddressControl();
			this.wizardPageFileInfo = new DevComponents.DotNetBar.WizardPage();
			this.labelWait = new System.Windows.Forms.Label();
			this.progressBarRemote = new System.Windows.Forms.ProgressBar();
			this.labelFileInfo = new System.Windows.Forms.Label();
			this.wizardPageConfirm = new DevComponents.DotNetBar.WizardPage();
			this.label8 = new System.Windows.Forms.Label();
			this.wizardPageUpgrade = new DevComponents.DotNetBar.WizardPage();
			this.labelCheckStep5 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.progressBar2 = new System.Windows.Forms.ProgressBar();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.labelCheckStep4 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.labelCheckStep2 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.labelCheckStep3 = new System.Windows.Forms.Label();
			this.labelCheckStep1 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.openFileDialogInstrument = new System.Windows.Forms.OpenFileDialog();
			this.openFileDialogOS = new System.Windows.Forms.OpenFileDialog();
			this.wizard1.SuspendLayout();
			this.wizardPageWelcome.SuspendLayout();
			this.wizardPageSelectOption.SuspendLayout();
			this.wizardPageOSLocation.SuspendLayout();
			this.wizardPageFolderLocation.SuspendLayout();
			this.wizardPageTarget.SuspendLayout();
			this.wizardPageFileInfo.SuspendLayout();
			this.wizardPageConfirm.SuspendLayout();
			this.wizardPageUpgrade.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizard1
			// 
			this.wizard1.BackButtonAutoSize = true;
			this.wizard1.BackColor = System.Drawing.Color.Transparent;
			this.wizard1.CancelButtonAutoSize = true;
			this.wizard1.Cursor = System.Windows.Forms.Cursors.Default;
			this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizard1.FinishButtonAutoSize = true;
			this.wizard1.FinishButtonTabIndex = 3;
			this.wizard1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			// 
			// 
			// 
			this.wizard1.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
			this.wizard1.FooterStyle.BackColorGradientAngle = 90;
			this.wizard1.FooterStyle.BorderBottomWidth = 1;
			this.wizard1.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.wizard1.FooterStyle.BorderLeftWidth = 1;
			this.wizard1.FooterStyle.BorderRightWidth = 1;
			this.wizard1.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.wizard1.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
			this.wizard1.FooterStyle.BorderTopWidth = 1;
			this.wizard1.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Far;
			this.wizard1.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.wizard1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.wizard1.HeaderCaptionFont = new System.Drawing.Font( "Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.wizard1.HeaderDescriptionVisible = false;
			this.wizard1.HeaderHeight = 70;
			this.wizard1.HeaderImageAlignment = DevComponents.DotNetBar.eWizardTitleImageAlignment.Near;
			// 
			// 
			// 
			this.wizard1.HeaderStyle.BackColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 255 ) ) ) ), ( ( int )( ( ( byte )( 255 ) ) ) ), ( ( int )( ( ( byte )( 255 ) ) ) ) );
			this.wizard1.HeaderStyle.BackColorGradientAngle = 90;
			this.wizard1.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.wizard1.HeaderStyle.BorderBottomWidth = 1;
			this.wizard1.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.wizard1.HeaderStyle.BorderLeftWidth = 1;
			this.wizard1.HeaderStyle.BorderRightWidth = 1;
			this.wizard1.HeaderStyle.BorderTopWidth = 1;
			this.wizard1.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Far;
			this.wizard1.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.wizard1.HeaderTitleIndent = 62;
			this.wizard1.HelpButtonVisible = false;
			this.wizard1.LicenseKey = "<DOTNETBAR-LICENSE-KEY>";
			this.wizard1.Location = new System.Drawing.Point( 0, 0 );
			this.wizard1.Name = "wizard1";
			this.wizard1.NextButtonAutoSize = true;
			this.wizard1.Size = new System.Drawing.Size( 523, 267 );
			this.wizard1.TabIndex = 0;
			this.wizard1.WizardPages.AddRange( new DevComponents.DotNetBar.WizardPage[] {
            this.wizardPageWelcome,
            this.wizardPageSelectOption,
            this.wizardPageOSLocation,
            this.wizardPageFolderLocation,
            this.wizardPageTarget,
            this.wizardPageFileInfo,
            this.wizardPageConfirm,
            this.wizardPageUpgrade} );
			this.wizard1.WizardPageChanging += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler( this.wizard1_WizardPageChanging );
			this.wizard1.CancelButtonClick += new System.ComponentModel.CancelEventHandler( this.wizard1_CancelButtonClick );
			// 
			// wizardPageWelcome
			// 
			this.wizardPageWelcome.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.wizardPageWelcome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			// 
			// 
			// 
			this.wizardPageWelcome.CanvasColor = System.Drawing.SystemColors.Control;
			this.wizardPageWelcome.Controls.Add( this.label1 );
			this.wizardPageWelcome.Controls.Add( this.label2 );
			this.wizardPageWelcome.Controls.Add( this.label3 );
			this.wizardPageWelcome.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.wizardPageWelcome.ImeMode = System.Windows.Forms.ImeMode.On;
			this.wizardPageWelcome.InteriorPage = false;
			this.wizardPageWelcome.Location = new System.Drawing.Point( 0, 0 );
			this.wizardPageWelcome.Name = "wizardPageWelcome";
			this.wizardPageWelcome.Size = new System.Drawing.Size( 523, 221 );
			// 
			// 
			// 
			this.wizardPageWelcome.Style.BackColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 56 ) ) ) ), ( ( int )( ( ( byte )( 122 ) ) ) ), ( ( int )( ( ( byte )( 150 ) ) ) ), ( ( int )( ( ( byte )( 223 ) ) ) ) );
			this.wizardPageWelcome.Style.BackColor2 = System.Drawing.SystemColors.GradientInactiveCaption;
			this.wizardPageWelcome.Style.BackgroundImage = global::UpgradeFirmware.Properties.Resources.WizardWelcomeImage;
			this.wizardPageWelcome.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.BottomLeft;
			this.wizardPageWelcome.TabIndex = 7;
			// 
			// label1
			// 
			this.label1.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font( "Tahoma", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.label1.Location = new System.Drawing.Point( 200, 4 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 317, 82 );
			this.label1.TabIndex = 0;
			this.label1.Text = "Welcome to the Zenritro API \r\nInstrument Update Utility";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point( 200, 88 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 317, 89 );
			this.label2.TabIndex = 1;
			this.label2.Text = resources.GetString( "label2.Text" );
			// 
			// label3
			// 
			this.label3.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point( 200, 191 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 317, 22 );
			this.label3.TabIndex = 2;
			this.label3.Text = "To continue, click Next.";
			// 
			// wizardPageSelectOption
			// 
			this.wizardPageSelectOption.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			// 
			// 
			// 
			this.wizardPageSelectOption.AntiAlias = false;
			this.wizardPageSelectOption.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.wizardPageSelectOption.Controls.Add( this.label5 );
			this.wizardPageSelectOption.Controls.Add( this.radioButtonOS );
			this.wizardPageSelectOption.Controls.Add( this.radioButtonFirmware );
			this.wizardPageSelectOption.Location = new System.Drawing.Point( 7, 82 );
			this.wizardPageSelectOption.Name = "wizardPageSelectOption";
			this.wizardPageSelectOption.PageDescription = "Select the instrument firmware you want to upgrade.";
			this.wizardPageSelectOption.PageHeaderImage = global::UpgradeFirmware.Properties.Resources.flash;
			this.wizardPageSelectOption.PageTitle = "Select Upgrade Option";
			this.wizardPageSelectOption.Size = new System.Drawing.Size( 509, 127 );
			// 
			// 
			// 
			this.wizardPageSelectOption.Style.BackColor = System.Drawing.SystemColors.Control;
			this.wizardPageSelectOption.TabIndex = 8;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.label5.Location = new System.Drawing.Point( 77, 28 );
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size( 355, 20 );
			this.label5.TabIndex = 2;
			this.label5.Text = "Select the instrument firmware you want to upgrade.";
			// 
			// radioButtonOS
			// 
			this.radioButtonOS.AutoSize = true;
			this.radioButtonOS.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F );
			this.radioButtonOS.Location = new System.Drawing.Point( 147, 78 );
			this.radioButtonOS.Name = "radioButtonOS";
			this.radioButtonOS.Size = new System.Drawing.Size( 149, 20 );
			this.radioButtonOS.TabIndex = 1;
			this.radioButtonOS.Text = "Instrument OS Image";
			this.radioButtonOS.UseVisualStyleBackColor = true;
			// 
			// radioButtonFirmware
			// 
			this.radioButtonFirmware.AutoSize = true;
			this.radioButtonFirmware.Checked = true;
			this.radioButtonFirmware.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F );
			this.radioButtonFirmware.Location = new System.Drawing.Point( 147, 53 );
			this.radioButtonFirmware.Name = "radioButtonFirmware";
			this.radioButtonFirmware.Size = new System.Drawing.Size( 214, 20 );
			this.radioButtonFirmware.TabIndex = 0;
			this.radioButtonFirmware.TabStop = true;
			this.radioButtonFirmware.Text = "Instrument Application Firmware";
			this.radioButtonFirmware.UseVisualStyleBackColor = true;
			// 
			// wizardPageOSLocation
			// 
			this.wizardPageOSLocation.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			// 
			// 
			// 
			this.wizardPageOSLocation.AntiAlias = false;
			this.wizardPageOSLocation.Controls.Add( this.label7 );
			this.wizardPageOSLocation.Controls.Add( this.buttonFindOSFile );
			this.wizardPageOSLocation.Controls.Add( this.textBoxOSFileLocation );
			this.wizardPageOSLocation.Location = new System.Drawing.Point( 7, 82 );
			this.wizardPageOSLocation.Name = "wizardPageOSLocation";
			this.wizardPageOSLocation.PageDescription = "Select the location of the Instrument OS Image file on your local computer";
			this.wizardPageOSLocation.PageHeaderImage = global::UpgradeFirmware.Properties.Resources.text_view;
			this.wizardPageOSLocation.PageTitle = "Select Instrument OS Image";
			this.wizardPageOSLocation.Size = new System.Drawing.Size( 509, 127 );
			this.wizardPageOSLocation.TabIndex = 11;
			this.wizardPageOSLocation.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler( this.wizardPageOSLocation_BeforePageDisplayed );
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.label7.Location = new System.Drawing.Point( 77, 17 );
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size( 355, 40 );
			this.label7.TabIndex = 4;
			this.label7.Text = "Select the location of the Instrument firmware on your local computer";
			// 
			// buttonFindOSFile
			// 
			this.buttonFindOSFile.Location = new System.Drawing.Point( 397, 62 );
			this.buttonFindOSFile.Name = "buttonFindOSFile";
			this.buttonFindOSFile.Size = new System.Drawing.Size( 35, 23 );
			this.buttonFindOSFile.TabIndex = 3;
			this.buttonFindOSFile.Text = "...";
			this.buttonFindOSFile.UseVisualStyleBackColor = true;
			this.buttonFindOSFile.Click += new System.EventHandler( this.buttonFindOSFile_Click );
			// 
			// textBoxOSFileLocation
			// 
			this.textBoxOSFileLocation.DataBindings.Add( new System.Windows.Forms.Binding( "Text", global::UpgradeFirmware.Properties.Settings.Default, "LastOSImage", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged ) );
			this.textBoxOSFileLocation.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.textBoxOSFileLocation.Location = new System.Drawing.Point( 77, 62 );
			this.textBoxOSFileLocation.Name = "textBoxOSFileLocation";
			this.textBoxOSFileLocation.Size = new System.Drawing.Size( 314, 22 );
			this.textBoxOSFileLocation.TabIndex = 2;
			this.textBoxOSFileLocation.Text = global::UpgradeFirmware.Properties.Settings.Default.LastOSImage;
			this.textBoxOSFileLocation.TextChanged += new System.EventHandler( this.textBoxOSFileLocation_TextChanged );
			// 
			// wizardPageFolderLocation
			// 
			this.wizardPageFolderLocation.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			// 
			// 
			// 
			this.wizardPageFolderLocation.AntiAlias = false;
			this.wizardPageFolderLocation.Controls.Add( this.label6 );
			this.wizardPageFolderLocation.Controls.Add( this.buttonFind );
			this.wizardPageFolderLocation.Controls.Add( this.textBoxInstrument );
			this.wizardPageFolderLocation.Location = new System.Drawing.Point( 7, 82 );
			this.wizardPageFolderLocation.Name = "wizardPageFolderLocation";
			this.wizardPageFolderLocation.PageDescription = "Select the location of the Instrument firmware on your local computer";
			this.wizardPageFolderLocation.PageHeaderImage = global::UpgradeFirmware.Properties.Resources.text_view;
			this.wizardPageFolderLocation.PageTitle = "Select Instrument Firmware Image";
			this.wizardPageFolderLocation.Size = new System.Drawing.Size( 509, 127 );
			this.wizardPageFolderLocation.TabIndex = 9;
			this.wizardPageFolderLocation.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler( this.wizardPageFolderLocation_BeforePageDisplayed );
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.label6.Location = new System.Drawing.Point( 77, 17 );
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size( 355, 40 );
			this.label6.TabIndex = 3;
			this.label6.Text = "Select the location of the Instrument firmware on your local computer";
			// 
			// buttonFind
			// 
			this.buttonFind.Location = new System.Drawing.Point( 397, 62 );
			this.buttonFind.Name = "buttonFind";
			this.buttonFind.Size = new System.Drawing.Size( 35, 23 );
			this.buttonFind.TabIndex = 1;
			this.buttonFind.Text = "...";
			this.buttonFind.UseVisualStyleBackColor = true;
			this.buttonFind.Click += new System.EventHandler( this.buttonFind_Click );
			// 
			// textBoxInstrument
			// 
			this.textBoxInstrument.DataBindings.Add( new System.Windows.Forms.Binding( "Text", global::UpgradeFirmware.Properties.Settings.Default, "LastInstrumentFile", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged ) );
			this.textBoxInstrument.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.textBoxInstrument.Location = new System.Drawing.Point( 77, 63 );
			this.textBoxInstrument.Name = "textBoxInstrument";
			this.textBoxInstrument.Size = new System.Drawing.Size( 314, 22 );
			this.textBoxInstrument.TabIndex = 0;
			this.textBoxInstrument.Text = global::UpgradeFirmware.Properties.Settings.Default.LastInstrumentFile;
			this.textBoxInstrument.TextChanged += new System.EventHandler( this.textBoxInstrument_TextChanged );
			// 
			// wizardPageTarget
			// 
			this.wizardPageTarget.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			// 
			// 
			// 
			this.wizardPageTarget.AntiAlias = false;
			this.wizardPageTarget.Controls.Add( this.label9 );
			this.wizardPageTarget.Controls.Add( this.label4 );
			this.wizardPageTarget.Controls.Add( this.ipAddressControl1 );
			this.wizardPageTarget.Location = new System.Drawing.Point( 7, 82 );
			this.wizardPageTarget.Name = "wizardPageTarget";
			this.wizardPageTarget.PageDescription = "Enter the IP Address of the Instrument to be updated";
			this.wizardPageTarget.PageHeaderImage = global::UpgradeFirmware.Properties.Resources.target3;
			this.wizardPageTarget.PageTitle = "Select Target Instrument";
			this.wizardPageTarget.Size = new System.Drawing.Size( 509, 127 );
			this.wizardPageTarget.TabIndex = 10;
			this.wizardPageTarget.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler( this.wizardPageTarget_BeforePageDisplayed );
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.label9.Location = new System.Drawing.Point( 77, 27 );
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size( 355, 22 );
			this.label9.TabIndex = 5;
			this.label9.Text = "Enter the IP Address of the Instrument to be updated.";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.label4.Location = new System.Drawing.Point( 125, 58 );
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size( 74, 16 );
			this.label4.TabIndex = 1;
			this.label4.Text = "IP Address";
			// 
			// ipAddressControl1
			// 
			this.ipAddressControl1.AllowInternalTab = false;
			this.ipAddressControl1.AutoHeight = true;
			this.ipAddressControl1.BackColor = System.Drawing.SystemColors.Window;
			this.ipAddressControl1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ipAddressControl1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.ipAddressControl1.DataBindings.Add( new System.Windows.Forms.Binding( "Text", global::UpgradeFirmware.Properties.Settings.Default, "LastIPAddress", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged ) );
			this.ipAddressControl1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.ipAddressControl1.Location = new System.Drawing.Point( 204, 55 );
			this.ipAddressControl1.MinimumSize = new System.Drawing.Size( 99, 22 );
			this.ipAddressControl1.Name = "ipAddressControl1";
			this.ipAddressControl1.ReadOnly = false;
			this.ipAddressControl1.Size = new System.Drawing.Size( 180, 22 );
			this.ipAddressControl1.TabIndex = 0;
			this.ipAddressControl1.Text = Settings.Default.LastIPAddress;
			this.ipAddressControl1.TextChanged += new System.EventHandler( this.ipAddressControl1_TextChanged );
			// 
			// wizardPageFileInfo
			// 
			this.wizardPageFileInfo.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.wizardPageFileInfo.Controls.Add( this.labelWait );
			this.wizardPageFileInfo.Controls.Add( this.progressBarRemote );
			this.wizardPageFileInfo.Controls.Add( this.labelFileInfo );
			this.wizardPageFileInfo.Location = new System.Drawing.Point( 7, 82 );
			this.wizardPageFileInfo.Name = "wizardPageFileInfo";
			this.wizardPageFileInfo.PageHeaderImage = global::UpgradeFirmware.Properties.Resources.fingerprint;
			this.wizardPageFileInfo.PageTitle = "Confirm Firmware Revision";
			this.wizardPageFileInfo.Size = new System.Drawing.Size( 509, 127 );
			this.wizardPageFileInfo.TabIndex = 14;
			this.wizardPageFileInfo.Text = "wizardPageFileInfo";
			this.wizardPageFileInfo.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler( this.wizardPageFileInfo_BeforePageDisplayed );
			this.wizardPageFileInfo.AfterPageDisplayed += new DevComponents.DotNetBar.WizardPageChangeEventHandler( this.wizardPageFileInfo_AfterPageDisplayed );
			// 
			// labelWait
			// 
			this.labelWait.AutoSize = true;
			this.labelWait.Location = new System.Drawing.Point( 137, 15 );
			this.labelWait.Name = "labelWait";
			this.labelWait.Size = new System.Drawing.Size( 233, 32 );
			this.labelWait.TabIndex = 4;
			this.labelWait.Text = "Obtaining Remote Version Information\r\nPlease Wait";
			this.labelWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// progressBarRemote
			// 
			this.progressBarRemote.Location = new System.Drawing.Point( 127, 52 );
			this.progressBarRemote.Name = "progressBarRemote";
			this.progressBarRemote.Size = new System.Drawing.Size( 254, 23 );
			this.progressBarRemote.TabIndex = 3;
			// 
			// labelFileInfo
			// 
			this.labelFileInfo.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.labelFileInfo.Location = new System.Drawing.Point( 56, 0 );
			this.labelFileInfo.Name = "labelFileInfo";
			this.labelFileInfo.Size = new System.Drawing.Size( 399, 127 );
			this.labelFileInfo.TabIndex = 2;
			// 
			// wizardPageConfirm
			// 
			this.wizardPageConfirm.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			// 
			// 
			// 
			this.wizardPageConfirm.AntiAlias = false;
			this.wizardPageConfirm.Controls.Add( this.label8 );
			this.wizardPageConfirm.Location = new System.Drawing.Point( 7, 82 );
			this.wizardPageConfirm.Name = "wizardPageConfirm";
			this.wizardPageConfirm.PageDescription = "Please confirm you wish to upgrade the Instrument firmware";
			this.wizardPageConfirm.PageHeaderImage = global::UpgradeFirmware.Properties.Resources.check1;
			this.wizardPageConfirm.PageTitle = "Confirm Upgrade";
			this.wizardPageConfirm.Size = new System.Drawing.Size( 509, 127 );
			this.wizardPageConfirm.TabIndex = 12;
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.label8.Location = new System.Drawing.Point( 58, 0 );
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size( 395, 127 );
			this.label8.TabIndex = 1;
			this.label8.Text = resources.GetString( "label8.Text" );
			// 
			// wizardPageUpgrade
			// 
			this.wizardPageUpgrade.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			// 
			// 
			// 
			this.wizardPageUpgrade.AntiAlias = false;
			this.wizardPageUpgrade.BackButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
			this.wizardPageUpgrade.Controls.Add( this.labelCheckStep5 );
			this.wizardPageUpgrade.Controls.Add( this.label12 );
			this.wizardPageUpgrade.Controls.Add( this.progressBar2 );
			this.wizardPageUpgrade.Controls.Add( this.progressBar1 );
			this.wizardPageUpgrade.Controls.Add( this.labelCheckStep4 );
			this.wizardPageUpgrade.Controls.Add( this.label11 );
			this.wizardPageUpgrade.Controls.Add( this.labelCheckStep2 );
			this.wizardPageUpgrade.Controls.Add( this.label10 );
			this.wizardPageUpgrade.Controls.Add( this.labelCheckStep3 );
			this.wizardPageUpgrade.Controls.Add( this.labelCheckStep1 );
			this.wizardPageUpgrade.Controls.Add( this.label14 );
			this.wizardPageUpgrade.Controls.Add( this.label15 );
			this.wizardPageUpgrade.Location = new System.Drawing.Point( 7, 82 );
			this.wizardPageUpgrade.Name = "wizardPageUpgrade";
			this.wizardPageUpgrade.NextButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
			this.wizardPageUpgrade.PageDescription = "< Wizard step description >";
			this.wizardPageUpgrade.PageHeaderImage = global::UpgradeFirmware.Properties.Resources.download;
			this.wizardPageUpgrade.PageTitle = "Performing Update";
			this.wizardPageUpgrade.Size = new System.Drawing.Size( 509, 127 );
			this.wizardPageUpgrade.TabIndex = 13;
			this.wizardPageUpgrade.FinishButtonClick += new System.ComponentModel.CancelEventHandler( this.wizardPageUpgrade_FinishButtonClick );
			this.wizardPageUpgrade.AfterPageDisplayed += new DevComponents.DotNetBar.WizardPageChangeEventHandler( this.wizardPageUpgrade_AfterPageDisplayed );
			// 
			// labelCheckStep5
			// 
			this.labelCheckStep5.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.labelCheckStep5.Image = ( ( System.Drawing.Image )( resources.GetObject( "labelCheckStep5.Image" ) ) );
			this.labelCheckStep5.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelCheckStep5.Location = new System.Drawing.Point( 262, 94 );
			this.labelCheckStep5.Name = "labelCheckStep5";
			this.labelCheckStep5.Size = new System.Drawing.Size( 176, 23 );
			this.labelCheckStep5.TabIndex = 29;
			this.labelCheckStep5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.label12.Location = new System.Drawing.Point( 107, 71 );
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size( 144, 23 );
			this.label12.TabIndex = 28;
			this.label12.Text = "Updating Firmware";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// progressBar2
			// 
			this.progressBar2.Location = new System.Drawing.Point( 262, 71 );
			this.progressBar2.Name = "progressBar2";
			this.progressBar2.Size = new System.Drawing.Size( 176, 23 );
			this.progressBar2.TabIndex = 27;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point( 262, 47 );
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size( 176, 23 );
			this.progressBar1.TabIndex = 26;
			// 
			// labelCheckStep4
			// 
			this.labelCheckStep4.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.labelCheckStep4.Image = ( ( System.Drawing.Image )( resources.GetObject( "labelCheckStep4.Image" ) ) );
			this.labelCheckStep4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelCheckStep4.Location = new System.Drawing.Point( 262, 71 );
			this.labelCheckStep4.Name = "labelCheckStep4";
			this.labelCheckStep4.Size = new System.Drawing.Size( 176, 23 );
			this.labelCheckStep4.TabIndex = 25;
			this.labelCheckStep4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.label11.Location = new System.Drawing.Point( 107, 94 );
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size( 144, 23 );
			this.label11.TabIndex = 24;
			this.label11.Text = "Verifying Firmware";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelCheckStep2
			// 
			this.labelCheckStep2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.labelCheckStep2.Image = ( ( System.Drawing.Image )( resources.GetObject( "labelCheckStep2.Image" ) ) );
			this.labelCheckStep2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelCheckStep2.Location = new System.Drawing.Point( 262, 25 );
			this.labelCheckStep2.Name = "labelCheckStep2";
			this.labelCheckStep2.Size = new System.Drawing.Size( 176, 23 );
			this.labelCheckStep2.TabIndex = 23;
			this.labelCheckStep2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.label10.Location = new System.Drawing.Point( 107, 25 );
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size( 144, 23 );
			this.label10.TabIndex = 22;
			this.label10.Text = "Instrument Connection";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelCheckStep3
			// 
			this.labelCheckStep3.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.labelCheckStep3.Image = ( ( System.Drawing.Image )( resources.GetObject( "labelCheckStep3.Image" ) ) );
			this.labelCheckStep3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelCheckStep3.Location = new System.Drawing.Point( 262, 47 );
			this.labelCheckStep3.Name = "labelCheckStep3";
			this.labelCheckStep3.Size = new System.Drawing.Size( 176, 23 );
			this.labelCheckStep3.TabIndex = 21;
			this.labelCheckStep3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelCheckStep1
			// 
			this.labelCheckStep1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.labelCheckStep1.Image = ( ( System.Drawing.Image )( resources.GetObject( "labelCheckStep1.Image" ) ) );
			this.labelCheckStep1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelCheckStep1.Location = new System.Drawing.Point( 262, 2 );
			this.labelCheckStep1.Name = "labelCheckStep1";
			this.labelCheckStep1.Size = new System.Drawing.Size( 176, 23 );
			this.labelCheckStep1.TabIndex = 20;
			this.labelCheckStep1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.label14.Location = new System.Drawing.Point( 107, 47 );
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size( 144, 23 );
			this.label14.TabIndex = 19;
			this.label14.Text = "Backing Up Instrument";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label15
			// 
			this.label15.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.label15.Location = new System.Drawing.Point( 107, 2 );
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size( 144, 23 );
			this.label15.TabIndex = 18;
			this.label15.Text = "Communication";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// backgroundWorker
			// 
			this.backgroundWorker.WorkerReportsProgress = true;
			this.backgroundWorker.WorkerSupportsCancellation = true;
			this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler( this.backgroundWorker1_DoWork );
			this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler( this.backgroundWorker1_RunWorkerCompleted );
			this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler( this.backgroundWorker1_ProgressChanged );
			// 
			// openFileDialogInstrument
			// 
			this.openFileDialogInstrument.Filter = "Instrument Files|*.exe";
			this.openFileDialogInstrument.RestoreDirectory = true;
			this.openFileDialogInstrument.Title = "Select Instrument File";
			// 
			// openFileDialogOS
			// 
			this.openFileDialogOS.DefaultExt = "bin";
			this.openFileDialogOS.Filter = "Instrument OS Files|nk.bin";
			this.openFileDialogOS.RestoreDirectory = true;
			this.openFileDialogOS.Title = "Select Instrument OS File";
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 523, 267 );
			this.Controls.Add( this.wizard1 );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Zenritro API Instrument Upgrade Utility";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler( this.MainForm_HelpButtonClicked );
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.MainForm_FormClosing );
			this.wizard1.ResumeLayout( false );
			this.wizardPageWelcome.ResumeLayout( false );
			this.wizardPageSelectOption.ResumeLayout( false );
			this.wizardPageSelectOption.PerformLayout();
			this.wizardPageOSLocation.ResumeLayout( false );
			this.wizardPageOSLocation.PerformLayout();
			this.wizardPageFolderLocation.ResumeLayout( false );
			this.wizardPageFolderLocation.PerformLayout();
			this.wizardPageTarget.ResumeLayout( false );
			this.wizardPageTarget.PerformLayout();
			this.wizardPageFileInfo.ResumeLayout( false );
			this.wizardPageFileInfo.PerformLayout();
			this.wizardPageConfirm.ResumeLayout( false );
			this.wizardPageUpgrade.ResumeLayout( false );
			this.ResumeLayout( false );
		}
		#endregion

		private DevComponents.DotNetBar.Wizard wizard1;
		private DevComponents.DotNetBar.WizardPage wizardPageWelcome;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private DevComponents.DotNetBar.WizardPage wizardPageSelectOption;
		private System.Windows.Forms.RadioButton radioButtonOS;
		private System.Windows.Forms.RadioButton radioButtonFirmware;
		private DevComponents.DotNetBar.WizardPage wizardPageTarget;
		private DevComponents.DotNetBar.WizardPage wizardPageFolderLocation;
		private System.Windows.Forms.Button buttonFind;
		private System.Windows.Forms.TextBox textBoxInstrument;
		private IPAddressControl ipAddressControl1;
		private DevComponents.DotNetBar.WizardPage wizardPageOSLocation;
		private System.Windows.Forms.Button buttonFindOSFile;
		private System.Windows.Forms.TextBox textBoxOSFileLocation;
		private System.Windows.Forms.Label label4;
		private DevComponents.DotNetBar.WizardPage wizardPageConfirm;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private DevComponents.DotNetBar.WizardPage wizardPageUpgrade;
		private System.Windows.Forms.Label labelCheckStep4;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label labelCheckStep2;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label labelCheckStep3;
		private System.Windows.Forms.Label labelCheckStep1;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private BackgroundWorker backgroundWorker;
		private DevComponents.DotNetBar.WizardPage wizardPageFileInfo;
		private System.Windows.Forms.Label labelFileInfo;
		private System.Windows.Forms.OpenFileDialog openFileDialogInstrument;
		private System.Windows.Forms.OpenFileDialog openFileDialogOS;
		private ProgressBar progressBar1;
		private Label labelCheckStep5;
		private Label label12;
		private ProgressBar progressBar2;
		private ProgressBar progressBarRemote;
		private Label labelWait;
	}
}
