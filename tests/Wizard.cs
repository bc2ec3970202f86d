/*
 * Lets tests drive MainForm's wizard on one shared STA thread that runs queued actions in order.
 * Run queues the setup, which shows the form, starts a 100 ms timer that calls Answer, and
 * registers the wizard as a trace listener. Run then blocks the caller until the test ends and
 * rethrows its failure. Click, WaitFor and Upgrade pump messages with Application.DoEvents, so
 * timer ticks and worker reports are handled while a test waits. Get and Call reach MainForm's
 * private fields and methods by reflection.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using UpgradeFirmware;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Runs MainForm as the program does, on a thread of its own with a message loop. Modal
	/// dialogs are recorded as "caption: text" and answered: a file dialog opens the file set on
	/// it beforehand, any other is closed with OK.
	/// </summary>
	public sealed class Wizard : TraceListener
	{
		public readonly MainForm Form = new MainForm();
		public readonly List<string> Dialogs = new List<string>();
		public readonly List<string> Traced = new List<string>();
		/// <summary>
		/// Holds the dialogs already logged, so each showing is recorded and answered once; hidden
		/// ones are dropped on each tick, so a reused dialog counts again when shown anew.
		/// </summary>
		private readonly HashSet<Form> answered = new HashSet<Form>();

		// Mono's WinForms posts every BackgroundWorker report to the first UI thread, so all runs
		// share one.
		private static readonly BlockingCollection<Action> uiWork = StartUiThread();

		private static BlockingCollection<Action> StartUiThread()
		{
			BlockingCollection<Action> work = new BlockingCollection<Action>();
			Thread thread = new Thread(() =>
			{
				// Runs queued actions one at a time; as a background thread it does not keep the
				// process alive.
				foreach (Action action in work.GetConsumingEnumerable())
				{
					action();
				}
			});
			thread.IsBackground = true;
			// STA is required for WinForms controls and common dialogs created on this thread.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			return work;
		}

		public static void Run(Action<Wizard> test)
		{
			Exception failure = null;
			using (ManualResetEventSlim done = new ManualResetEventSlim())
			{
				uiWork.Add(() =>
				{
					Wizard wizard = new Wizard();
					System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
					// The timer ticks only while messages are pumped, by DoEvents or by a modal
					// dialog's own loop, which is how an open dialog gets answered.
					answer.Tick += delegate { wizard.Answer(); };
					answer.Start();
					Trace.Listeners.Add(wizard);
					try
					{
						wizard.Form.Show();
						test(wizard);
					}
					catch (Exception ex)
					{
						// Kept so it can be rethrown on the caller's thread after the cleanup
						// below, which runs whether or not the test failed.
						failure = ex;
					}
					Trace.Listeners.Remove(wizard);
					answer.Stop();
					wizard.Form.Dispose();
					done.Set();
				});
				done.Wait();
			}
			if (failure != null)
			{
				// Rethrows with the test's original stack trace instead of wrapping it.
				ExceptionDispatchInfo.Capture(failure).Throw();
			}
		}

		private void Answer()
		{
			answered.RemoveWhere(dialog => !dialog.Visible);
			// Copies OpenForms first because closing a dialog changes that collection during the
			// loop.
			foreach (Form dialog in new ArrayList(Application.OpenForms))
			{
				if (dialog == Form || !dialog.Visible || !answered.Add(dialog))
				{
					continue;
				}
				// Dialog types with a private field of this name give their message text; any
				// other dialog logs an empty text.
				FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				Dialogs.Add(dialog.Text + ": " + (text == null ? "" : text.GetValue(dialog)));
				Button open = Find<Button>(dialog, "Open");
				if (open != null)
				{
					open.PerformClick();
				}
				else
				{
					dialog.DialogResult = DialogResult.OK;
					dialog.Close();
				}
			}
		}

		private static T Find<T>(Control parent, string text) where T : Control
		{
			foreach (Control child in parent.Controls)
			{
				// Depth-first: a visible control matching both type and text wins, else its
				// children are searched.
				T found = (child is T && child.Text == text && child.Visible) ? (T)child : Find<T>(child, text);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public T Get<T>(string field)
		{
			return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		public object Call(string method, params object[] arguments)
		{
			return typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, arguments);
		}

		public string Text(string control)
		{
			return Get<Control>(control).Text;
		}

		public void Type(string control, string text)
		{
			Get<Control>(control).Text = text;
		}

		/// <summary>
		/// Clicks a wizard button (Next, Back, Finish, Cancel) when it is shown and enabled.
		/// </summary>
		public bool Click(string button)
		{
			// Maps short names to the wizard's captions, e.g. "Next" to "Next >" and "Back" to "<
			// Back".
			Button found = Find<Button>(Form, button == "Next" ? "Next >" : button == "Back" ? "< Back" : button);
			if (found == null || !found.Enabled)
			{
				return false;
			}
			found.PerformClick();
			Application.DoEvents();
			return true;
		}

		/// <summary>
		/// The name of the wizard page on show.
		/// </summary>
		public string Page
		{
			get
			{
				// Single throws unless exactly one page is visible.
				return Get<Control>("wizard1").Controls.OfType<DevComponents.DotNetBar.WizardPage>().Single(page => page.Visible).Name;
			}
		}

		public void WaitFor(Func<bool> condition)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!condition())
			{
				// Fails the test after 60 seconds; each round pumps messages and then sleeps 20
				// ms.
				Assert.True(clock.Elapsed.TotalSeconds < 60, "Timed out.");
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		/// <summary>
		/// Runs the upgrade page and waits for the worker's closing message.
		/// </summary>
		public string Upgrade(Action whileRunning = null)
		{
			while (Page != "wizardPageUpgrade")
			{
				// Fails at once if Next is disabled, rather than looping forever on that page.
				Assert.True(Click("Next"), "Next is disabled on " + Page);
			}
			if (whileRunning != null)
			{
				whileRunning();
			}
			// Needs both the worker stopped and at least one recorded dialog; the newest dialog is
			// returned.
			WaitFor(() => !Get<System.ComponentModel.BackgroundWorker>("backgroundWorker").IsBusy && Dialogs.Count > 0);
			return Dialogs.Last();
		}

		public string[] Steps()
		{
			// Reads labels 1 to 5; a label showing an image with text "X" gives "image X".
			return Enumerable.Range(1, 5).Select(step => (Get<Label>("labelCheckStep" + step).Image == null ? "" : "image ") + Text("labelCheckStep" + step)).ToArray();
		}

		/// <summary>
		/// Compiles an application whose version resource has the given company and version.
		/// </summary>
		public static string BuildApplication(string path, string company, string version)
		{
			// The version string feeds both the description after "PN:" and AssemblyVersion, so it
			// must be a valid assembly version for the compile to succeed.
			string source = "using System.Reflection;\n[assembly: AssemblyCompany(\"" + company + "\")]\n[assembly: AssemblyTitle(\"Instrument Application\")]\n[assembly: AssemblyProduct(\"Analyzer\")]\n[assembly: AssemblyDescription(\"Model T PN:" + version + " rev\")]\n[assembly: AssemblyVersion(\"" + version + "\")]\nclass Program { static void Main() { } }";
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { GenerateExecutable = true, OutputAssembly = path }, source);
			// Any compiler error fails the test.
			Assert.Empty(results.Errors);
			return path;
		}

		public override void Write(string message)
		{
		}

		public override void WriteLine(string message)
		{
			// Only WriteLine messages are recorded; Write above drops its text.
			Traced.Add(message);
		}
	}
}
