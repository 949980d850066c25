/*
 * Starts the add-in on a part through the Dialogs helpers and checks the main dialog's first state
 * and what it saves: its title and machine group list, the message for a part with no groups,
 * texts from the resource text file, the global fields kept by OK or Apply but not by Cancel, and
 * the Options dialog's four values. Tests about saving run the add-in twice and read back in the
 * second run what the first run kept.
 */
using System.IO;
using System.Windows.Forms;
using Mastercam;
using Xunit;

namespace PellefenTests
{
	public class StartTests : DialogTest
	{
		[Fact]
		public void RunOpensTheMainDialogWithThePartsMachineGroups()
		{
			string title = null;
			object[] groups = null;
			MC_RETURN result = Dialogs.Run(f =>
			{
				title = f.Text;
				ListBox list = Dialogs.Get<ListBox>(f, "listBoxOperations");
				groups = new object[list.Items.Count];
				list.Items.CopyTo(groups, 0);
				Dialogs.Click(f, "buttonCancel");
			});
			Assert.Equal(MC_RETURN.MC_NOERROR, result);
			Assert.Equal("PELLEFEN Mastercam Interface", title);
			// The group names come from the sample part that the host opens.
			Assert.Equal(new object[] { "Machine Group-1", "Machine Group-2", "Machine Group-3" }, groups);
		}

		[Fact]
		public void APartWithoutMachineGroupsIsToldAndTheDialogStillOpens()
		{
			string part = Path.Combine(WorkDir, "empty.part");
			// This part has a plane but no group line. A message box opens before the main dialog,
			// so the first step receives the message box.
			File.WriteAllText(part, "plane Top\n");
			string message = null;
			int groups = -1;
			MC_RETURN result = Dialogs.RunOn(part,
				m =>
				{
					// The text is read from a private field of the message form. Closing the form
					// makes the main dialog the top form for the next step.
					message = Dialogs.Get<string>(m, "msgbox_text");
					m.Close();
				},
				f =>
				{
					groups = Dialogs.Get<ListBox>(f, "listBoxOperations").Items.Count;
					Dialogs.Click(f, "buttonCancel");
				});
			Assert.Equal(MC_RETURN.MC_NOERROR, result);
			Assert.Equal("The part has no machine groups.", message);
			Assert.Equal(0, groups);
		}

		[Fact]
		public void ResourceFileTextReplacesTheDefault()
		{
			// Each line is a key, a colon and the text. A key left out of the file, such as the
			// Cancel button here, keeps its built-in text.
			File.WriteAllText(TextFile, "mcDialogTitle:Interface PELLEFEN\nmcOK:Valider\n");
			string[] texts = null;
			Dialogs.Run(f =>
			{
				texts = new[] { f.Text, Dialogs.Text(f, "buttonOK"), Dialogs.Text(f, "buttonCancel") };
				Dialogs.Click(f, "buttonCancel");
			});
			Assert.Equal(new[] { "Interface PELLEFEN", "Valider", "Cancel" }, texts);
		}

		/// <summary>
		/// Starts a fresh run, reads the four global values in the order the tests assert them, and
		/// cancels so that nothing more is saved.
		/// </summary>
		string[] ShownGlobals()
		{
			string[] shown = null;
			Dialogs.Run(f =>
			{
				shown = new[] { Dialogs.Text(f, "textBoxOutputDirectory"), Dialogs.Text(f, "textBoxFilename"),
					Dialogs.Text(f, "textBoxProjectTemplate"), Dialogs.Get<CheckBox>(f, "checkBoxRetainSetups").Checked.ToString() };
				Dialogs.Click(f, "buttonCancel");
			});
			return shown;
		}

		[Fact]
		public void GlobalSettingsKeptWithOkAreShownOnTheNextRun()
		{
			Dialogs.Run(f =>
			{
				Dialogs.Set(f, "textBoxOutputDirectory", WorkDir);
				Dialogs.Set(f, "textBoxFilename", "bracket");
				Dialogs.Set(f, "textBoxProjectTemplate", "shop.VCProject");
				Dialogs.Get<CheckBox>(f, "checkBoxRetainSetups").Checked = true;
				Dialogs.Click(f, "buttonOK");
			});
			Assert.Equal(new[] { WorkDir, "bracket", "shop.VCProject", "True" }, ShownGlobals());
		}

		[Fact]
		public void ApplySavesAndCancelDoesNot()
		{
			Dialogs.Run(
				f =>
				{
					Dialogs.Set(f, "textBoxFilename", "applied");
					// Apply leaves the dialog open, so the next step acts on the same form once
					// the click has run.
					Dialogs.Click(f, "buttonApply");
				},
				f =>
				{
					Dialogs.Set(f, "textBoxFilename", "cancelled");
					Dialogs.Set(f, "textBoxOutputDirectory", WorkDir);
					Dialogs.Click(f, "buttonCancel");
				});
			// Only the applied file name was kept. The later edits are gone, and the directory,
			// template and RetainSetups show their empty and False defaults.
			Assert.Equal(new[] { "", "applied", "", "False" }, ShownGlobals());
		}

		static string[] Options(Form o)
		{
			return new[] { Dialogs.Get<RadioButton>(o, "radioButtonBatch").Checked.ToString(),
				Dialogs.Get<RadioButton>(o, "radioButtonFastMill").Checked.ToString(),
				Dialogs.Get<RadioButton>(o, "radioButtonSelectedOperations").Checked.ToString(),
				Dialogs.Get<CheckBox>(o, "checkBoxOpsInSingleSetup").Checked.ToString() };
		}

		[Fact]
		public void OptionsOkKeepsItsFourValuesAndCancelDoesNot()
		{
			string[] before = null, shown = null;
			Dialogs.Run(
				f => Dialogs.Click(f, "buttonOptions"),
				o =>
				{
					before = Options(o);
					Dialogs.Get<RadioButton>(o, "radioButtonBatch").Checked = true;
					Dialogs.Get<RadioButton>(o, "radioButtonFastMill").Checked = true;
					Dialogs.Get<RadioButton>(o, "radioButtonSelectedOperations").Checked = true;
					Dialogs.Get<CheckBox>(o, "checkBoxOpsInSingleSetup").Checked = true;
					Dialogs.Click(o, "buttonOK");
				},
				f => Dialogs.Click(f, "buttonOptions"),
				o =>
				{
					// Checks the other button of two radio pairs before Cancel; the next run shows
					// that this change was discarded.
					Dialogs.Get<RadioButton>(o, "radioButtonInteractive").Checked = true;
					Dialogs.Get<RadioButton>(o, "radioButtonStandard").Checked = true;
					Dialogs.Click(o, "buttonCancel");
				},
				f => Dialogs.Click(f, "buttonOK"));
			Dialogs.Run(
				f => Dialogs.Click(f, "buttonOptions"),
				o =>
				{
					shown = Options(o);
					Dialogs.Click(o, "buttonCancel");
				},
				f => Dialogs.Click(f, "buttonCancel"));
			Assert.Equal(new[] { "False", "False", "False", "False" }, before);
			Assert.Equal(new[] { "True", "True", "True", "True" }, shown);
		}
	}
}
