/*
 * Drives the upgrade wizard end to end through the Wizard helper, against the shared FTP server
 * that plays the instrument. Each test seeds files on the instrument's disk and in its own local
 * temporary folder, then walks the pages by clicking and typing. It then checks the page shown,
 * dialog and label texts, progress steps, traced FTP commands and the files left on both sides.
 * The instrument's disk and server outlive each test, so tests that change the password or plant a
 * link restore them in finally blocks.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using UpgradeFirmware;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Joins the shared server fixture. Tests in one collection do not run in parallel, which the
	/// single server on port 21 needs.
	/// </summary>
	[Collection("instrument")]
	public class WizardTests
	{
		private readonly Instrument instrument;
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own empty local folder.
		/// </summary>
		private readonly string local = Path.Combine(Path.GetTempPath(), "wizard-" + Guid.NewGuid().ToString("N"));

		public WizardTests(Instrument instrument)
		{
			this.instrument = instrument;
			Directory.CreateDirectory(local);
		}

		/// <summary>
		/// Places a built application with the given version at the instrument's Device.exe, which
		/// the tests read as the installed version, and returns its path.
		/// </summary>
		private string Installed(string version)
		{
			return Wizard.BuildApplication(instrument.PathOf("Hard Disk/Device/Device.exe"), "Zenritro API", version);
		}

		/// <summary>
		/// Goes from the welcome page to the target page for the firmware or the OS option, typing
		/// on each page as a user does.
		/// </summary>
		private static void ToTarget(Wizard wizard, bool firmware, string file)
		{
			wizard.Click("Next");
			wizard.Get<RadioButton>(firmware ? "radioButtonFirmware" : "radioButtonOS").Checked = true;
			wizard.Click("Next");
			wizard.Type(firmware ? "textBoxInstrument" : "textBoxOSFileLocation", file);
			// Next must succeed and land on the target page. The address is typed last, and the
			// following Next is left to the caller.
			Assert.True(wizard.Click("Next"));
			Assert.Equal("wizardPageTarget", wizard.Page);
			wizard.Type("ipAddressControl1", "127.0.0.1");
		}

		[Fact]
		public void StartShowsTheWelcomePageAndMakesBackup()
		{
			Wizard.Run(wizard =>
			{
				Assert.Equal("wizardPageWelcome", wizard.Page);
				// The title must end with the informational version of the assembly that holds
				// MainForm.
				Assert.EndsWith(" - Version: " + typeof(MainForm).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion, wizard.Form.Text);
				Assert.True(Directory.Exists(Path.Combine(Application.StartupPath, "Backup")));
			});
		}

		[Fact]
		public void OptionPageLeadsToTheChosenFilePage()
		{
			Wizard.Run(wizard =>
			{
				// Without changing the option, two clicks from the welcome page reach the
				// application file page.
				wizard.Click("Next");
				wizard.Click("Next");
				Assert.Equal("wizardPageFolderLocation", wizard.Page);
				wizard.Click("Back");
				Assert.Equal("wizardPageSelectOption", wizard.Page);
				wizard.Get<RadioButton>("radioButtonOS").Checked = true;
				wizard.Click("Next");
				Assert.Equal("wizardPageOSLocation", wizard.Page);
				wizard.Click("Back");
				Assert.Equal("wizardPageSelectOption", wizard.Page);
				wizard.Click("Next");
				wizard.Type("textBoxOSFileLocation", "nk.bin");
				wizard.Click("Next");
				Assert.Equal("wizardPageTarget", wizard.Page);
			});
		}

		[Fact]
		public void ApplicationFileMustBeAnInstrumentApplication()
		{
			string valid = Wizard.BuildApplication(Path.Combine(local, "valid.exe"), "Zenritro Advanced Pollution Instrumentation", "2.0.0.0");
			string other = Wizard.BuildApplication(Path.Combine(local, "other.exe"), "Someone Else", "2.0.0.0");
			Wizard.Run(wizard =>
			{
				wizard.Click("Next");
				wizard.Click("Next");
				wizard.Type("textBoxInstrument", "");
				// An empty path keeps the wizard on the file page.
				Assert.False(wizard.Click("Next"));
				wizard.Get<OpenFileDialog>("openFileDialogInstrument").InitialDirectory = local;
				wizard.Get<OpenFileDialog>("openFileDialogInstrument").FileName = other;
				// A file built under another name is refused: the box stays empty and the last
				// dialog explains why.
				wizard.Get<Button>("buttonFind").PerformClick();
				Assert.Equal("", wizard.Text("textBoxInstrument"));
				Assert.StartsWith("Invalid Update File: The file selected does not appear", wizard.Dialogs.Last());
				wizard.Get<OpenFileDialog>("openFileDialogInstrument").FileName = valid;
				wizard.Get<Button>("buttonFind").PerformClick();
				Assert.Equal(valid, wizard.Text("textBoxInstrument"));
				Assert.True(wizard.Click("Next"));
				// A path to a file that no longer exists is refused on the file info page.
				wizard.Click("Back");
				wizard.Type("textBoxInstrument", Path.Combine(local, "deleted.exe"));
				wizard.Click("Next");
				wizard.Type("ipAddressControl1", "127.0.0.1");
				wizard.Click("Next");
				Assert.Equal("Invalid File: The file is not a valid instrument upgrade file", wizard.Dialogs.Last());
			});
		}

		[Fact]
		public void OsImageIsTakenAsChosen()
		{
			Wizard.Run(wizard =>
			{
				wizard.Click("Next");
				wizard.Get<RadioButton>("radioButtonOS").Checked = true;
				wizard.Click("Next");
				wizard.Type("textBoxOSFileLocation", "");
				// As with the application path, an empty OS path is refused, and a file chosen in
				// the dialog fills the box unchanged.
				Assert.False(wizard.Click("Next"));
				File.WriteAllText(Path.Combine(local, "nk.bin"), "image");
				wizard.Get<OpenFileDialog>("openFileDialogOS").InitialDirectory = local;
				wizard.Get<OpenFileDialog>("openFileDialogOS").FileName = Path.Combine(local, "nk.bin");
				wizard.Get<Button>("buttonFindOSFile").PerformClick();
				Assert.Equal(Path.Combine(local, "nk.bin"), wizard.Text("textBoxOSFileLocation"));
				Assert.True(wizard.Click("Next"));
				Assert.Equal("wizardPageTarget", wizard.Page);
			});
		}

		[Fact]
		public void TargetNeedsSevenCharacters()
		{
			Wizard.Run(wizard =>
			{
				ToTarget(wizard, false, "nk.bin");
				wizard.Type("ipAddressControl1", "1.2.3.");
				Assert.False(wizard.Click("Next"));
				wizard.Type("ipAddressControl1", "1.2.3.4");
				Assert.True(wizard.Click("Next"));
			});
		}

		[Fact]
		public void FileInfoShowsInstalledAndNewVersions()
		{
			Installed("1.5.0.0");
			string update = Wizard.BuildApplication(Path.Combine(local, "update.exe"), "Zenritro API", "2.0.0.0");
			File.WriteAllText(Path.Combine(local, "nk.bin"), "image");
			Wizard.Run(wizard =>
			{
				ToTarget(wizard, true, update);
				wizard.Click("Next");
				Assert.Equal("You are about to update the instrument software from\r\n\r\nInstrument: Analyzer  Version: 1.5.0.0  PN:1.5.0.0\r\n\nTo\r\n\nInstrument: Analyzer  Version: 2.0.0.0  PN:2.0.0.0", wizard.Text("labelFileInfo"));
				// Reading the versions must leave no temp.exe in the startup folder.
				Assert.False(File.Exists(Path.Combine(Application.StartupPath, "temp.exe")));
				wizard.Click("Back");
				// With the server down, the installed version cannot be read. The finally block
				// restarts the server so later tests still find it even when the assertion fails.
				instrument.Stop();
				try
				{
					wizard.Click("Next");
					Assert.Contains("Unknown version", wizard.Text("labelFileInfo"));
				}
				finally
				{
					instrument.Start(Instrument.Password);
				}
			});
			Wizard.Run(wizard =>
			{
				ToTarget(wizard, false, Path.Combine(local, "nk.bin"));
				wizard.Click("Next");
				// Only the prefix is checked, since the file date follows the local file.
				Assert.StartsWith("You are about to update the instrument operating system with\r\n\r\nFilename : nk.bin\r\nFile Date : ", wizard.Text("labelFileInfo"));
			});
		}

		/// <summary>
		/// The backup folder of the instrument's address, emptied.
		/// </summary>
		private static string Backup()
		{
			// Deleting the old folder leaves only this test's backups, so the Single calls below
			// find exactly one match.
			string backup = Path.Combine(Application.StartupPath, "Backup", "127.0.0.1");
			if (Directory.Exists(backup))
			{
				Directory.Delete(backup, true);
			}
			return backup;
		}

		private string Image(string content)
		{
			// Seeds the instrument's current image with known text so the tests can tell
			// replacement and backup apart.
			File.WriteAllText(instrument.PathOf("Hard Disk/nk.bin"), "old image");
			string image = Path.Combine(local, "nk.bin");
			File.WriteAllText(image, content);
			return image;
		}

		[Fact]
		public void ApplicationUpgradeBacksUpUploadsVerifiesAndRenames()
		{
			byte[] installed = File.ReadAllBytes(Installed("1.5.0.0"));
			File.WriteAllText(instrument.PathOf("Hard Disk/config.bin"), "config");
			File.WriteAllText(instrument.PathOf("Hard Disk/Upgrade/update.exe"), "old");
			string update = Wizard.BuildApplication(Path.Combine(local, "update.exe"), "Zenritro API", "2.0.0.0");
			string backup = Backup();
			Wizard.Run(wizard =>
			{
				ToTarget(wizard, true, update);
				Assert.Equal("Instrument Upgrade Succceeded: The Instrument has been upgraded\nPlease restart the unit now", wizard.Upgrade());
				// The five progress steps must have shown these texts in this order.
				Assert.Equal(new[] { "image Communications Initialized", "image Successfully Connected", "image Backup Complete", "image Transfer Complete", "image File Verified" }, wizard.Steps());
			});
			// The new file ends up as update.exe with no update.tmp left behind. The backup folder
			// holds the installed application as Backup*.exe and the config as config*.bin.
			Assert.Equal(File.ReadAllBytes(update), File.ReadAllBytes(instrument.PathOf("Hard Disk/Upgrade/update.exe")));
			Assert.False(File.Exists(instrument.PathOf("Hard Disk/Upgrade/update.tmp")));
			Assert.Equal(installed, File.ReadAllBytes(Directory.GetFiles(backup, "Backup*.exe").Single()));
			Assert.Equal("config", File.ReadAllText(Directory.GetFiles(backup, "config*.bin").Single()));
		}

		[Fact]
		public void OsUpgradeBacksUpAndReplacesNkBin()
		{
			string image = Image("new image");
			string backup = Backup();
			Wizard.Run(wizard =>
			{
				ToTarget(wizard, false, image);
				Assert.StartsWith("Instrument Upgrade Succceeded", wizard.Upgrade());
			});
			Assert.Equal("new image", File.ReadAllText(instrument.PathOf("Hard Disk/nk.bin")));
			// The replaced image is kept in the backup folder as Nk*.bin.
			Assert.Equal("old image", File.ReadAllText(Directory.GetFiles(backup, "Nk*.bin").Single()));
		}

		[Fact]
		public void RefusedFtpuserRetriesAsAnonymous()
		{
			string image = Image("new image");
			// Restarting with another password makes the server refuse ftpuser, so success here
			// means the wizard logged in anonymously, as the trace shows. The finally block
			// restores the password for later tests.
			instrument.Start("another password");
			try
			{
				Wizard.Run(wizard =>
				{
					ToTarget(wizard, false, image);
					Assert.StartsWith("Instrument Upgrade Succceeded", wizard.Upgrade());
					Assert.Contains("USER anonymous", wizard.Traced);
				});
			}
			finally
			{
				instrument.Start(Instrument.Password);
			}
			Assert.Equal("new image", File.ReadAllText(instrument.PathOf("Hard Disk/nk.bin")));
		}

		[Fact]
		public void RefusedUploadCleansUpAndLogsOff()
		{
			File.WriteAllText(instrument.PathOf("Hard Disk/Upgrade/update.exe"), "old");
			// A link out of the instrument's disk makes it refuse update.tmp.
			Process.Start("ln", "-sfn /nonexistent/update.tmp \"" + instrument.PathOf("Hard Disk/Upgrade/update.tmp") + "\"").WaitForExit();
			string update = Wizard.BuildApplication(Path.Combine(local, "update.exe"), "Zenritro API", "2.0.0.0");
			try
			{
				Wizard.Run(wizard =>
				{
					ToTarget(wizard, true, update);
					// The refused upload fails with a 550 reply, steps four and five stay blank,
					// and QUIT in the trace shows the session was closed.
					Assert.StartsWith("Instrument Upgrade Failed: FTP protocol error. 550", wizard.Upgrade());
					Assert.Equal(new[] { "image Communications Initialized", "image Successfully Connected", "image Backup Complete", "image ", "image " }, wizard.Steps());
					Assert.Contains("QUIT", wizard.Traced);
				});
			}
			finally
			{
				// Removes the link so that later uploads to update.tmp succeed.
				File.Delete(instrument.PathOf("Hard Disk/Upgrade/update.tmp"));
			}
			// The old update.exe is gone after the failed upgrade.
			Assert.False(File.Exists(instrument.PathOf("Hard Disk/Upgrade/update.exe")));
		}

		[Fact]
		public void CancelStopsAtTheNextStepOrAbortsTheTransfer()
		{
			string image = Image("new image");
			Wizard.Run(wizard =>
			{
				ToTarget(wizard, false, image);
				Assert.Equal("Instrument Upgrade Utility: Operation was canceled", wizard.Upgrade(() =>
				{
					// Cancel is clicked once step two has text, and the upgrade then reports the
					// cancel.
					wizard.WaitFor(() => wizard.Text("labelCheckStep2") != "");
					wizard.Click("Cancel");
				}));
				// After a cancel, the Finish button closes the form.
				Assert.True(wizard.Click("Finish"));
				Assert.False(wizard.Form.Visible);
			});
			using (FileStream big = File.Create(image))
			{
				// A 200,000,000-byte image keeps the transfer running long enough for Cancel to
				// land while step four shows Transferring File.
				big.SetLength(200000000);
			}
			Wizard.Run(wizard =>
			{
				ToTarget(wizard, false, image);
				Assert.Equal("Instrument Upgrade Utility: Operation was canceled", wizard.Upgrade(() =>
				{
					wizard.WaitFor(() => wizard.Text("labelCheckStep4") == "Transferring File");
					wizard.Click("Cancel");
				}));
			});
			File.Delete(image);
			// The aborted transfer leaves no update.tmp and keeps the old nk.bin in place.
			Assert.False(File.Exists(instrument.PathOf("Hard Disk/update.tmp")));
			Assert.Equal("old image", File.ReadAllText(instrument.PathOf("Hard Disk/nk.bin")));
			Wizard.Run(wizard =>
			{
				// Cancel on the welcome page closes the form at once.
				Assert.True(wizard.Click("Cancel"));
				Assert.False(wizard.Form.Visible);
			});
		}

		[Fact]
		public void HelpButtonOpensTheAboutBox()
		{
			Wizard.Run(wizard =>
			{
				CancelEventArgs help = new CancelEventArgs();
				// The handler is called by name with fresh event args. It must set Cancel and show
				// exactly one dialog, the About box.
				wizard.Call("MainForm_HelpButtonClicked", wizard.Form, help);
				Assert.True(help.Cancel);
				Assert.StartsWith("About Zenritro API Instrument Upgrade Utility", wizard.Dialogs.Single());
			});
		}

		[Fact]
		public void ClosingSavesThePathsAndTheAddress()
		{
			Wizard.Run(wizard =>
			{
				wizard.Click("Next");
				wizard.Click("Next");
				wizard.Type("textBoxInstrument", "saved.exe");
				wizard.Click("Next");
				wizard.Type("ipAddressControl1", "10.1.2.3");
				// Going back twice returns to the option page, so the OS path is typed too before
				// the form closes.
				wizard.Click("Back");
				wizard.Click("Back");
				wizard.Get<RadioButton>("radioButtonOS").Checked = true;
				wizard.Click("Next");
				wizard.Type("textBoxOSFileLocation", "saved.bin");
				wizard.Form.Close();
			});
			((ApplicationSettingsBase)typeof(MainForm).Assembly.GetType("UpgradeFirmware.Properties.Settings").GetProperty("Default").GetValue(null)).Reload();
			Wizard.Run(wizard =>
			{
				Assert.Equal("saved.exe", wizard.Text("textBoxInstrument"));
				Assert.Equal("saved.bin", wizard.Text("textBoxOSFileLocation"));
				Assert.Equal("10.1.2.3", wizard.Text("ipAddressControl1"));
			});
		}
	}
}
