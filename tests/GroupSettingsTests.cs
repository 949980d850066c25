/*
 * Drives the main dialog through Dialogs timer steps to check what it keeps for each machine group
 * chosen in the Operations list: twelve text and combo fields, the check boxes and output radio
 * buttons, the lists a setup template fills, the model csys label and the NC program list. Each
 * step acts on the dialog and then chooses another group, so the next step sees what the dialog
 * shows after that switch. Values kept with OK are checked again in a second Run, which reads back
 * what the first run saved.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PellefenTests
{
	public class GroupSettingsTests : DialogTest
	{
		/// <summary>
		/// These are private field names read and written through reflection, so renaming a control
		/// in the dialog breaks these tests when they run, not when they compile.
		/// </summary>
		static readonly string[] Fields = { "textBoxSetupTemplate", "textBoxStockSTLFile", "textBoxPartSTLFile", "textBoxFixtureSTLFile",
			"textBoxStockDeltaX", "textBoxStockDeltaY", "textBoxStockDeltaZ", "comboBoxAttachComponentName",
			"comboBoxTableName", "textBoxRegisterNum", "comboBoxProgramZeroFrom", "comboBoxProgramZeroTo" };

		static void Fill(Form f, string tag, string table)
		{
			// Each field gets the tag plus the part of its name after the first 'x'. With tag "a",
			// textBoxSetupTemplate gets "atBoxSetupTemplate", since its first 'x' is in "textBox",
			// and comboBoxAttachComponentName gets "aAttachComponentName".
			foreach (string field in Fields)
				Dialogs.Set(f, field, tag + field.Substring(field.IndexOf('x') + 1));
			// This overwrites the value just set from the pattern, so Expected has to treat
			// comboBoxTableName the same way.
			Dialogs.Set(f, "comboBoxTableName", table);
			Dialogs.Get<CheckBox>(f, "checkBoxUseViews").Checked = true;
			// Tag "a" picks G-code output and any other tag picks NCI, so the two groups also
			// differ in their radio buttons.
			Dialogs.Get<RadioButton>(f, "radioButtonGCode").Checked = tag == "a";
			Dialogs.Get<RadioButton>(f, "radioButtonNCI").Checked = tag != "a";
		}

		static string Shown(Form f)
		{
			string shown = "";
			foreach (string field in Fields)
				shown += Dialogs.Text(f, field) + "|";
			// The field texts are joined with '|', followed by three booleans with no separator,
			// in the same order that Expected builds them.
			return shown + Dialogs.Get<CheckBox>(f, "checkBoxUseTools").Checked + Dialogs.Get<CheckBox>(f, "checkBoxUseViews").Checked
				+ Dialogs.Get<RadioButton>(f, "radioButtonNCI").Checked;
		}

		static string Expected(string tag, string table, bool nci)
		{
			string expected = "";
			foreach (string field in Fields)
				expected += (field == "comboBoxTableName" ? table : tag + field.Substring(field.IndexOf('x') + 1)) + "|";
			// Fill never sets UseTools and always checks UseViews, which gives the fixed
			// "FalseTrue" before the NCI flag.
			return expected + "FalseTrue" + nci;
		}

		[Fact]
		public void EachGroupShowsItsOwnSettingsWhenChosenAgainAndOnTheNextRun()
		{
			string[] shown = new string[4];
			// Group 0 is filled as "a" and group 1 as "b". Each Choose switches group, so the next
			// step reads the other group's values.
			Dialogs.Run(
				f => { Fill(f, "a", "Work Offsets"); Dialogs.Choose(f, 1); },
				f => { Fill(f, "b", "Fixture Table"); Dialogs.Choose(f, 0); },
				f => { shown[0] = Shown(f); Dialogs.Choose(f, 1); },
				f => { shown[1] = Shown(f); Dialogs.Click(f, "buttonOK"); });
			// The first step of this run sees group 0 before any Choose, showing what OK saved in
			// the run before.
			Dialogs.Run(
				f => { shown[2] = Shown(f); Dialogs.Choose(f, 1); },
				f => { shown[3] = Shown(f); Dialogs.Click(f, "buttonCancel"); });
			string a = Expected("a", "Work Offsets", false), b = Expected("b", "Fixture Table", true);
			Assert.Equal(new[] { a, b, a, b }, shown);
		}

		static string Items(Form f, string name)
		{
			ComboBox box = Dialogs.Get<ComboBox>(f, name);
			string items = "";
			foreach (object item in box.Items)
				items += item + ";";
			return items;
		}

		static string Lists(Form f)
		{
			return Items(f, "comboBoxProgramZeroFrom") + Items(f, "comboBoxAttachComponentName") + Items(f, "comboBoxProgramZeroTo");
		}

		[Fact]
		public void SetupTemplateFillsTheListsAndEnablesUseToolsAndViews()
		{
			string template = Path.Combine(WorkDir, "mill.usr");
			// The template names a machine, three components (two of them marked attach) and two
			// csys names. The expected result below puts all components in ProgramZeroFrom, only
			// the attach ones in AttachComponentName and the csys names in ProgramZeroTo.
			File.WriteAllText(template, "machine mill3x\ncomponent Base\ncomponent Fixture attach\ncomponent Stock attach\ncsys G54\ncsys Work Zero\n");
			string[] shown = new string[2];
			Dialogs.Run(
				f =>
				{
					Dialogs.Set(f, "textBoxSetupTemplate", template);
					Dialogs.Choose(f, 1);
				},
				f =>
				{
					// Group 1 gets a template path with no file behind it, and its lists must stay
					// empty.
					Dialogs.Set(f, "textBoxSetupTemplate", Path.Combine(WorkDir, "missing.usr"));
					Dialogs.Choose(f, 2);
				},
				f =>
				{
					// Group 2 never had a template, so its lists are empty and both check boxes
					// are disabled, giving "FalseFalse".
					shown[1] = Lists(f) + Dialogs.Get<CheckBox>(f, "checkBoxUseTools").Enabled + Dialogs.Get<CheckBox>(f, "checkBoxUseViews").Enabled;
					Dialogs.Choose(f, 1);
				},
				f =>
				{
					Assert.Equal("", Lists(f));
					Dialogs.Choose(f, 0);
				},
				f =>
				{
					shown[0] = Lists(f) + Dialogs.Get<CheckBox>(f, "checkBoxUseTools").Enabled + Dialogs.Get<CheckBox>(f, "checkBoxUseViews").Enabled;
					Dialogs.Click(f, "buttonCancel");
				});
			Assert.Equal("Base;Fixture;Stock;Fixture;Stock;G54;Work Zero;TrueTrue", shown[0]);
			Assert.Equal("FalseFalse", shown[1]);
		}

		[Fact]
		public void ModelCsysBrowseShowsThePickedPlaneAndClearShowsNone()
		{
			string[] shown = new string[4];
			Dialogs.Run(
				f => Dialogs.Click(f, "buttonBrowseModelCsys"),
				f => { shown[0] = Dialogs.Text(f, "labelModelCsys"); Dialogs.Choose(f, 1); },
				f => { shown[1] = Dialogs.Text(f, "labelModelCsys"); Dialogs.Choose(f, 0); },
				f => { shown[2] = Dialogs.Text(f, "labelModelCsys"); Dialogs.Click(f, "buttonClearModelCsys"); },
				f => Dialogs.Choose(f, 1),
				f => Dialogs.Choose(f, 0),
				f => { shown[3] = Dialogs.Text(f, "labelModelCsys"); Dialogs.Click(f, "buttonCancel"); });
			// The picked plane stays with group 0 across switches. After Clear, switching away and
			// back still shows None, so the cleared state is also kept per group.
			Assert.Equal(new[] { "Model Csys Right", "Model Csys None", "Model Csys Right", "Model Csys None" }, shown);

			string part = Path.Combine(WorkDir, "noplane.part");
			// With a part holding one Lathe group and only a Top plane, browsing must leave the
			// label at None.
			File.WriteAllText(part, "group Lathe\nplane Top\n");
			string unpicked = null;
			Dialogs.RunOn(part,
				f => Dialogs.Click(f, "buttonBrowseModelCsys"),
				f => { unpicked = Dialogs.Text(f, "labelModelCsys"); Dialogs.Click(f, "buttonCancel"); });
			Assert.Equal("Model Csys None", unpicked);
		}

		[Fact]
		public void NCProgramListIsKeptPerGroupRemoveTakesTheSelectedAndNCIDisablesIt()
		{
			// The list is held outside the steps because later steps read the same control after
			// each group switch.
			ListBox list = null;
			string[] shown = new string[3];
			Dialogs.Run(
				f =>
				{
					list = Dialogs.Get<ListBox>(f, "listBoxNCProgramFiles");
					shown[0] = list.Enabled.ToString();
					// The list starts disabled, as shown[0] records, and the test expects G-code
					// output to enable it.
					Dialogs.Get<RadioButton>(f, "radioButtonGCode").Checked = true;
					list.Items.AddRange(new object[] { "a.nc", "b.nc", "c.nc" });
					// Selecting 2 and then 0 leaves both selected, so Remove has to take a.nc and
					// c.nc and leave b.nc.
					list.SetSelected(2, true);
					list.SetSelected(0, true);
					Dialogs.Click(f, "buttonRemove");
				},
				f => Dialogs.Choose(f, 1),
				f => { shown[1] = list.Enabled + " " + list.Items.Count; Dialogs.Choose(f, 0); },
				f => { shown[2] = list.Enabled + " " + string.Join(",", new object[] { list.Items.Count, list.Items[0] }); Dialogs.Click(f, "buttonCancel"); });
			// Group 1 shows a disabled, empty list, while group 0 gets back its G-code choice and
			// the one remaining file.
			Assert.Equal(new[] { "False", "False 0", "True 1,b.nc" }, shown);
		}
	}
}
