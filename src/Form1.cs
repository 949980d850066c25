/*
 * Runs a modal settings dialog over the native functions exposed through classVcHookDll. Every
 * caption and tooltip comes from vcGetNativeText, every stored value is read into a control
 * through a vcGet call, and edits go back through the matching vcSet call. Values form two groups:
 * global ones written by saveGlobalData, and per-operation ones written by saveSetupData. Changing
 * the operation selection saves the controls, sets the hook's operation index, then refills the
 * controls, so edits stay with the operation being left. The static form_init flag suppresses that
 * save while loadOps fills the list.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using Microsoft.Win32;

namespace TorveVia
{
    /// <summary>
    /// Holds only controls and one static flag; every persistent value lives behind classVcHookDll,
    /// so the controls act as a view that is refilled from the hook and written back to it.
    /// Constructing an instance is enough to show it: the constructor ends with ShowDialog, so `new
    /// Form1()` returns only after the dialog has been closed.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label labelOutputDirectory;
        private System.Windows.Forms.TextBox textBoxOutputDirectory;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonBrowseOutputDirectory;
        /// <summary>
        /// One open-file dialog is shared by every file browse handler and by Add. Each handler
        /// therefore sets Filter, Title and InitialDirectory again before showing it. The browse
        /// handlers also preset FileName from their own text box, but Add does not, so Add opens
        /// with whatever file name the previous use of the dialog left behind.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// InitializeComponent declares this field but never creates the dialog; the constructor
        /// creates it right after InitializeComponent. buttonBrowseOutputDirectory_Click is its
        /// only user.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label labelFilename;
        private System.Windows.Forms.TextBox textBoxFilename;
        private System.Windows.Forms.Button buttonBrowseProjectTemplate;
        private System.Windows.Forms.Label labelProjectTemplate;
        private System.Windows.Forms.Label labelOperations;
        /// <summary>
        /// Multi-select list of operation names in the order vcGetNextMachineGroup returned them.
        /// An item's position is the index passed to vcSetOperationIndex. It is also the slot it
        /// fills in the flag array sent to vcOutputProjectFiles.
        /// </summary>
        private System.Windows.Forms.ListBox listBoxOperations;
        private System.Windows.Forms.Label labelSettings;
        private System.Windows.Forms.Button buttonOptions;
        /// <summary>
        /// NC files of the operation currently shown. saveSetupData writes its contents to the
        /// hook, and the selection-change handler empties and refills it from the hook. Files added
        /// here reach the hook only through a later saveSetupData.
        /// </summary>
        private System.Windows.Forms.ListBox listBoxNCProgramFiles;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonRunPellefen;
        private System.Windows.Forms.Button buttonOutputFiles;
        private System.Windows.Forms.Button buttonApply;
        /// <summary>
        /// The constructor overwrites every tooltip with localized text and then sets Active; the
        /// only tooltip text set in InitializeComponent is the one on buttonCancel.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labelSetupTemplate;
        private System.Windows.Forms.TextBox textBoxSetupTemplate;
        private System.Windows.Forms.Button buttonBrowseSetupTemplate;
        private System.Windows.Forms.TextBox textBoxProjectTemplate;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox checkBoxUseTools;
        private System.Windows.Forms.GroupBox groupBoxNCProgramType;
        private System.Windows.Forms.RadioButton radioButtonGCode;
        private System.Windows.Forms.RadioButton radioButtonNCI;
        private System.Windows.Forms.Label labelNCProgramFiles;
        private System.Windows.Forms.Label labelAttachComponentName;
        private System.Windows.Forms.Label labelStockSTLFile;
        private System.Windows.Forms.TextBox textBoxStockSTLFile;
        private System.Windows.Forms.Button buttonBrowseStockSTLFile;
        private System.Windows.Forms.Label labelStockDeltas;
        private System.Windows.Forms.TextBox textBoxStockDeltaX;
        private System.Windows.Forms.Label labelStockDeltaY;
        private System.Windows.Forms.TextBox textBoxStockDeltaY;
        private System.Windows.Forms.Label labelStockDeltaZ;
        private System.Windows.Forms.TextBox textBoxStockDeltaZ;
        private System.Windows.Forms.Label labelStockDeltaX;
        private System.Windows.Forms.CheckBox checkBoxUseViews;
        /// <summary>
        /// Empty 8-pixel-high group box with no child controls, placed at y 897 so it draws as a
        /// horizontal rule between the run/output buttons and the OK/Apply/Cancel row.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxSep2;
		/// <summary>
		/// Same kind of 8-pixel rule as groupBoxSep2, placed at y 854 between the Add/Remove
		/// buttons and the run/output buttons.
		/// </summary>
		private System.Windows.Forms.GroupBox groupSep1;
        private System.Windows.Forms.Label labelProgramZeroTo;
        private System.Windows.Forms.Label labelProgramZeroFrom;
        private System.Windows.Forms.CheckBox checkBoxRetainSetups;
        private System.Windows.Forms.Label labelTableName;
        private System.Windows.Forms.ComboBox comboBoxTableName;
        private System.Windows.Forms.Label labelRegisterNum;
        private System.Windows.Forms.TextBox textBoxRegisterNum;
        private System.Windows.Forms.GroupBox groupBoxGCodeTable;
        private System.Windows.Forms.Label labelPartSTLFile;
        private System.Windows.Forms.Label labelFixtureSTLFile;
        private System.Windows.Forms.TextBox textBoxPartSTLFile;
        private System.Windows.Forms.TextBox textBoxFixtureSTLFile;
        private System.Windows.Forms.Button buttonBrowsePartSTLFile;
        private System.Windows.Forms.Button buttonBrowseFixtureSTLFile;
        private System.Windows.Forms.ComboBox comboBoxProgramZeroTo;
        private System.Windows.Forms.ComboBox comboBoxProgramZeroFrom;
        private System.Windows.Forms.ComboBox comboBoxAttachComponentName;
        private System.Windows.Forms.Label labelModelCsys;
        private System.Windows.Forms.Button buttonClearModelCsys;
        private System.Windows.Forms.Button buttonBrowseModelCsys;

        /// <summary>
        /// Static, so one value is shared by every Form1 instance. loadOps sets it while it fills
        /// and pre-selects the operation list. listBoxOperations_SelectedIndexChanged skips
        /// saveSetupData while it is true, so the programmatic first selection loads operation 0
        /// without first writing the controls back to the hook.
        /// </summary>
        private static bool form_init;


        /// <summary>
        /// Writes the settings that do not depend on the selected operation: working directory,
        /// file name, project template and the retain-setups state as 1 or 0. Nothing is validated,
        /// and an empty text box is passed as an empty string. OK, Apply and the output-files
        /// handler call it, each time immediately before saveSetupData.
        /// </summary>
        private void saveGlobalData()
        {
            // The text is passed exactly as typed; relative paths or trailing separators are not
            // normalized here.
            classVcHookDll.vcSetWorkDir(textBoxOutputDirectory.Text);
            classVcHookDll.vcSetFilename(textBoxFilename.Text);
            classVcHookDll.vcSetProjectTemplate(textBoxProjectTemplate.Text);
            classVcHookDll.vcSetRetainSetups(checkBoxRetainSetups.Checked ? 1 : 0);
        }

        /// <summary>
        /// Writes every per-operation control to the hook under whatever operation index the hook
        /// holds at the time of the call. That is why the selection-change handler calls it before
        /// vcSetOperationIndex and OK, Apply and output call it while the current operation is
        /// still shown. Check boxes and the NCI radio button go across as 1 or 0.
        /// </summary>
        private void saveSetupData()
        {
            int NumItems;
            int i;

            // The setup template and the use-tools and use-views flags are saved per operation,
            // unlike the project template in saveGlobalData. The flags are sent even when the
            // check boxes are disabled because the template is empty.
            classVcHookDll.vcSetSetupTemplate(textBoxSetupTemplate.Text);
            classVcHookDll.vcSetUseRefLib(checkBoxUseTools.Checked ? 1 : 0);
            classVcHookDll.vcSetUseRefViw(checkBoxUseViews.Checked ? 1 : 0);

            // The three STL paths and the stock deltas are sent as raw text; the deltas are not
            // parsed as numbers here, so any text typed into those boxes is passed on unchanged.
            classVcHookDll.vcSetStkStlFil(textBoxStockSTLFile.Text);
            classVcHookDll.vcSetPrtStlFil(textBoxPartSTLFile.Text);
            classVcHookDll.vcSetFxtStlFil(textBoxFixtureSTLFile.Text);

            classVcHookDll.vcSetStkDeltaX(textBoxStockDeltaX.Text);
            classVcHookDll.vcSetStkDeltaY(textBoxStockDeltaY.Text);
            classVcHookDll.vcSetStkDeltaZ(textBoxStockDeltaZ.Text);
            // The attach, table and program-zero values are taken from each combo box's Text, not
            // its SelectedItem. A name typed by hand that is not in the drop-down list is saved as
            // typed.
            classVcHookDll.vcSetAttachName(this.comboBoxAttachComponentName.Text);

            classVcHookDll.vcSetTableName(this.comboBoxTableName.Text);
            classVcHookDll.vcSetRegisterNum(textBoxRegisterNum.Text);
            classVcHookDll.vcSetProgramZeroFrom(this.comboBoxProgramZeroFrom.Text);
            classVcHookDll.vcSetProgramZeroTo(this.comboBoxProgramZeroTo.Text);

            // The NC file list below is saved even when NCI is selected and the list is disabled,
            // so switching back to G-code later still finds the files.
            classVcHookDll.vcSetVerifyNCI(radioButtonNCI.Checked ? 1 : 0);
            // The count is sent first, then one store call per index in list order. For two files
            // the calls are vcSetNumNCPrograms(2), vcStoreNCProgram(0, first path) and
            // vcStoreNCProgram(1, second path). An empty list sends a count of 0 and no store
            // calls.
            NumItems = this.listBoxNCProgramFiles.Items.Count;
            classVcHookDll.vcSetNumNCPrograms(NumItems);
            for (i = 0; i < NumItems; i++)
            {
                classVcHookDll.vcStoreNCProgram(i, listBoxNCProgramFiles.Items[i].ToString());
            }
        }

        /// <summary>
        /// Rebuilds the table-name drop-down from four fixed localized choices and selects the one
        /// that matches the name stored in the hook. Matching uses ordinal case-insensitive
        /// comparison against the localized text. A stored "work offsets" therefore selects item 2
        /// when that item reads "Work Offsets". A stored name that matches none of the four is
        /// appended as a fifth item and selected; an empty stored name selects item 1.
        /// </summary>
        private void getTableName() {
            // Capacity 1024 is also the size passed to vcGetTableName, so the hook is told the
            // buffer's real size. The second builder holds each localized choice in turn.
            StringBuilder tableName = new StringBuilder(1024);
            StringBuilder nativeTableName = new StringBuilder(1024);
            int index = -1;

            // Items and text are cleared first, so a custom fifth entry added for one operation
            // does not survive into the next operation's list.
            this.comboBoxTableName.Items.Clear();
            this.comboBoxTableName.Text = "";

            classVcHookDll.vcGetTableName(tableName, tableName.Capacity);
            string lastTableName = tableName.ToString();
            // The same buffer serves all four lookups. Each result is copied out with ToString and
            // added to the list before the buffer is handed to the next lookup.
            classVcHookDll.vcGetNativeText("mcNone:None", nativeTableName);
            this.comboBoxTableName.Items.Add(nativeTableName.ToString());
            // The four checks run independently and each may set index. If two localized texts
            // were identical, the later position would win.
            if (lastTableName.Equals(nativeTableName.ToString(), System.StringComparison.OrdinalIgnoreCase))
                index = 0;
            classVcHookDll.vcGetNativeText("mcProgramZero:Program Zero", nativeTableName);
            this.comboBoxTableName.Items.Add(nativeTableName.ToString());
            if (lastTableName.Equals(nativeTableName.ToString(), System.StringComparison.OrdinalIgnoreCase))
                index = 1;
            classVcHookDll.vcGetNativeText("mcWorkOffsets:Work Offsets", nativeTableName);
            this.comboBoxTableName.Items.Add(nativeTableName.ToString());
            if (lastTableName.Equals(nativeTableName.ToString(), System.StringComparison.OrdinalIgnoreCase))
                index = 2;
            classVcHookDll.vcGetNativeText("mcBaseWorkOffsets:Base Work Offsets", nativeTableName);
            this.comboBoxTableName.Items.Add(nativeTableName.ToString());
            if (lastTableName.Equals(nativeTableName.ToString(), System.StringComparison.OrdinalIgnoreCase))
                index = 3;

            // index can only be 0 to 3, and four items have just been added, so once a match was
            // found this bounds check always passes.
            if (index >= 0)
            {
                if (index < this.comboBoxTableName.Items.Count)
                    this.comboBoxTableName.SelectedIndex = index;
            }
            else if (!lastTableName.Equals(""))
            {
                // No match but a stored name exists: it is kept as its own entry, so the Text that
                // saveSetupData later reads back is still the stored name rather than a blank.
                this.comboBoxTableName.Items.Add(lastTableName);
                this.comboBoxTableName.SelectedIndex = this.comboBoxTableName.Items.Count - 1;
            }
            else
            {
                // Nothing stored: select position 1, the item built from the mcProgramZero text,
                // rather than the None item at position 0.
                this.comboBoxTableName.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Shows the hook's model csys name in labelModelCsys as the localized caption, a space,
        /// then the name. The single buffer first holds the caption, which is copied into
        /// labelModelCsysString, and is then reused for the name from vcGetModelCsys. A name that
        /// is empty or all whitespace is replaced by the localized None text, giving for instance
        /// "Model Csys None".
        /// </summary>
        private void getModelCsys()
        {
            StringBuilder modelCsys = new StringBuilder(1024);

            classVcHookDll.vcGetNativeText("mcModelCsys:Model Csys", modelCsys);
            string labelModelCsysString = modelCsys.ToString() + " ";
            classVcHookDll.vcGetModelCsys(modelCsys, modelCsys.Capacity);

            // Trim only decides which case applies. The else branch shows the name exactly as
            // returned, so " A1 " is displayed with its surrounding spaces.
            if (modelCsys.ToString().Trim().Length == 0)
            {
                classVcHookDll.vcGetNativeText("mcNone:None", modelCsys);
                this.labelModelCsys.Text = labelModelCsysString + modelCsys.ToString();
            }
            else
                this.labelModelCsys.Text = labelModelCsysString + modelCsys.ToString();
        }

        /// <summary>
        /// Fills the operation list by calling vcGetNextMachineGroup until it returns 0 or less,
        /// then selects the first item. form_init is raised around the whole fill, so the
        /// SelectedIndexChanged fired by SetSelected reloads operation 0 without saving first.
        /// BeginUpdate and EndUpdate keep the list from repainting while items are added.
        /// </summary>
        private void loadOps()
        {
            StringBuilder machineGroup = new StringBuilder(1024);
            int initFlag;

            form_init = true;
            listBoxOperations.BeginUpdate();
            listBoxOperations.Items.Clear();
            // The first call gets 1 and every later call 0. With three groups the calls are (1),
            // (0), (0), (0), and the fourth returns 0 or less and ends the loop. A first call that
            // returns 0 or less leaves the list empty.
            initFlag = 1;
            while (classVcHookDll.vcGetNextMachineGroup(machineGroup, machineGroup.Capacity, initFlag) > 0)
            {
                initFlag = 0;
                // Each name is copied out with ToString right away, because the next call reuses
                // the same buffer.
                listBoxOperations.Items.Add(machineGroup.ToString());
            }
            // With no operations, nothing is selected, no selection event fires, and the
            // per-operation controls keep the values the constructor loaded.
            if (listBoxOperations.Items.Count > 0)
            {
                // SetSelected raises SelectedIndexChanged synchronously. With form_init still
                // true, the handler skips saving but still sets operation index 0 and loads its
                // values into the controls.
                listBoxOperations.SetSelected(0, true);
            }
            listBoxOperations.EndUpdate();
            // From here on, every selection change, whether made by the user or by code, saves the
            // controls before switching.
            form_init = false;
        }

        /// <summary>
        /// Builds the controls, localizes every caption and tooltip, loads the global and setup
        /// values from the hook, fills the operation list and then shows the form modally. One
        /// 1024-character StringBuilder is the out-buffer for every call, and each value is copied
        /// out with ToString before the next call reuses it. Because ShowDialog is the last
        /// statement, constructing a Form1 blocks until the dialog closes.
        /// </summary>
        public Form1()
        {
            StringBuilder SetupTemplate = new StringBuilder(1024);

            InitializeComponent();

            // The dialog is created here because InitializeComponent leaves the field unset; the
            // output-directory browse handler depends on this line having run.
            folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();

            // Each vcGetNativeText argument is an identifier and English text joined by a colon.
            // The returned text replaces the placeholder caption the designer assigned.
            classVcHookDll.vcGetNativeText("mcDialogTitle:PELLEFEN Mastercam Interface", SetupTemplate);
            this.Text = SetupTemplate.ToString();

            classVcHookDll.vcGetNativeText("mcWorkingDirectory:Working Directory", SetupTemplate);
            this.labelOutputDirectory.Text = SetupTemplate.ToString();
            // The browse caption is fetched once and assigned to all seven browse buttons,
            // including the model-csys one, so they share one localized caption.
            classVcHookDll.vcGetNativeText("mcBrowse:...", SetupTemplate);
            this.buttonBrowseOutputDirectory.Text = SetupTemplate.ToString();
            this.buttonBrowseProjectTemplate.Text = SetupTemplate.ToString();
            this.buttonBrowseSetupTemplate.Text = SetupTemplate.ToString();
            this.buttonBrowseStockSTLFile.Text = SetupTemplate.ToString();
            this.buttonBrowsePartSTLFile.Text = SetupTemplate.ToString();
            this.buttonBrowseFixtureSTLFile.Text = SetupTemplate.ToString();
            this.buttonBrowseModelCsys.Text = SetupTemplate.ToString();

            classVcHookDll.vcGetNativeText("mcFilename:File Name.", SetupTemplate);
            this.labelFilename.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcProjectTemplate:Project Template.", SetupTemplate);
            this.labelProjectTemplate.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcRetainSetups:Retain Setups from Project Template", SetupTemplate);
            this.checkBoxRetainSetups.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcOperations:Operations.", SetupTemplate);
            this.labelOperations.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcOptions:Options.", SetupTemplate);
            this.buttonOptions.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcSettingsForOperation:Settings For Operation:", SetupTemplate);
            this.labelSettings.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcSetupTemplate:Setup Template.", SetupTemplate);
            this.labelSetupTemplate.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcUseTools:Use Tools from Setup Template", SetupTemplate);
            this.checkBoxUseTools.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcUseViews:Use Views from Setup Template", SetupTemplate);
            this.checkBoxUseViews.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcStockSTLFile:Stock STL File", SetupTemplate);
            this.labelStockSTLFile.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcPartSTLFile:Part STL File", SetupTemplate);
            this.labelPartSTLFile.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcFixtureSTLFile:Fixture STL File", SetupTemplate);
            this.labelFixtureSTLFile.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcStockDeltas:Stock deltas", SetupTemplate);
            this.labelStockDeltas.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcAttachComponentName:Attach Component Name.", SetupTemplate);
            this.labelAttachComponentName.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcGCodeTable:PELLEFEN GCode Table", SetupTemplate);
            this.groupBoxGCodeTable.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcTableName:Table Name", SetupTemplate);
            labelTableName.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcRegisterNum:Register", SetupTemplate);
            labelRegisterNum.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcProgramZeroFrom:Program Zero From", SetupTemplate);
            this.labelProgramZeroFrom.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcProgramZeroTo:Program Zero To", SetupTemplate);
            this.labelProgramZeroTo.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcNCProgramType:NC Program Type.", SetupTemplate);
            this.groupBoxNCProgramType.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcNCI:NCI", SetupTemplate);
            this.radioButtonNCI.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcGCode:GCode", SetupTemplate);
            this.radioButtonGCode.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcNCProgramFiles:NC Program File(s).", SetupTemplate);
            this.labelNCProgramFiles.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcAdd:Add.", SetupTemplate);
            this.buttonAdd.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcRemove:Remove.", SetupTemplate);
            this.buttonRemove.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcRunPellefen:Run PELLEFEN.", SetupTemplate);
            this.buttonRunPellefen.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcOutputFiles:Output Files.", SetupTemplate);
            this.buttonOutputFiles.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcOK:OK", SetupTemplate);
            this.buttonOK.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcApply:Apply", SetupTemplate);
            this.buttonApply.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetNativeText("mcCancel:Cancel", SetupTemplate);
            this.buttonCancel.Text = SetupTemplate.ToString();

            // From here each control's tooltip is replaced with localized text; buttonCancel's
            // designer tooltip is overwritten like the rest.
            classVcHookDll.vcGetNativeText("mcTooltipTextBoxOutputDirectory:Output Directory Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.textBoxOutputDirectory, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipBrowseOutputDirectory:Browse Output Directory Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonBrowseOutputDirectory, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipTextBoxFilename:Filename Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.textBoxFilename, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipTextBoxProjectTemplate:Project Template Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.textBoxProjectTemplate, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipBrowseProjectTemplate:Browse Project Template Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonBrowseProjectTemplate, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipRetainSetups:Retain Setups Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.checkBoxRetainSetups, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipOperations:Operations Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.listBoxOperations, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipOpions:Options Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonOptions, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipTextBoxSetupTemplate:Setup Template Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.textBoxSetupTemplate, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipBrowseSetuptTemplate:Browse Setup Template Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonBrowseSetupTemplate, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipUseTools:Use Tools Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.checkBoxUseTools, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipUseViews:Use Views Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.checkBoxUseViews, SetupTemplate.ToString());

            classVcHookDll.vcGetNativeText("mcTooltipStockSTLFile:Stock STL File Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.textBoxStockSTLFile, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipBrowseStockSTLFile:Browse Stock STL File Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonBrowseStockSTLFile, SetupTemplate.ToString());

            classVcHookDll.vcGetNativeText("mcTooltipPartSTLFile:Part STL File Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.textBoxPartSTLFile, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipBrowsePartSTLFile:Browse Part STL File Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonBrowsePartSTLFile, SetupTemplate.ToString());

            classVcHookDll.vcGetNativeText("mcTooltipFixtureSTLFile:Fixture STL File Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.textBoxFixtureSTLFile, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipBrowseFixtureSTLFile:Browse Fixture STL File Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonBrowseFixtureSTLFile, SetupTemplate.ToString());

            classVcHookDll.vcGetNativeText("mcTooltipBrowseModelCsys:Browse Model Csys Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonBrowseModelCsys, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipClearModelCsys:Clear Model Csys Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonClearModelCsys, SetupTemplate.ToString());

            classVcHookDll.vcGetNativeText("mcTooltipStockDeltaX:Stock Delta X Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.textBoxStockDeltaX, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipStockDeltaY:Stock Delta Y Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.textBoxStockDeltaY, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipStockDeltaZ:Stock Delta Z Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.textBoxStockDeltaZ, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipAttachComponentName:Attach Component Name Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.comboBoxAttachComponentName, SetupTemplate.ToString());

            classVcHookDll.vcGetNativeText("mcTooltipTableName:Table Name Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.comboBoxTableName, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipRegisterNum:Register number Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.textBoxRegisterNum, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipProgramZeroFrom:Program Zero From Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.comboBoxProgramZeroFrom, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipProgramZeroTo:Program Zero To Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.comboBoxProgramZeroTo, SetupTemplate.ToString());

            classVcHookDll.vcGetNativeText("mcTooltipNCI:NCI Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.radioButtonNCI, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipGCode:GCode Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.radioButtonGCode, SetupTemplate.ToString());

            classVcHookDll.vcGetNativeText("mcTooltipNCProgramFiles:NC Program Files Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.listBoxNCProgramFiles, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipAdd:Add Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonAdd, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipRemove:Remove Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonRemove, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipRunPellefen:Run PELLEFEN Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonRunPellefen, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipOutputFiles:Output Files Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonOutputFiles, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipOK:OK Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonOK, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipApply:Apply Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonApply, SetupTemplate.ToString());
            classVcHookDll.vcGetNativeText("mcTooltipCancel:Cancel Tooltip", SetupTemplate);
            toolTip1.SetToolTip(this.buttonCancel, SetupTemplate.ToString());
            // Active is set only after every tooltip text has been assigned.
            toolTip1.Active = true;

            // The captions are done, so from here the shared buffer carries stored values into the
            // controls.
            classVcHookDll.vcGetWorkDir(SetupTemplate, SetupTemplate.Capacity);
            this.textBoxOutputDirectory.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetFilename(SetupTemplate, SetupTemplate.Capacity);
            this.textBoxFilename.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetProjectTemplate(SetupTemplate, SetupTemplate.Capacity);
            this.textBoxProjectTemplate.Text = SetupTemplate.ToString();

            // Only the exact value 1 counts as checked; any other integer from the hook leaves the
            // box unchecked. The other flag getters below follow the same rule.
            checkBoxRetainSetups.Checked = classVcHookDll.vcGetRetainSetups() == 1;

            classVcHookDll.vcGetSetupTemplate(SetupTemplate, SetupTemplate.Capacity);
            this.textBoxSetupTemplate.Text = SetupTemplate.ToString();
            
            // Set explicitly because assigning a Text equal to the current one, such as empty to
            // empty, raises no TextChanged. textBoxSetupTemplate_TextChanged therefore cannot be
            // relied on to set the enabled state at this point.
            this.checkBoxUseTools.Enabled = (this.textBoxSetupTemplate.Text.Length > 0);
            this.checkBoxUseTools.Checked = classVcHookDll.vcGetUseRefLib() == 1;
            
            this.checkBoxUseViews.Enabled = (this.textBoxSetupTemplate.Text.Length > 0);
            this.checkBoxUseViews.Checked = classVcHookDll.vcGetUseRefViw() == 1;

            // The STL paths and stock deltas loaded here are per-operation values; the loadOps
            // call below reloads them for operation 0 when the list is not empty.
            classVcHookDll.vcGetStkStlFil(SetupTemplate, SetupTemplate.Capacity);
            this.textBoxStockSTLFile.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetPrtStlFil(SetupTemplate, SetupTemplate.Capacity);
            this.textBoxPartSTLFile.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetFxtStlFil(SetupTemplate, SetupTemplate.Capacity);
            this.textBoxFixtureSTLFile.Text = SetupTemplate.ToString();

            classVcHookDll.vcGetStkDeltaX(SetupTemplate, SetupTemplate.Capacity);
            this.textBoxStockDeltaX.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetStkDeltaY(SetupTemplate, SetupTemplate.Capacity);
            this.textBoxStockDeltaY.Text = SetupTemplate.ToString();
            classVcHookDll.vcGetStkDeltaZ(SetupTemplate, SetupTemplate.Capacity);
            this.textBoxStockDeltaZ.Text = SetupTemplate.ToString();

            // getTableName reads the stored table name itself and fills the combo box; the
            // register number is read next through the shared buffer.
            getTableName();
            classVcHookDll.vcGetRegisterNum(SetupTemplate, SetupTemplate.Capacity);
            this.textBoxRegisterNum.Text = SetupTemplate.ToString();

            this.radioButtonNCI.Checked = classVcHookDll.vcGetVerifyNCI() == 1;
            // The two radio buttons are set together so that exactly one of them ends up checked.
            this.radioButtonGCode.Checked = !this.radioButtonNCI.Checked;
            // The list and label states are set explicitly because radioButtonNCI_CheckedChanged
            // fires only when Checked actually changes. When the hook reports G-code, the NCI
            // button stays unchecked, no event fires, and without these lines nothing would set
            // the list's enabled state.
            this.labelNCProgramFiles.Enabled = !this.radioButtonNCI.Checked;
            this.listBoxNCProgramFiles.Enabled = !this.radioButtonNCI.Checked;

            // Loading the operations selects item 0. That runs
            // listBoxOperations_SelectedIndexChanged, which replaces the per-operation values
            // loaded above with those of operation 0.
            loadOps();

            // This call blocks until the dialog closes, so the constructor does not return before
            // then.
            ShowDialog();
        }

	/// <summary>
	/// Creates and lays out every control at fixed pixel positions and wires the event handlers.
	/// Most Text values set here are placeholders that the constructor replaces with localized
	/// text. Text boxes anchored left and right widen with the form, while the browse buttons
	/// anchored top and right stay at the right edge. Layout for the form and the two populated
	/// group boxes is suspended until every property is set.
	/// </summary>
	private void InitializeComponent ()
		{
            this.components = new System.ComponentModel.Container();
            this.labelOutputDirectory = new System.Windows.Forms.Label();
            this.textBoxOutputDirectory = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelSetupTemplate = new System.Windows.Forms.Label();
            this.textBoxSetupTemplate = new System.Windows.Forms.TextBox();
            this.checkBoxUseTools = new System.Windows.Forms.CheckBox();
            this.buttonBrowseOutputDirectory = new System.Windows.Forms.Button();
            this.buttonBrowseSetupTemplate = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.labelFilename = new System.Windows.Forms.Label();
            this.textBoxFilename = new System.Windows.Forms.TextBox();
            this.buttonBrowseProjectTemplate = new System.Windows.Forms.Button();
            this.labelProjectTemplate = new System.Windows.Forms.Label();
            this.textBoxProjectTemplate = new System.Windows.Forms.TextBox();
            this.labelOperations = new System.Windows.Forms.Label();
            this.listBoxOperations = new System.Windows.Forms.ListBox();
            this.labelSettings = new System.Windows.Forms.Label();
            this.buttonOptions = new System.Windows.Forms.Button();
            this.listBoxNCProgramFiles = new System.Windows.Forms.ListBox();
            this.labelNCProgramFiles = new System.Windows.Forms.Label();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonRunPellefen = new System.Windows.Forms.Button();
            this.buttonOutputFiles = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.groupBoxSep2 = new System.Windows.Forms.GroupBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxNCProgramType = new System.Windows.Forms.GroupBox();
            this.radioButtonGCode = new System.Windows.Forms.RadioButton();
            this.radioButtonNCI = new System.Windows.Forms.RadioButton();
            this.labelAttachComponentName = new System.Windows.Forms.Label();
            this.labelStockSTLFile = new System.Windows.Forms.Label();
            this.textBoxStockSTLFile = new System.Windows.Forms.TextBox();
            this.buttonBrowseStockSTLFile = new System.Windows.Forms.Button();
            this.labelStockDeltas = new System.Windows.Forms.Label();
            this.textBoxStockDeltaX = new System.Windows.Forms.TextBox();
            this.labelStockDeltaY = new System.Windows.Forms.Label();
            this.textBoxStockDeltaY = new System.Windows.Forms.TextBox();
            this.labelStockDeltaZ = new System.Windows.Forms.Label();
            this.textBoxStockDeltaZ = new System.Windows.Forms.TextBox();
            this.labelStockDeltaX = new System.Windows.Forms.Label();
            this.checkBoxUseViews = new System.Windows.Forms.CheckBox();
            this.groupSep1 = new System.Windows.Forms.GroupBox();
            this.labelProgramZeroFrom = new System.Windows.Forms.Label();
            this.labelProgramZeroTo = new System.Windows.Forms.Label();
            this.checkBoxRetainSetups = new System.Windows.Forms.CheckBox();
            this.labelTableName = new System.Windows.Forms.Label();
            this.comboBoxTableName = new System.Windows.Forms.ComboBox();
            this.labelRegisterNum = new System.Windows.Forms.Label();
            this.textBoxRegisterNum = new System.Windows.Forms.TextBox();
            this.groupBoxGCodeTable = new System.Windows.Forms.GroupBox();
            this.comboBoxProgramZeroTo = new System.Windows.Forms.ComboBox();
            this.comboBoxProgramZeroFrom = new System.Windows.Forms.ComboBox();
            this.labelPartSTLFile = new System.Windows.Forms.Label();
            this.labelFixtureSTLFile = new System.Windows.Forms.Label();
            this.textBoxPartSTLFile = new System.Windows.Forms.TextBox();
            this.textBoxFixtureSTLFile = new System.Windows.Forms.TextBox();
            this.buttonBrowsePartSTLFile = new System.Windows.Forms.Button();
            this.buttonBrowseFixtureSTLFile = new System.Windows.Forms.Button();
            this.comboBoxAttachComponentName = new System.Windows.Forms.ComboBox();
            this.labelModelCsys = new System.Windows.Forms.Label();
            this.buttonClearModelCsys = new System.Windows.Forms.Button();
            this.buttonBrowseModelCsys = new System.Windows.Forms.Button();
            // Suspending layout keeps each property assignment below from triggering its own
            // layout pass; the matching ResumeLayout calls are at the end of this method.
            this.groupBoxNCProgramType.SuspendLayout();
            this.groupBoxGCodeTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelOutputDirectory
            // 
            this.labelOutputDirectory.Location = new System.Drawing.Point(8, 16);
            this.labelOutputDirectory.Name = "labelOutputDirectory";
            this.labelOutputDirectory.Size = new System.Drawing.Size(104, 20);
            this.labelOutputDirectory.TabIndex = 0;
            this.labelOutputDirectory.Text = "Output Directory";
            this.labelOutputDirectory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutputDirectory
            // 
            this.textBoxOutputDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // Starts at x 120 with width 258 and is anchored to both sides, so it grows with the
            // form. Its browse button at x 388 is anchored to the right edge.
            this.textBoxOutputDirectory.Location = new System.Drawing.Point(120, 17);
            this.textBoxOutputDirectory.Name = "textBoxOutputDirectory";
            this.textBoxOutputDirectory.Size = new System.Drawing.Size(258, 20);
            this.textBoxOutputDirectory.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(62, 916);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(88, 23);
            this.buttonOK.TabIndex = 32;
            this.buttonOK.Text = "OK";
            // OK has no DialogResult, so clicking it does not end the modal loop by itself;
            // buttonOK_Click saves and then disposes the form.
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // With DialogResult Cancel on this button and the form's CancelButton set to it,
            // clicking Cancel or pressing Escape closes the modal dialog. No vcSet call runs on
            // this path, so unsaved edits are dropped.
            this.buttonCancel.Location = new System.Drawing.Point(325, 916);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(96, 23);
            this.buttonCancel.TabIndex = 34;
            this.buttonCancel.Text = "Cancel";
            this.toolTip1.SetToolTip(this.buttonCancel, "Cancel Tooltip");
            // 
            // labelSetupTemplate
            // 
            this.labelSetupTemplate.Location = new System.Drawing.Point(8, 258);
            this.labelSetupTemplate.Name = "labelSetupTemplate";
            this.labelSetupTemplate.Size = new System.Drawing.Size(104, 20);
            this.labelSetupTemplate.TabIndex = 0;
            this.labelSetupTemplate.Text = "Setup Template";
            this.labelSetupTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxSetupTemplate
            // 
            this.textBoxSetupTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSetupTemplate.Location = new System.Drawing.Point(120, 259);
            this.textBoxSetupTemplate.Name = "textBoxSetupTemplate";
            this.textBoxSetupTemplate.Size = new System.Drawing.Size(258, 20);
            this.textBoxSetupTemplate.TabIndex = 8;
            // TextChanged keeps the use-tools and use-views check boxes enabled only while a setup
            // template path is present.
            this.textBoxSetupTemplate.TextChanged += new System.EventHandler(this.textBoxSetupTemplate_TextChanged);
            // 
            // checkBoxUseTools
            // 
            this.checkBoxUseTools.Location = new System.Drawing.Point(116, 285);
            this.checkBoxUseTools.Name = "checkBoxUseTools";
            this.checkBoxUseTools.Size = new System.Drawing.Size(264, 24);
            this.checkBoxUseTools.TabIndex = 10;
            this.checkBoxUseTools.Text = "Use Tools from Setup Template";
            // 
            // buttonBrowseOutputDirectory
            // 
            this.buttonBrowseOutputDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseOutputDirectory.Location = new System.Drawing.Point(388, 16);
            this.buttonBrowseOutputDirectory.Name = "buttonBrowseOutputDirectory";
            this.buttonBrowseOutputDirectory.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseOutputDirectory.TabIndex = 2;
            this.buttonBrowseOutputDirectory.Text = "Browse";
            this.buttonBrowseOutputDirectory.Click += new System.EventHandler(this.buttonBrowseOutputDirectory_Click);
            // 
            // buttonBrowseSetupTemplate
            // 
            this.buttonBrowseSetupTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseSetupTemplate.Location = new System.Drawing.Point(388, 259);
            this.buttonBrowseSetupTemplate.Name = "buttonBrowseSetupTemplate";
            this.buttonBrowseSetupTemplate.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseSetupTemplate.TabIndex = 9;
            this.buttonBrowseSetupTemplate.Text = "Browse";
            this.buttonBrowseSetupTemplate.Click += new System.EventHandler(this.buttonBrowseSetupTemplate_Click);
            // 
            // labelFilename
            // 
            this.labelFilename.Location = new System.Drawing.Point(8, 43);
            this.labelFilename.Name = "labelFilename";
            this.labelFilename.Size = new System.Drawing.Size(104, 23);
            this.labelFilename.TabIndex = 0;
            this.labelFilename.Text = "File Name";
            this.labelFilename.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxFilename
            // 
            this.textBoxFilename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFilename.Location = new System.Drawing.Point(120, 43);
            this.textBoxFilename.Name = "textBoxFilename";
            this.textBoxFilename.Size = new System.Drawing.Size(258, 20);
            this.textBoxFilename.TabIndex = 3;
            // 
            // buttonBrowseProjectTemplate
            // 
            this.buttonBrowseProjectTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseProjectTemplate.Location = new System.Drawing.Point(388, 69);
            this.buttonBrowseProjectTemplate.Name = "buttonBrowseProjectTemplate";
            this.buttonBrowseProjectTemplate.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseProjectTemplate.TabIndex = 5;
            this.buttonBrowseProjectTemplate.Text = "Browse >";
            this.buttonBrowseProjectTemplate.Click += new System.EventHandler(this.buttonBrowseProjectTemplate_Click);
            // 
            // labelProjectTemplate
            // 
            this.labelProjectTemplate.Location = new System.Drawing.Point(8, 67);
            this.labelProjectTemplate.Name = "labelProjectTemplate";
            this.labelProjectTemplate.Size = new System.Drawing.Size(104, 23);
            this.labelProjectTemplate.TabIndex = 0;
            this.labelProjectTemplate.Text = "Project Template";
            this.labelProjectTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxProjectTemplate
            // 
            this.textBoxProjectTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxProjectTemplate.Location = new System.Drawing.Point(120, 69);
            this.textBoxProjectTemplate.Name = "textBoxProjectTemplate";
            this.textBoxProjectTemplate.Size = new System.Drawing.Size(258, 20);
            this.textBoxProjectTemplate.TabIndex = 4;
            // 
            // labelOperations
            // 
            this.labelOperations.Location = new System.Drawing.Point(8, 127);
            this.labelOperations.Name = "labelOperations";
            this.labelOperations.Size = new System.Drawing.Size(104, 23);
            this.labelOperations.TabIndex = 0;
            this.labelOperations.Text = "Operations";
            this.labelOperations.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // listBoxOperations
            // 
            this.listBoxOperations.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxOperations.Location = new System.Drawing.Point(117, 127);
            this.listBoxOperations.Name = "listBoxOperations";
            // MultiExtended allows Shift and Ctrl selection. The output-files handler sends every
            // selected operation, while the per-operation controls show only the operation
            // reported by SelectedIndex.
            this.listBoxOperations.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxOperations.Size = new System.Drawing.Size(261, 56);
            this.listBoxOperations.TabIndex = 0;
            this.listBoxOperations.TabStop = false;
            // This is the only handler that moves the per-operation controls from one operation to
            // another.
            this.listBoxOperations.SelectedIndexChanged += new System.EventHandler(this.listBoxOperations_SelectedIndexChanged);
            // 
            // labelSettings
            // 
            this.labelSettings.Location = new System.Drawing.Point(114, 233);
            this.labelSettings.Name = "labelSettings";
            this.labelSettings.Size = new System.Drawing.Size(280, 23);
            this.labelSettings.TabIndex = 0;
            this.labelSettings.Text = "Settings for Operation:";
            this.labelSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonOptions
            // 
            this.buttonOptions.Location = new System.Drawing.Point(174, 198);
            this.buttonOptions.Name = "buttonOptions";
            this.buttonOptions.Size = new System.Drawing.Size(145, 23);
            this.buttonOptions.TabIndex = 7;
            this.buttonOptions.Text = "Options";
            this.buttonOptions.Click += new System.EventHandler(this.buttonOptions_Click);
            // 
            // listBoxNCProgramFiles
            // 
            this.listBoxNCProgramFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxNCProgramFiles.Location = new System.Drawing.Point(103, 750);
            this.listBoxNCProgramFiles.Name = "listBoxNCProgramFiles";
            // Multi-select lets Remove delete several files at once; buttonRemove_Click removes
            // them by index from highest to lowest.
            this.listBoxNCProgramFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxNCProgramFiles.Size = new System.Drawing.Size(260, 69);
            this.listBoxNCProgramFiles.TabIndex = 0;
            this.listBoxNCProgramFiles.TabStop = false;
            // 
            // labelNCProgramFiles
            // 
            this.labelNCProgramFiles.Location = new System.Drawing.Point(100, 731);
            this.labelNCProgramFiles.Name = "labelNCProgramFiles";
            this.labelNCProgramFiles.Size = new System.Drawing.Size(144, 16);
            this.labelNCProgramFiles.TabIndex = 0;
            this.labelNCProgramFiles.Text = "NC Program File(s)";
            this.labelNCProgramFiles.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(127, 825);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(88, 23);
            this.buttonAdd.TabIndex = 28;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(255, 825);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(88, 23);
            this.buttonRemove.TabIndex = 29;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonRunPellefen
            // 
            this.buttonRunPellefen.Location = new System.Drawing.Point(127, 873);
            this.buttonRunPellefen.Name = "buttonRunPellefen";
            this.buttonRunPellefen.Size = new System.Drawing.Size(88, 23);
            this.buttonRunPellefen.TabIndex = 30;
            this.buttonRunPellefen.Text = "Run Pellefen";
            this.buttonRunPellefen.Click += new System.EventHandler(this.buttonRunPellefen_Click);
            // 
            // buttonOutputFiles
            // 
            this.buttonOutputFiles.Location = new System.Drawing.Point(255, 873);
            this.buttonOutputFiles.Name = "buttonOutputFiles";
            this.buttonOutputFiles.Size = new System.Drawing.Size(88, 23);
            this.buttonOutputFiles.TabIndex = 31;
            this.buttonOutputFiles.Text = "Output Files";
            this.buttonOutputFiles.Click += new System.EventHandler(this.buttonOutputFiles_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonApply.Location = new System.Drawing.Point(197, 916);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(88, 23);
            this.buttonApply.TabIndex = 33;
            this.buttonApply.Text = "Apply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // groupBoxSep2
            // 
            this.groupBoxSep2.Location = new System.Drawing.Point(12, 897);
            // Rule line above the OK, Apply and Cancel row; with TabStop false, keyboard focus
            // skips it.
            this.groupBoxSep2.Name = "groupBoxSep2";
            this.groupBoxSep2.Size = new System.Drawing.Size(465, 8);
            this.groupBoxSep2.TabIndex = 36;
            this.groupBoxSep2.TabStop = false;
            
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            // Timings are in milliseconds: a tooltip appears 100 ms after the pointer rests on a
            // control and hides after 5000 ms.
            this.toolTip1.InitialDelay = 100;
            this.toolTip1.ReshowDelay = 100;
            // 
            // groupBoxNCProgramType
            // 
            this.groupBoxNCProgramType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            // Putting both radio buttons into this one group box makes them mutually exclusive, so
            // checking one unchecks the other.
            this.groupBoxNCProgramType.Controls.Add(this.radioButtonGCode);
            this.groupBoxNCProgramType.Controls.Add(this.radioButtonNCI);
            this.groupBoxNCProgramType.Location = new System.Drawing.Point(103, 657);
            this.groupBoxNCProgramType.Name = "groupBoxNCProgramType";
            this.groupBoxNCProgramType.Size = new System.Drawing.Size(278, 61);
            this.groupBoxNCProgramType.TabIndex = 20;
            this.groupBoxNCProgramType.TabStop = false;
            this.groupBoxNCProgramType.Text = "NC Program Type";
            // 
            // radioButtonGCode
            // 
            this.radioButtonGCode.Location = new System.Drawing.Point(16, 40);
            this.radioButtonGCode.Name = "radioButtonGCode";
            this.radioButtonGCode.Size = new System.Drawing.Size(240, 24);
            this.radioButtonGCode.TabIndex = 27;
            this.radioButtonGCode.TabStop = true;
            this.radioButtonGCode.Text = "G-Code";
            // 
            // radioButtonNCI
            // 
            this.radioButtonNCI.Location = new System.Drawing.Point(16, 16);
            this.radioButtonNCI.Name = "radioButtonNCI";
            this.radioButtonNCI.Size = new System.Drawing.Size(240, 24);
            this.radioButtonNCI.TabIndex = 26;
            this.radioButtonNCI.TabStop = true;
            this.radioButtonNCI.Text = "NCI";
            // Only NCI has a CheckedChanged handler. Checking G-code unchecks NCI, so the handler
            // still runs whichever button the user picks.
            this.radioButtonNCI.CheckedChanged += new System.EventHandler(this.radioButtonNCI_CheckedChanged);
            // 
            // labelAttachComponentName
            // 
            this.labelAttachComponentName.Location = new System.Drawing.Point(79, 474);
            this.labelAttachComponentName.Name = "labelAttachComponentName";
            this.labelAttachComponentName.Size = new System.Drawing.Size(136, 23);
            this.labelAttachComponentName.TabIndex = 0;
            this.labelAttachComponentName.Text = "Attach Component Name";
            this.labelAttachComponentName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelStockSTLFile
            // 
            this.labelStockSTLFile.Location = new System.Drawing.Point(8, 334);
            this.labelStockSTLFile.Name = "labelStockSTLFile";
            this.labelStockSTLFile.Size = new System.Drawing.Size(104, 23);
            this.labelStockSTLFile.TabIndex = 0;
            this.labelStockSTLFile.Text = "Stock STL File";
            this.labelStockSTLFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxStockSTLFile
            // 
            this.textBoxStockSTLFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxStockSTLFile.Location = new System.Drawing.Point(119, 334);
            this.textBoxStockSTLFile.Name = "textBoxStockSTLFile";
            this.textBoxStockSTLFile.Size = new System.Drawing.Size(258, 20);
            this.textBoxStockSTLFile.TabIndex = 12;
            // 
            // buttonBrowseStockSTLFile
            // 
            this.buttonBrowseStockSTLFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseStockSTLFile.Location = new System.Drawing.Point(388, 334);
            this.buttonBrowseStockSTLFile.Name = "buttonBrowseStockSTLFile";
            this.buttonBrowseStockSTLFile.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseStockSTLFile.TabIndex = 13;
            this.buttonBrowseStockSTLFile.Text = "Browse";
            this.buttonBrowseStockSTLFile.Click += new System.EventHandler(this.buttonBrowseStockSTLFile_Click);
            // 
            // labelStockDeltas
            // 
            this.labelStockDeltas.Location = new System.Drawing.Point(-5, 441);
            this.labelStockDeltas.Name = "labelStockDeltas";
            this.labelStockDeltas.Size = new System.Drawing.Size(99, 23);
            this.labelStockDeltas.TabIndex = 0;
            this.labelStockDeltas.Text = "Stock Deltas";
            this.labelStockDeltas.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxStockDeltaX
            // 
            this.textBoxStockDeltaX.Location = new System.Drawing.Point(123, 441);
            this.textBoxStockDeltaX.Name = "textBoxStockDeltaX";
            this.textBoxStockDeltaX.Size = new System.Drawing.Size(64, 20);
            this.textBoxStockDeltaX.TabIndex = 18;
            this.textBoxStockDeltaX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelStockDeltaY
            // 
            this.labelStockDeltaY.Location = new System.Drawing.Point(203, 441);
            this.labelStockDeltaY.Name = "labelStockDeltaY";
            this.labelStockDeltaY.Size = new System.Drawing.Size(16, 23);
            this.labelStockDeltaY.TabIndex = 0;
            this.labelStockDeltaY.Text = "Y";
            this.labelStockDeltaY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxStockDeltaY
            // 
            this.textBoxStockDeltaY.Location = new System.Drawing.Point(225, 441);
            this.textBoxStockDeltaY.Name = "textBoxStockDeltaY";
            this.textBoxStockDeltaY.Size = new System.Drawing.Size(64, 20);
            this.textBoxStockDeltaY.TabIndex = 19;
            this.textBoxStockDeltaY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelStockDeltaZ
            // 
            this.labelStockDeltaZ.Location = new System.Drawing.Point(295, 441);
            this.labelStockDeltaZ.Name = "labelStockDeltaZ";
            this.labelStockDeltaZ.Size = new System.Drawing.Size(24, 23);
            this.labelStockDeltaZ.TabIndex = 0;
            this.labelStockDeltaZ.Text = "Z";
            this.labelStockDeltaZ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxStockDeltaZ
            // 
            this.textBoxStockDeltaZ.Location = new System.Drawing.Point(317, 441);
            this.textBoxStockDeltaZ.Name = "textBoxStockDeltaZ";
            this.textBoxStockDeltaZ.Size = new System.Drawing.Size(64, 20);
            this.textBoxStockDeltaZ.TabIndex = 20;
            this.textBoxStockDeltaZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelStockDeltaX
            // 
            this.labelStockDeltaX.Location = new System.Drawing.Point(100, 441);
            this.labelStockDeltaX.Name = "labelStockDeltaX";
            this.labelStockDeltaX.Size = new System.Drawing.Size(16, 23);
            this.labelStockDeltaX.TabIndex = 0;
            this.labelStockDeltaX.Text = "X";
            this.labelStockDeltaX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBoxUseViews
            // 
            this.checkBoxUseViews.Location = new System.Drawing.Point(117, 304);
            this.checkBoxUseViews.Name = "checkBoxUseViews";
            this.checkBoxUseViews.Size = new System.Drawing.Size(264, 24);
            this.checkBoxUseViews.TabIndex = 11;
            this.checkBoxUseViews.Text = "Use Views from Setup Template";
            // 
            // groupSep1
            // 
            this.groupSep1.Location = new System.Drawing.Point(7, 854);
            // Rule line between the NC file buttons and the run/output buttons; TabStop false
            // keeps it out of keyboard navigation.
            this.groupSep1.Name = "groupSep1";
            this.groupSep1.Size = new System.Drawing.Size(466, 8);
            this.groupSep1.TabIndex = 49;
            this.groupSep1.TabStop = false;
            // 
            // labelProgramZeroFrom
            // 
            this.labelProgramZeroFrom.Location = new System.Drawing.Point(6, 80);
            this.labelProgramZeroFrom.Name = "labelProgramZeroFrom";
            this.labelProgramZeroFrom.Size = new System.Drawing.Size(136, 16);
            this.labelProgramZeroFrom.TabIndex = 0;
            this.labelProgramZeroFrom.Text = "Program Zero From";
            this.labelProgramZeroFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelProgramZeroTo
            // 
            this.labelProgramZeroTo.Location = new System.Drawing.Point(6, 106);
            this.labelProgramZeroTo.Name = "labelProgramZeroTo";
            this.labelProgramZeroTo.Size = new System.Drawing.Size(136, 16);
            this.labelProgramZeroTo.TabIndex = 0;
            this.labelProgramZeroTo.Text = "Program Zero To";
            this.labelProgramZeroTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxRetainSetups
            // 
            this.checkBoxRetainSetups.AutoSize = true;
            this.checkBoxRetainSetups.Location = new System.Drawing.Point(120, 95);
            this.checkBoxRetainSetups.Name = "checkBoxRetainSetups";
            this.checkBoxRetainSetups.Size = new System.Drawing.Size(199, 17);
            this.checkBoxRetainSetups.TabIndex = 6;
            this.checkBoxRetainSetups.Text = "Retain Setups from Project Template";
            this.checkBoxRetainSetups.UseVisualStyleBackColor = true;
            // 
            // labelTableName
            // 
            this.labelTableName.AutoSize = true;
            this.labelTableName.Location = new System.Drawing.Point(6, 27);
            this.labelTableName.Name = "labelTableName";
            this.labelTableName.Size = new System.Drawing.Size(63, 13);
            this.labelTableName.TabIndex = 0;
            this.labelTableName.Text = "Table name";
            // 
            // comboBoxTableName
            // 
            this.comboBoxTableName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxTableName.FormattingEnabled = true;
            this.comboBoxTableName.Location = new System.Drawing.Point(120, 19);
            this.comboBoxTableName.Name = "comboBoxTableName";
            this.comboBoxTableName.Size = new System.Drawing.Size(138, 21);
            this.comboBoxTableName.TabIndex = 22;
            // 
            // labelRegisterNum
            // 
            this.labelRegisterNum.AutoSize = true;
            this.labelRegisterNum.Location = new System.Drawing.Point(6, 57);
            this.labelRegisterNum.Name = "labelRegisterNum";
            this.labelRegisterNum.Size = new System.Drawing.Size(46, 13);
            this.labelRegisterNum.TabIndex = 53;
            this.labelRegisterNum.Text = "Register";
            // 
            // textBoxRegisterNum
            // 
            this.textBoxRegisterNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRegisterNum.Location = new System.Drawing.Point(120, 50);
            this.textBoxRegisterNum.Name = "textBoxRegisterNum";
            this.textBoxRegisterNum.Size = new System.Drawing.Size(138, 20);
            this.textBoxRegisterNum.TabIndex = 23;
            // 
            // groupBoxGCodeTable
            // 
            this.groupBoxGCodeTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            // The table-name, register and program-zero controls are children of this group box.
            // Their Locations are measured from the box's top-left corner at (103, 511), not from
            // the form.
            this.groupBoxGCodeTable.Controls.Add(this.comboBoxProgramZeroTo);
            this.groupBoxGCodeTable.Controls.Add(this.comboBoxProgramZeroFrom);
            this.groupBoxGCodeTable.Controls.Add(this.comboBoxTableName);
            this.groupBoxGCodeTable.Controls.Add(this.textBoxRegisterNum);
            this.groupBoxGCodeTable.Controls.Add(this.labelTableName);
            this.groupBoxGCodeTable.Controls.Add(this.labelProgramZeroTo);
            this.groupBoxGCodeTable.Controls.Add(this.labelRegisterNum);
            this.groupBoxGCodeTable.Controls.Add(this.labelProgramZeroFrom);
            this.groupBoxGCodeTable.Location = new System.Drawing.Point(103, 511);
            this.groupBoxGCodeTable.Name = "groupBoxGCodeTable";
            this.groupBoxGCodeTable.Size = new System.Drawing.Size(278, 129);
            this.groupBoxGCodeTable.TabIndex = 55;
            this.groupBoxGCodeTable.TabStop = false;
            this.groupBoxGCodeTable.Text = "PELLEFEN GCode Table";
            // 
            // comboBoxProgramZeroTo
            // 
            this.comboBoxProgramZeroTo.FormattingEnabled = true;
            this.comboBoxProgramZeroTo.Location = new System.Drawing.Point(120, 100);
            this.comboBoxProgramZeroTo.Name = "comboBoxProgramZeroTo";
            this.comboBoxProgramZeroTo.Size = new System.Drawing.Size(135, 21);
            this.comboBoxProgramZeroTo.TabIndex = 25;
            // 
            // comboBoxProgramZeroFrom
            // 
            this.comboBoxProgramZeroFrom.FormattingEnabled = true;
            this.comboBoxProgramZeroFrom.Location = new System.Drawing.Point(120, 75);
            this.comboBoxProgramZeroFrom.Name = "comboBoxProgramZeroFrom";
            this.comboBoxProgramZeroFrom.Size = new System.Drawing.Size(136, 21);
            this.comboBoxProgramZeroFrom.TabIndex = 24;
            // 
            // labelPartSTLFile
            // 
            this.labelPartSTLFile.Location = new System.Drawing.Point(14, 360);
            this.labelPartSTLFile.Name = "labelPartSTLFile";
            this.labelPartSTLFile.Size = new System.Drawing.Size(100, 23);
            this.labelPartSTLFile.TabIndex = 56;
            this.labelPartSTLFile.Text = "Part STL File";
            this.labelPartSTLFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelFixtureSTLFile
            // 
            this.labelFixtureSTLFile.Location = new System.Drawing.Point(12, 384);
            this.labelFixtureSTLFile.Name = "labelFixtureSTLFile";
            this.labelFixtureSTLFile.Size = new System.Drawing.Size(100, 23);
            this.labelFixtureSTLFile.TabIndex = 57;
            this.labelFixtureSTLFile.Text = "Fixture STL File";
            this.labelFixtureSTLFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxPartSTLFile
            // 
            this.textBoxPartSTLFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPartSTLFile.Location = new System.Drawing.Point(120, 360);
            this.textBoxPartSTLFile.Name = "textBoxPartSTLFile";
            this.textBoxPartSTLFile.Size = new System.Drawing.Size(258, 20);
            this.textBoxPartSTLFile.TabIndex = 14;
            // 
            // textBoxFixtureSTLFile
            // 
            this.textBoxFixtureSTLFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFixtureSTLFile.Location = new System.Drawing.Point(119, 386);
            this.textBoxFixtureSTLFile.Name = "textBoxFixtureSTLFile";
            this.textBoxFixtureSTLFile.Size = new System.Drawing.Size(258, 20);
            this.textBoxFixtureSTLFile.TabIndex = 16;
            // 
            // buttonBrowsePartSTLFile
            // 
            this.buttonBrowsePartSTLFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowsePartSTLFile.Location = new System.Drawing.Point(388, 360);
            this.buttonBrowsePartSTLFile.Name = "buttonBrowsePartSTLFile";
            this.buttonBrowsePartSTLFile.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowsePartSTLFile.TabIndex = 15;
            this.buttonBrowsePartSTLFile.Text = "Browse";
            this.buttonBrowsePartSTLFile.UseVisualStyleBackColor = true;
            this.buttonBrowsePartSTLFile.Click += new System.EventHandler(this.buttonBrowsePartSTLFile_Click);
            // 
            // buttonBrowseFixtureSTLFile
            // 
            this.buttonBrowseFixtureSTLFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseFixtureSTLFile.Location = new System.Drawing.Point(388, 386);
            this.buttonBrowseFixtureSTLFile.Name = "buttonBrowseFixtureSTLFile";
            this.buttonBrowseFixtureSTLFile.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseFixtureSTLFile.TabIndex = 17;
            this.buttonBrowseFixtureSTLFile.Text = "Browse";
            this.buttonBrowseFixtureSTLFile.UseVisualStyleBackColor = true;
            this.buttonBrowseFixtureSTLFile.Click += new System.EventHandler(this.buttonBrowseFixtureSTLFile_Click);
            // 
            // comboBoxAttachComponentName
            // 
            this.comboBoxAttachComponentName.FormattingEnabled = true;
            this.comboBoxAttachComponentName.Location = new System.Drawing.Point(223, 476);
            this.comboBoxAttachComponentName.Name = "comboBoxAttachComponentName";
            this.comboBoxAttachComponentName.Size = new System.Drawing.Size(140, 21);
            this.comboBoxAttachComponentName.TabIndex = 21;
            // 
            // labelModelCsys
            // 
            this.labelModelCsys.Location = new System.Drawing.Point(120, 409);
            this.labelModelCsys.Name = "labelModelCsys";
            this.labelModelCsys.Size = new System.Drawing.Size(169, 23);
            this.labelModelCsys.TabIndex = 58;
            this.labelModelCsys.Text = "Model Csys";
            this.labelModelCsys.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonClearModelCsys
            // 
            this.buttonClearModelCsys.Location = new System.Drawing.Point(301, 412);
            this.buttonClearModelCsys.Name = "buttonClearModelCsys";
            this.buttonClearModelCsys.Size = new System.Drawing.Size(75, 23);
            this.buttonClearModelCsys.TabIndex = 59;
            this.buttonClearModelCsys.Text = "Clear";
            this.buttonClearModelCsys.UseVisualStyleBackColor = true;
            this.buttonClearModelCsys.Click += new System.EventHandler(this.buttonClearModelCsys_Click);
            // 
            // buttonBrowseModelCsys
            // 
            this.buttonBrowseModelCsys.Location = new System.Drawing.Point(388, 411);
            this.buttonBrowseModelCsys.Name = "buttonBrowseModelCsys";
            this.buttonBrowseModelCsys.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseModelCsys.TabIndex = 60;
            this.buttonBrowseModelCsys.Text = "Browse";
            this.buttonBrowseModelCsys.UseVisualStyleBackColor = true;
            this.buttonBrowseModelCsys.Click += new System.EventHandler(this.buttonBrowseModelCsys_Click);
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            // AutoScroll and a 947-pixel-high client area let the form scroll when the screen is
            // shorter than the layout.
            this.AutoScroll = true;
            // Escape triggers buttonCancel, which closes the dialog with DialogResult.Cancel.
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(477, 947);
            this.Controls.Add(this.buttonBrowseModelCsys);
            this.Controls.Add(this.buttonClearModelCsys);
            this.Controls.Add(this.labelModelCsys);
            this.Controls.Add(this.comboBoxAttachComponentName);
            this.Controls.Add(this.buttonBrowseFixtureSTLFile);
            this.Controls.Add(this.buttonBrowsePartSTLFile);
            this.Controls.Add(this.textBoxFixtureSTLFile);
            this.Controls.Add(this.textBoxPartSTLFile);
            this.Controls.Add(this.labelFixtureSTLFile);
            this.Controls.Add(this.labelPartSTLFile);
            this.Controls.Add(this.groupBoxGCodeTable);
            this.Controls.Add(this.checkBoxRetainSetups);
            this.Controls.Add(this.groupSep1);
            this.Controls.Add(this.checkBoxUseViews);
            this.Controls.Add(this.labelStockDeltaX);
            this.Controls.Add(this.textBoxStockDeltaZ);
            this.Controls.Add(this.textBoxStockDeltaY);
            this.Controls.Add(this.textBoxStockDeltaX);
            this.Controls.Add(this.textBoxStockSTLFile);
            this.Controls.Add(this.textBoxProjectTemplate);
            this.Controls.Add(this.textBoxFilename);
            this.Controls.Add(this.textBoxSetupTemplate);
            this.Controls.Add(this.textBoxOutputDirectory);
            this.Controls.Add(this.labelStockDeltaZ);
            this.Controls.Add(this.labelStockDeltaY);
            this.Controls.Add(this.labelStockDeltas);
            this.Controls.Add(this.buttonBrowseStockSTLFile);
            this.Controls.Add(this.labelStockSTLFile);
            this.Controls.Add(this.labelAttachComponentName);
            this.Controls.Add(this.groupBoxNCProgramType);
            this.Controls.Add(this.groupBoxSep2);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonOutputFiles);
            this.Controls.Add(this.buttonRunPellefen);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.labelNCProgramFiles);
            this.Controls.Add(this.listBoxNCProgramFiles);
            this.Controls.Add(this.buttonOptions);
            this.Controls.Add(this.labelSettings);
            this.Controls.Add(this.listBoxOperations);
            this.Controls.Add(this.labelOperations);
            this.Controls.Add(this.labelProjectTemplate);
            this.Controls.Add(this.buttonBrowseProjectTemplate);
            this.Controls.Add(this.labelFilename);
            this.Controls.Add(this.buttonBrowseSetupTemplate);
            this.Controls.Add(this.buttonBrowseOutputDirectory);
            this.Controls.Add(this.checkBoxUseTools);
            this.Controls.Add(this.labelSetupTemplate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelOutputDirectory);
            // Neither minimize nor maximize is offered.
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            // Placeholder title; the constructor replaces it with the localized mcDialogTitle
            // text.
            this.Text = "PELLEFEN";
            this.groupBoxNCProgramType.ResumeLayout(false);
            this.groupBoxGCodeTable.ResumeLayout(false);
            this.groupBoxGCodeTable.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        /// <summary>
        /// Saves the global values, then the per-operation values, calls vcFini, and disposes the
        /// form, which ends the ShowDialog in the constructor. The per-operation save covers only
        /// the operation currently shown. Values edited for other operations were written when the
        /// selection moved away from them.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            saveGlobalData();
            saveSetupData();
            classVcHookDll.vcFini();
            // Disposing the form while it is shown destroys its window and ends the modal loop, so
            // control returns to the code that constructed the form.
            Dispose(true);
        }

        /// <summary>
        /// Runs the same two saves and the same vcFini call as OK but leaves the dialog open. The
        /// user can keep editing, and a later OK or Apply repeats the saves.
        /// </summary>
        private void buttonApply_Click(object sender, System.EventArgs e)
        {
            saveGlobalData();
            saveSetupData();
            classVcHookDll.vcFini();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
        }


		/// <summary>
		/// Any non-empty text, even a single space, enables both check boxes; empty text disables
		/// them. Disabling leaves their Checked state alone, so saveSetupData still sends the
		/// previous 1 or 0.
		/// </summary>
		private void textBoxSetupTemplate_TextChanged(object sender, System.EventArgs e)
        {
            if (textBoxSetupTemplate.Text.Length > 0)
            {
                checkBoxUseTools.Enabled = true;
                checkBoxUseViews.Enabled = true;
            }
            else
            {
                checkBoxUseTools.Enabled = false;
                checkBoxUseViews.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the shared file dialog preset to the current project template and starting in the
        /// working directory. Only OK copies the chosen path back; Cancel leaves the text box as it
        /// was. The localized filter must follow the OpenFileDialog form of description and pattern
        /// pairs separated by bars; otherwise setting Filter throws ArgumentException.
        /// </summary>
        private void buttonBrowseProjectTemplate_Click(object sender, System.EventArgs e)
        {
            StringBuilder filter = new StringBuilder(1024);
            // The same buffer holds first the filter and then the title. Each value is copied out
            // with ToString before the next lookup reuses the buffer.
            classVcHookDll.vcGetNativeText("mcTemplateFileFilter:Project Files (*.VCProject)|*.VCProject|User Files (*.usr)|*.usr|All Files (*.*)|*.*", filter);
            openFileDialog1.Filter = filter.ToString();
            classVcHookDll.vcGetNativeText("mcSelectProjectTemplateFile:Select Project Template File", filter);
            openFileDialog1.Title = filter.ToString();
            openFileDialog1.FileName = textBoxProjectTemplate.Text;
            openFileDialog1.InitialDirectory = textBoxOutputDirectory.Text;
            // Any result other than OK, including Cancel, leaves textBoxProjectTemplate unchanged.
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textBoxProjectTemplate.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Same pattern as the project-template browse. A chosen path is written into
        /// textBoxSetupTemplate, which raises TextChanged and enables the tools and views check
        /// boxes.
        /// </summary>
        private void buttonBrowseSetupTemplate_Click(object sender, System.EventArgs e)
        {
            StringBuilder filter = new StringBuilder(1024);
            classVcHookDll.vcGetNativeText("mcTemplateFileFilter:User Files (*.usr)|*.usr|IP Files (*.ip)|*.ip|All Files (*.*)|*.*", filter);
            openFileDialog1.Filter = filter.ToString();
            classVcHookDll.vcGetNativeText("mcSelectSetupTemplateFile:Select Setup Template File", filter);
            openFileDialog1.Title = filter.ToString();
            openFileDialog1.FileName = textBoxSetupTemplate.Text;
            openFileDialog1.InitialDirectory = textBoxOutputDirectory.Text;
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textBoxSetupTemplate.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Same shared-dialog pattern for the stock STL path. The path reaches the hook only when
        /// saveSetupData next runs, from OK, Apply, output files or an operation change.
        /// </summary>
        private void buttonBrowseStockSTLFile_Click(object sender, System.EventArgs e)
        {
            StringBuilder filter = new StringBuilder(1024);
            classVcHookDll.vcGetNativeText("mcSTLFileFilter:STL Files (*.stl)|*.stl|All Files (*.*)|*.*", filter);
            openFileDialog1.Filter = filter.ToString();
            classVcHookDll.vcGetNativeText("mcSelectStockSTLFile:Select a Stock STL File", filter);
            openFileDialog1.Title = filter.ToString();
            openFileDialog1.FileName = textBoxStockSTLFile.Text;
            openFileDialog1.InitialDirectory = textBoxOutputDirectory.Text;
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textBoxStockSTLFile.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Part STL version of the stock browse; only the title identifier and the target text box
        /// differ.
        /// </summary>
        private void buttonBrowsePartSTLFile_Click(object sender, System.EventArgs e)
        {
            StringBuilder filter = new StringBuilder(1024);
            classVcHookDll.vcGetNativeText("mcSTLFileFilter:STL Files (*.stl)|*.stl|All Files (*.*)|*.*", filter);
            openFileDialog1.Filter = filter.ToString();
            classVcHookDll.vcGetNativeText("mcSelectPartSTLFile:Select a Part STL File", filter);
            openFileDialog1.Title = filter.ToString();
            openFileDialog1.FileName = textBoxPartSTLFile.Text;
            openFileDialog1.InitialDirectory = textBoxOutputDirectory.Text;
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textBoxPartSTLFile.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Fixture STL version of the stock browse; only the title identifier and the target text
        /// box differ.
        /// </summary>
        private void buttonBrowseFixtureSTLFile_Click(object sender, System.EventArgs e)
        {
            StringBuilder filter = new StringBuilder(1024);
            classVcHookDll.vcGetNativeText("mcSTLFileFilter:STL Files (*.stl)|*.stl|All Files (*.*)|*.*", filter);
            openFileDialog1.Filter = filter.ToString();
            classVcHookDll.vcGetNativeText("mcSelectFixtureSTLFile:Select a Fixture STL File", filter);
            openFileDialog1.Title = filter.ToString();
            openFileDialog1.FileName = textBoxFixtureSTLFile.Text;
            openFileDialog1.InitialDirectory = textBoxOutputDirectory.Text;
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textBoxFixtureSTLFile.Text = openFileDialog1.FileName;
            }
        }



        /// <summary>
        /// Shows the folder browser rooted at My Computer, preselected on the current working
        /// directory, with creation of new folders allowed. Only OK replaces the text. The value
        /// reaches the hook through saveGlobalData, and every file browse handler uses this text
        /// box as its starting directory.
        /// </summary>
        private void buttonBrowseOutputDirectory_Click(object sender, System.EventArgs e)
        {
            StringBuilder description = new StringBuilder(1024);
            classVcHookDll.vcGetNativeText("mcSelectDefaultDirectory:Select the directory that you want to use as the default.", description);
            folderBrowserDialog1.Description = description.ToString();
            folderBrowserDialog1.ShowNewFolderButton = true;
            folderBrowserDialog1.RootFolder = System.Environment.SpecialFolder.MyComputer;
            folderBrowserDialog1.SelectedPath = textBoxOutputDirectory.Text;
            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                textBoxOutputDirectory.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// Moves the per-operation controls to the newly selected operation in three steps. It
        /// saves the controls unless form_init is set, points the hook at the new index with
        /// vcSetOperationIndex, and then refills every per-operation control from the hook. Each
        /// drop-down list is rebuilt before its Text is set, so a stored name shows as a selection
        /// when it is one of the new items.
        /// </summary>
        private void listBoxOperations_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            StringBuilder temp = new StringBuilder(1024);
            int i;
            int numItems;
            int numNCFiles;
            int numAttachComps;

            // Captured up front and used at the end to empty the NC list. saveSetupData does not
            // change the list, so this still equals the list's count when the removal loop runs.
            numNCFiles = listBoxNCProgramFiles.Items.Count;
            
            if (form_init == false) {
                // Runs while the hook still holds the previous operation index, so the values on
                // screen are saved under the operation being left.
                saveSetupData();
            }

            classVcHookDll.vcGetNativeText("mcSettingsForOperation:Settings for Operation", temp);
            // With MultiExtended, deselecting every item leaves SelectedItem null and
            // SelectedIndex -1, and -1 is then the value passed to vcSetOperationIndex.
            if (listBoxOperations.SelectedItem == null)
            {
                this.labelSettings.Text = temp.ToString();
            }
            else 
            {
                // The label reads the caption, a space, then the selected name. When several items
                // are selected, SelectedItem is only one of them.
                this.labelSettings.Text = temp.ToString() + " " + listBoxOperations.SelectedItem.ToString();
            }
            // This call must stay after the save and before every getter below, because the
            // getters are read after the index has been set to the new selection.
            classVcHookDll.vcSetOperationIndex(listBoxOperations.SelectedIndex);

            // Program Zero From
            numItems = classVcHookDll.vcInitComponentList();
            // The count came from vcInitComponentList. Items are fetched for indices 0 to count-1,
            // so a count of 0 or less leaves the list empty.
            this.comboBoxProgramZeroFrom.Items.Clear();
            this.comboBoxProgramZeroFrom.Text = "";
            for (i = 0; i < numItems; i++)
            {
                classVcHookDll.vcGetComponent(i, temp, temp.Capacity);
                this.comboBoxProgramZeroFrom.Items.Add(temp.ToString());
            }

            // The attach list is refilled the same way, from the count returned by
            // vcGetNumAttachComponents and one vcGetAttachComponent call per index.
            this.comboBoxAttachComponentName.Items.Clear();
            this.comboBoxAttachComponentName.Text = "";
            numAttachComps = classVcHookDll.vcGetNumAttachComponents();
            for (i = 0; i < numAttachComps; i++)
            {
                classVcHookDll.vcGetAttachComponent(i, temp, temp.Capacity);
                this.comboBoxAttachComponentName.Items.Add(temp.ToString());
            }

            // Program Zero To
            this.comboBoxProgramZeroTo.Items.Clear();
            // Text is cleared together with the items, so a stale value cannot remain if the
            // getter below returns an empty string.
            this.comboBoxProgramZeroTo.Text = "";
            numItems = classVcHookDll.vcInitProgramZeroToList();
            for (i = 0; i < numItems; i++)
            {
                classVcHookDll.vcGetProgramZeroToItem(i, temp, temp.Capacity);
                this.comboBoxProgramZeroTo.Items.Add(temp.ToString());
            }

            // The stored names are assigned only after all three lists are filled. A name equal to
            // a list item shows as selected; any other name is shown as free text.
            classVcHookDll.vcGetAttachName(temp, temp.Capacity);
            this.comboBoxAttachComponentName.Text = temp.ToString();
            classVcHookDll.vcGetProgramZeroFrom(temp, temp.Capacity);
            this.comboBoxProgramZeroFrom.Text = temp.ToString();

            classVcHookDll.vcGetProgramZeroTo(temp, temp.Capacity);
            this.comboBoxProgramZeroTo.Text = temp.ToString();

            // Assigning the template raises TextChanged only when the text differs. The enabled
            // states are also set explicitly, so they are correct when the text is unchanged.
            classVcHookDll.vcGetSetupTemplate(temp, temp.Capacity);
            this.textBoxSetupTemplate.Text = temp.ToString();
            this.checkBoxUseTools.Enabled = (this.textBoxSetupTemplate.Text.Length > 0);
            this.checkBoxUseTools.Checked = classVcHookDll.vcGetUseRefLib() == 1;
            this.checkBoxUseViews.Enabled = (this.textBoxSetupTemplate.Text.Length > 0);
            this.checkBoxUseViews.Checked = classVcHookDll.vcGetUseRefViw() == 1;

            classVcHookDll.vcGetStkStlFil(temp, temp.Capacity);
            this.textBoxStockSTLFile.Text = temp.ToString();
            classVcHookDll.vcGetPrtStlFil(temp, temp.Capacity);
            this.textBoxPartSTLFile.Text = temp.ToString();
            classVcHookDll.vcGetFxtStlFil(temp, temp.Capacity);
            this.textBoxFixtureSTLFile.Text = temp.ToString();

            // The model csys is not among the values saveSetupData writes. Here it is only
            // displayed, and only the browse and clear buttons change it.
            this.getModelCsys();

            classVcHookDll.vcGetStkDeltaX(temp, temp.Capacity);
            this.textBoxStockDeltaX.Text = temp.ToString();
            classVcHookDll.vcGetStkDeltaY(temp, temp.Capacity);
            this.textBoxStockDeltaY.Text = temp.ToString();
            classVcHookDll.vcGetStkDeltaZ(temp, temp.Capacity);
            this.textBoxStockDeltaZ.Text = temp.ToString();

            // getTableName clears and rebuilds the table-name list for this operation, adding a
            // custom fifth entry when the stored name matches none of the four choices.
            this.getTableName();
            classVcHookDll.vcGetRegisterNum(temp, temp.Capacity);
            this.textBoxRegisterNum.Text = temp.ToString();

            classVcHookDll.vcGetProgramZeroTo(temp, temp.Capacity);
            this.comboBoxProgramZeroTo.Text = temp.ToString();

            // radioButtonNCI_CheckedChanged runs only if the flag differs from the previous
            // operation's. If the flag is the same, the list's enabled state, already right for
            // that value, stays as it is.
            this.radioButtonNCI.Checked = classVcHookDll.vcGetVerifyNCI() == 1;
            this.radioButtonGCode.Checked = !this.radioButtonNCI.Checked;

            // Removing index 0 numNCFiles times empties the list. With three files, the first item
            // is removed three times and nothing remains.
            for (i = 0; i < numNCFiles; i++)
            {
                this.listBoxNCProgramFiles.Items.RemoveAt(0);
            }
            // The new operation's files are then added back in index order from 0 to count-1.
            numItems = classVcHookDll.vcGetNumNCPrograms();
            for (i = 0; i < numItems; i++)
            {
                classVcHookDll.vcGetNCProgram(i, temp, temp.Capacity);
                this.listBoxNCProgramFiles.Items.Add(temp.ToString());
            }
        }

        /// <summary>
        /// Constructs Form2 and keeps no reference to it. Nothing is saved before the call or read
        /// back after it, so this form's controls are not refreshed from anything Form2 changes.
        /// </summary>
        private void buttonOptions_Click(object sender, System.EventArgs e)
        {
            new MCPellefen2.Form2();
        }

        /// <summary>
        /// Lets the user pick one file and appends its full path to the NC list without checking
        /// for duplicates, so the same file can appear twice. The list reaches the hook only on the
        /// next saveSetupData.
        /// </summary>
        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            StringBuilder filter = new StringBuilder(1024);
            classVcHookDll.vcGetNativeText("mcGCodeFileFilter:GCode Files (*.nc)|*.nc|All Files (*.*)|*.*", filter);
            openFileDialog1.Filter = filter.ToString();
            classVcHookDll.vcGetNativeText("mcSelectGCodeFile:Select a GCode file.", filter);
            openFileDialog1.Title = filter.ToString();
            openFileDialog1.InitialDirectory = textBoxOutputDirectory.Text;
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                listBoxNCProgramFiles.Items.Add(openFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Removes every selected NC file. Nothing reaches the hook until saveSetupData next runs,
        /// so Cancel after Remove leaves the stored list as it was.
        /// </summary>
        private void buttonRemove_Click(object sender, System.EventArgs e)
        {
            int index;
            // The selected indices are copied into an array first, because removing items changes
            // SelectedIndices while the loop runs. The copy holds the indices in ascending order.
            int[] selected = new int[this.listBoxNCProgramFiles.SelectedIndices.Count];
            this.listBoxNCProgramFiles.SelectedIndices.CopyTo(selected, 0);
            // Removal runs from the highest index down, so an earlier removal never shifts a
            // position still to be removed. With items 1 and 3 selected, removing 3 and then 1
            // deletes the right files. Removing 1 first would move the old item 4 into position 3,
            // and the wrong file would go.
            for (index = selected.Length - 1; index >= 0; index--)
            {
                this.listBoxNCProgramFiles.Items.RemoveAt(selected[index]);
            }
        }

        /// <summary>
        /// Saves all controls, builds one 0-or-1 flag per operation from the list's selection, and
        /// passes the array and a message buffer to vcOutputProjectFiles. With three operations and
        /// the first and third selected, the array is {1, 0, 1}. A nonzero result shows the
        /// buffer's text in a message box. The AppStarting cursor covers the call and is restored
        /// before any message appears.
        /// </summary>
        private void buttonOutputFiles_Click(object sender, System.EventArgs e)
        {
            int i;
            int NumOps;
            int result;
            StringBuilder buf = new StringBuilder(1024);
            System.Windows.Forms.Cursor SaveCursor;

            SaveCursor = Cursor;
            Cursor = Cursors.AppStarting;
            // Saving first means the hook holds the on-screen global values and the current
            // operation's values before any output is produced.
            saveGlobalData();
            saveSetupData();

            NumOps = this.listBoxOperations.Items.Count;
            // The array length always equals the number of listed operations, so position i
            // corresponds to list item i.
            int[] SelectedOps = new int[NumOps];

            for (i = 0; i < NumOps; i++)
            {
                if (this.listBoxOperations.GetSelected(i))
                {
                    SelectedOps[i] = 1;
                }
                else
                {
                    SelectedOps[i] = 0;
                }
            }
            
            result = classVcHookDll.vcOutputProjectFiles(SelectedOps, buf);

            Cursor = SaveCursor;
            // A zero result shows nothing and the buffer is not read.
            if (result != 0)
            {
                System.Windows.Forms.MessageBox.Show(buf.ToString());
            }
        }

        /// <summary>
        /// Calls vcRun without saving. Edits made since the last OK, Apply, output or operation
        /// change are not written by this handler.
        /// </summary>
        private void buttonRunPellefen_Click(object sender, System.EventArgs e)
        {
            classVcHookDll.vcRun();
        }

        /// <summary>
        /// Selecting NCI disables the NC file list and its label; selecting G-code enables them.
        /// The files stay in the list in both cases.
        /// </summary>
        private void radioButtonNCI_CheckedChanged(object sender, System.EventArgs e)
        {
            this.labelNCProgramFiles.Enabled = !this.radioButtonNCI.Checked;
            this.listBoxNCProgramFiles.Enabled = !this.radioButtonNCI.Checked;
        }

        /// <summary>
        /// Passes a buffer to vcBrowseModelCsys and updates the label only when the result is
        /// nonzero; on zero the label keeps its old text. The caption is copied out before the same
        /// buffer receives the name. Unlike getModelCsys, a blank returned name is shown as blank
        /// rather than replaced with None.
        /// </summary>
        private void buttonBrowseModelCsys_Click(object sender, System.EventArgs e)
        {
            StringBuilder modelCsys = new StringBuilder(1024);

            classVcHookDll.vcGetNativeText("mcModelCsys:Model Csys", modelCsys);
            string labelModelCsysString = modelCsys.ToString() + " ";
            int result = classVcHookDll.vcBrowseModelCsys(modelCsys, modelCsys.Capacity);

            if (result != 0)
            {
                this.labelModelCsys.Text = labelModelCsysString + modelCsys.ToString();
            }
        }

        /// <summary>
        /// Resets the label to the localized caption plus the localized None text, then calls
        /// vcClearModelCsys. The label is changed before the hook call, and the hook's result is
        /// not checked.
        /// </summary>
        private void buttonClearModelCsys_Click(object sender, System.EventArgs e)
        {
            StringBuilder modelCsys = new StringBuilder(1024);

            classVcHookDll.vcGetNativeText("mcModelCsys:Model Csys", modelCsys);
            string labelModelCsysString = modelCsys.ToString() + " ";
            classVcHookDll.vcGetNativeText("mcNone:None", modelCsys);
            this.labelModelCsys.Text = labelModelCsysString + modelCsys.ToString();

            classVcHookDll.vcClearModelCsys();
        }
    }
}
