using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PellefenTests
{
	public class OutputTests : DialogTest
	{
		string Project { get { return Path.Combine(WorkDir, "bracket.VCProject"); } }

		/// <summary>
		/// Path of a 1-based group's NCI file, e.g. group 2 gives "bracket_Machine Group-2.nci" in
		/// WorkDir.
		/// </summary>
		string Nci(int group)
		{
			return Path.Combine(WorkDir, "bracket_Machine Group-" + group + ".nci");
		}

		void Globals(Form f)
		{
			Dialogs.Set(f, "textBoxOutputDirectory", WorkDir);
			Dialogs.Set(f, "textBoxFilename", "bracket");
		}

		/// <summary>
		/// Adds to the selection without clearing it, unlike Dialogs.Choose.
		/// </summary>
		static void ChooseAlso(Form f, int index)
		{
			Dialogs.Get<ListBox>(f, "listBoxOperations").SetSelected(index, true);
		}

		/// <summary>
		/// Builds the step for the Options dialog: checks the named radio buttons, sets the
		/// single-setup box and saves with OK.
		/// </summary>
		static Action<Form> Options(bool singleSetup, params string[] radioButtons)
		{
			return o =>
			{
				foreach (string name in radioButtons)
					Dialogs.Get<RadioButton>(o, name).Checked = true;
				Dialogs.Get<CheckBox>(o, "checkBoxOpsInSingleSetup").Checked = singleSetup;
				Dialogs.Click(o, "buttonOK");
			};
		}

		[Fact]
		public void OutputFilesWritesASetupWithItsSettingsForEachChosenGroup()
		{
			Dialogs.Run(
				f =>
				{
					Globals(f);
					Dialogs.Set(f, "textBoxSetupTemplate", "mill.usr");
					Dialogs.Get<CheckBox>(f, "checkBoxUseTools").Checked = true;
					Dialogs.Set(f, "textBoxStockSTLFile", "stock.stl");
					Dialogs.Set(f, "textBoxPartSTLFile", "part.stl");
					Dialogs.Set(f, "textBoxFixtureSTLFile", "vise.stl");
					Dialogs.Set(f, "textBoxStockDeltaX", "1");
					Dialogs.Set(f, "textBoxStockDeltaY", "2");
					Dialogs.Set(f, "textBoxStockDeltaZ", "0.5");
					Dialogs.Set(f, "comboBoxAttachComponentName", "Fixture");
					Dialogs.Set(f, "comboBoxTableName", "Work Offsets");
					Dialogs.Set(f, "textBoxRegisterNum", "54");
					Dialogs.Set(f, "comboBoxProgramZeroFrom", "Spindle");
					Dialogs.Set(f, "comboBoxProgramZeroTo", "G54");
					Dialogs.Get<RadioButton>(f, "radioButtonGCode").Checked = true;
					Dialogs.Get<ListBox>(f, "listBoxNCProgramFiles").Items.AddRange(new object[] { "op10.nc", "op20.nc" });
					Dialogs.Choose(f, 1);
					// Group 2 keeps NCI and sets table None and register 1. Neither appears in its
					// setup, and it gets no usetools or useviews line.
					Dialogs.Set(f, "comboBoxTableName", "None");
					Dialogs.Set(f, "textBoxRegisterNum", "1");
					Dialogs.Set(f, "textBoxStockSTLFile", "stock2.stl");
					// Groups are chosen 1 then 0, yet setups are written in group order.
					ChooseAlso(f, 0);
					Dialogs.Click(f, "buttonOutputFiles");
				},
				f => Dialogs.Click(f, "buttonCancel"));
			Assert.Equal("cutmode Standard\nsetup Machine Group-1\ntemplate mill.usr\nusetools 1\nuseviews 0\nstock stock.stl\npart part.stl\n"
				+ "fixture vise.stl\nstockdeltax 1\nstockdeltay 2\nstockdeltaz 0.5\nattach Fixture\ntable Work Offsets\nregister 54\n"
				+ "programzerofrom Spindle\nprogramzeroto G54\nncprogram op10.nc\nncprogram op20.nc\n"
				+ "setup Machine Group-2\nstock stock2.stl\nnci " + Nci(2) + "\n", File.ReadAllText(Project));
			Assert.Equal("Drilling\nChamfer\n", File.ReadAllText(Nci(2)));
		}

		[Fact]
		public void SelectedOperationsInASingleSetup()
		{
			Dialogs.Run(
				f => Dialogs.Click(f, "buttonOptions"),
				Options(true, "radioButtonFastMill", "radioButtonSelectedOperations"),
				f =>
				{
					Globals(f);
					// With a single setup, all chosen groups share one setup named after the
					// first, and each adds an nci line. Under Selected Operations, group 3's file
					// is empty.
					ChooseAlso(f, 2);
					Dialogs.Click(f, "buttonOutputFiles");
				},
				f => Dialogs.Click(f, "buttonCancel"));
			Assert.Equal("cutmode FastMill\nsetup Machine Group-1\ntable Program Zero\nnci " + Nci(1) + "\nnci " + Nci(3) + "\n", File.ReadAllText(Project));
			Assert.Equal("Pocket roughing\nContour finishing\n", File.ReadAllText(Nci(1)));
			Assert.Equal("", File.ReadAllText(Nci(3)));
		}

		[Fact]
		public void ProjectTemplateComesFirstWithItsSetupsOnlyWhenRetained()
		{
			string template = Path.Combine(WorkDir, "shop.VCProject");
			File.WriteAllText(template, "units mm\nsetup Old\nstock old.stl\n");
			string[] written = new string[2];
			Dialogs.Run(
				f =>
				{
					Globals(f);
					Dialogs.Set(f, "textBoxProjectTemplate", template);
					Dialogs.Get<RadioButton>(f, "radioButtonGCode").Checked = true;
					Dialogs.Click(f, "buttonOutputFiles");
				},
				f =>
				{
					written[0] = File.ReadAllText(Project);
					// Without Retain Setups only the template lines before its first setup are
					// kept; with it, the whole template comes first. Each output replaces the
					// project file rather than appending.
					Dialogs.Get<CheckBox>(f, "checkBoxRetainSetups").Checked = true;
					Dialogs.Click(f, "buttonOutputFiles");
				},
				f =>
				{
					written[1] = File.ReadAllText(Project);
					Dialogs.Click(f, "buttonCancel");
				});
			string setup = "cutmode Standard\nsetup Machine Group-1\ntable Program Zero\n";
			Assert.Equal(new[] { "units mm\n" + setup, "units mm\nsetup Old\nstock old.stl\n" + setup }, written);
		}

		[Fact]
		public void OutputFilesShowsWhyItCannotWrite()
		{
			string[] messages = new string[3];
			Action<Form> message = null;
			int shown = 0;
			// One step serves every message box: it reads the box's msgbox_text field and closes
			// it. shown counts the boxes in order.
			message = m =>
			{
				messages[shown++] = Dialogs.Get<string>(m, "msgbox_text");
				m.Close();
			};
			Dialogs.Run(
				f =>
				{
					Dialogs.Set(f, "textBoxOutputDirectory", Path.Combine(WorkDir, "missing"));
					Dialogs.Set(f, "textBoxFilename", "bracket");
					Dialogs.Click(f, "buttonOutputFiles");
				},
				message,
				f =>
				{
					Dialogs.Set(f, "textBoxProjectTemplate", Path.Combine(WorkDir, "none.VCProject"));
					Dialogs.Click(f, "buttonOutputFiles");
				},
				message,
				f =>
				{
					Dialogs.Get<ListBox>(f, "listBoxOperations").ClearSelected();
					Dialogs.Click(f, "buttonOutputFiles");
				},
				message,
				f => Dialogs.Click(f, "buttonCancel"));
			Assert.Equal(new[] { "Can't write the file " + Path.Combine(WorkDir, "missing", "bracket.VCProject"),
				"Can't read the project template " + Path.Combine(WorkDir, "none.VCProject"),
				"Choose the machine groups to output in the Operations list." }, messages);
		}

		[Fact]
		public void RunPellefenStartsItOnTheProjectInBatchMode()
		{
			Environment.SetEnvironmentVariable("PELLEFEN_HOME", Path.Combine(Dialogs.Root, "stubs", "pellefen"));
			Dialogs.Run(
				f => Dialogs.Click(f, "buttonOptions"),
				Options(false, "radioButtonBatch"),
				f =>
				{
					Globals(f);
					Dialogs.Set(f, "textBoxStockSTLFile", "nowhere.stl");
					Dialogs.Click(f, "buttonOutputFiles");
					Dialogs.Click(f, "buttonRunPellefen");
				},
				f => Dialogs.Click(f, "buttonCancel"));
			string log = Path.Combine(WorkDir, "bracket.log");
			// Batch mode is passed on, and the missing stock file is logged without stopping the
			// run.
			string expected = "mode batch\nproject " + Project + "\nsetup Machine Group-1\nmodel stock nowhere.stl\nmissing nowhere.stl\nncprogram " + Nci(1) + "\n";
			// PELLEFEN runs on its own, so the log is polled up to 100 times at 100 ms, about 10
			// s, until it matches.
			for (int i = 0; i < 100 && !(File.Exists(log) && File.ReadAllText(log) == expected); i++)
				Thread.Sleep(100);
			Assert.Equal(expected, File.ReadAllText(log));
		}
	}
}
