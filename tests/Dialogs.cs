using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Mastercam;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PellefenTests
{
	// Runs the add-in as the Mastercam stand-in runs it, and acts on its modal
	// dialogs from a timer: each step gets the dialog on top.
	static class Dialogs
	{
		public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
		public static readonly string SamplePart = Path.Combine(Root, "stubs", "Mastercam", "sample.part");

		public static MC_RETURN Run(params Action<Form>[] steps)
		{
			return RunOn(SamplePart, steps);
		}

		public static MC_RETURN RunOn(string part, params Action<Form>[] steps)
		{
			Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
			Exception failure = null;
			// Counts ticks after the last step. At 50 ms a tick, a dialog still open after 40
			// ticks (about 2 s) fails the run.
			int idle = 0;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				Form top = Top();
				if (top == null)
					return;
				// Stopped while a step runs, so a step that pumps messages can't start the next
				// step inside itself.
				timer.Stop();
				try
				{
					// After a failure each dialog that comes up is closed, so RunAddIn can return
					// and the failure be rethrown.
					if (failure != null)
					{
						top.Close();
						top.Dispose();
					}
					else if (queue.Count > 0)
						queue.Dequeue()(top);
					else if (++idle > 40)
						throw new InvalidOperationException("dialog left open: " + top.Text);
				}
				catch (Exception e)
				{
					failure = e;
				}
				timer.Start();
			};
			timer.Start();
			MC_RETURN result = Host.RunAddIn(part, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PELLEFEN.dll"));
			timer.Dispose();
			if (failure != null)
				throw new Exception("step failed", failure);
			// Every step must have found a dialog to act on.
			Assert.Empty(queue);
			return result;
		}

		static Form Top()
		{
			// OpenForms keeps forms in the order they opened, so the last visible one is taken as
			// the dialog on top.
			for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
				if (Application.OpenForms[i].Visible)
					return Application.OpenForms[i];
			return null;
		}

		public static T Get<T>(Form form, string name)
		{
			// Reads a private instance field by name. An unknown name gives a null FieldInfo and
			// so a NullReferenceException.
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		public static string Text(Form form, string name)
		{
			return Get<Control>(form, name).Text;
		}

		public static void Set(Form form, string name, string text)
		{
			Get<Control>(form, name).Text = text;
		}

		// chooses one machine group in the Operations list, as a click does
		public static void Choose(Form form, int index)
		{
			ListBox list = Get<ListBox>(form, "listBoxOperations");
			list.ClearSelected();
			list.SetSelected(index, true);
		}

		// clicks after the step returns, so that a dialog the click opens doesn't hold up the timer
		public static void Click(Form form, string name)
		{
			Button button = Get<Button>(form, name);
			form.BeginInvoke((MethodInvoker)delegate { button.PerformClick(); });
		}
	}

	// Each test starts with no saved settings or texts and a working directory of its own.
	public abstract class DialogTest : IDisposable
	{
		protected readonly string WorkDir = Path.Combine(Path.GetTempPath(), "pellefen-test-" + Guid.NewGuid().ToString("N"));
		protected readonly string TextFile = Path.Combine(Application.StartupPath, "PellefenSupport.txt");
		readonly string settingsFile = Path.Combine(Application.StartupPath, "PellefenSupport.ini");

		protected DialogTest()
		{
			File.Delete(TextFile);
			File.Delete(settingsFile);
			Directory.CreateDirectory(WorkDir);
		}

		public void Dispose()
		{
			File.Delete(TextFile);
			File.Delete(settingsFile);
			Directory.Delete(WorkDir, true);
		}
	}
}
