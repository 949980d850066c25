/*
 * Options dialog that reads four settings through classVcHookDll, shows them as radio buttons and
 * a check box, and writes them back. The constructor fills every caption and tooltip via
 * vcGetNativeText, loads the current values, then calls ShowDialog itself, so constructing Form2
 * blocks until the dialog closes. OK and Apply write the same four values back, while Cancel and
 * Escape close without writing anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MCPellefen2
{
	/// <summary>
	/// Summary description for Form2.
	/// </summary>
	public class Form2 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBoxProcess;
		private System.Windows.Forms.RadioButton radioButtonInteractive;
		private System.Windows.Forms.RadioButton radioButtonBatch;
		private System.Windows.Forms.GroupBox groupBoxCutMode;
		private System.Windows.Forms.RadioButton radioButtonStandard;
		private System.Windows.Forms.RadioButton radioButtonFastMill;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonApply;
		/// <summary>
		/// Has no Click handler; as the form's CancelButton with DialogResult.Cancel, it ends the
		/// modal dialog, just as Escape does, without calling any setter.
		/// </summary>
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBoxOperations;
		private System.Windows.Forms.RadioButton radioButtonAllOperations;
		private System.Windows.Forms.RadioButton radioButtonSelectedOperations;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkBoxOpsInSingleSetup;
		/// <summary>
		/// Container that owns toolTip1, which is why the tooltip is created with it; Dispose
		/// releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Form2()
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// One buffer with a capacity of 1024 is reused for every lookup, and each control
			// reads it with ToString right after its vcGetNativeText call, before the next lookup
			// reuses it.
			System.Text.StringBuilder sId = new System.Text.StringBuilder(1024);

			//dialog title
			classVcHookDll.vcGetNativeText("mcOptionsDialogTitle:Options", sId);
			this.Text = sId.ToString();

			classVcHookDll.vcGetNativeText("mcProcess:Process", sId);
			groupBoxProcess.Text = sId.ToString();
			classVcHookDll.vcGetNativeText("mcInteractive:Interactive", sId);
			radioButtonInteractive.Text = sId.ToString();
			classVcHookDll.vcGetNativeText("mcBatch:Batch", sId);
			radioButtonBatch.Text = sId.ToString();
			classVcHookDll.vcGetNativeText("mcCutMode:Cut Mode", sId);
			groupBoxCutMode.Text = sId.ToString();
			classVcHookDll.vcGetNativeText("mcStandard:Standard", sId);
			radioButtonStandard.Text = sId.ToString();
			classVcHookDll.vcGetNativeText("mcFastMill:FastMill", sId);
			radioButtonFastMill.Text = sId.ToString();
			classVcHookDll.vcGetNativeText("mcOpsInSingleSetup:Put operations into a single PELLEFEN setup", sId);
			checkBoxOpsInSingleSetup.Text = sId.ToString();
			classVcHookDll.vcGetNativeText("mcOperations:Operations", sId);
			groupBoxOperations.Text = sId.ToString();
			classVcHookDll.vcGetNativeText("mcAllOperations:All Operations", sId);
			radioButtonAllOperations.Text = sId.ToString();
			classVcHookDll.vcGetNativeText("mcSelectedOperations:Selected Operations", sId);
			radioButtonSelectedOperations.Text = sId.ToString();
			classVcHookDll.vcGetNativeText("mcOK:OK", sId);
			buttonOK.Text = sId.ToString();
			classVcHookDll.vcGetNativeText("mcApply:Apply", sId);
			buttonApply.Text = sId.ToString();
			classVcHookDll.vcGetNativeText("mcCancel:Cancel", sId);
			buttonCancel.Text = sId.ToString();

			//tooltips
			classVcHookDll.vcGetNativeText("mcTooltipInteractive:Interactive Tooltip", sId);
			toolTip1.SetToolTip(radioButtonInteractive, sId.ToString());
			classVcHookDll.vcGetNativeText("mcTooltipBatch:Batch Tooltip", sId);
			toolTip1.SetToolTip(radioButtonBatch, sId.ToString());
			classVcHookDll.vcGetNativeText("mcTooltipStandard:Standard Tooltip", sId);
			toolTip1.SetToolTip(radioButtonStandard, sId.ToString());
			classVcHookDll.vcGetNativeText("mcTooltipFastMill:Fastmill Tooltip", sId);
			toolTip1.SetToolTip(radioButtonFastMill, sId.ToString());
			classVcHookDll.vcGetNativeText("mcTooltipAllOperations:All Operations Tooltip", sId);
			toolTip1.SetToolTip(radioButtonAllOperations, sId.ToString());
			classVcHookDll.vcGetNativeText("mcToolTipOpsInSingleSetup:Operations in single setup Tooltip", sId);
			toolTip1.SetToolTip(checkBoxOpsInSingleSetup, sId.ToString());
			classVcHookDll.vcGetNativeText("mcTooltipSelectedOperations:Selected Operations Tooltip", sId);
			toolTip1.SetToolTip(radioButtonSelectedOperations, sId.ToString());
			classVcHookDll.vcGetNativeText("mcTooltipOK:OK Tooltip", sId);
			toolTip1.SetToolTip(buttonOK, sId.ToString());
			classVcHookDll.vcGetNativeText("mcTooltipApply:Apply Tooltip", sId);
			toolTip1.SetToolTip(buttonApply, sId.ToString());
			classVcHookDll.vcGetNativeText("mcTooltipCancel:Cancel Tooltip", sId);
			toolTip1.SetToolTip(buttonCancel, sId.ToString());

			//toggle active to force display
			toolTip1.Active = false;
			toolTip1.Active = true;

			//set the dialog options
			radioButtonInteractive.Checked = (classVcHookDll.vcGetRunType() == 0);
			// The second button of each pair is the complement of the first, so only an exact 0
			// (run type, cut mode) or 1 (all operations) selects the first option; e.g.
			// vcGetRunType returning 2 checks Batch, and a later OK writes 1 rather than 2.
			radioButtonBatch.Checked = !radioButtonInteractive.Checked;
			radioButtonStandard.Checked = (classVcHookDll.vcGetCutMode() == 0);
			radioButtonFastMill.Checked = !radioButtonStandard.Checked;
			radioButtonAllOperations.Checked = (classVcHookDll.vcGetAllOps() == 1);
			radioButtonSelectedOperations.Checked = !radioButtonAllOperations.Checked;
			// The box is checked only for exactly 1; any other value shows unchecked and is saved
			// back as 0.
			checkBoxOpsInSingleSetup.Checked = (classVcHookDll.vcGetOpsInSingleSetup() == 1);

			//modal dialog
			ShowDialog();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is true, components is disposed, which releases toolTip1; the base
			// call then tears down the form and its controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBoxProcess = new System.Windows.Forms.GroupBox();
			this.radioButtonBatch = new System.Windows.Forms.RadioButton();
			this.radioButtonInteractive = new System.Windows.Forms.RadioButton();
			this.groupBoxCutMode = new System.Windows.Forms.GroupBox();
			this.radioButtonFastMill = new System.Windows.Forms.RadioButton();
			this.radioButtonStandard = new System.Windows.Forms.RadioButton();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxOperations = new System.Windows.Forms.GroupBox();
			this.radioButtonSelectedOperations = new System.Windows.Forms.RadioButton();
			this.radioButtonAllOperations = new System.Windows.Forms.RadioButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxOpsInSingleSetup = new System.Windows.Forms.CheckBox();
			this.groupBoxProcess.SuspendLayout();
			this.groupBoxCutMode.SuspendLayout();
			this.groupBoxOperations.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxProcess
			// 
			this.groupBoxProcess.Controls.Add(this.radioButtonBatch);
			this.groupBoxProcess.Controls.Add(this.radioButtonInteractive);
			this.groupBoxProcess.Location = new System.Drawing.Point(16, 16);
			this.groupBoxProcess.Name = "groupBoxProcess";
			this.groupBoxProcess.Size = new System.Drawing.Size(234, 72);
			this.groupBoxProcess.TabIndex = 1;
			this.groupBoxProcess.TabStop = false;
			this.groupBoxProcess.Text = "Process";
			// 
			// radioButtonBatch
			// 
			this.radioButtonBatch.Location = new System.Drawing.Point(16, 40);
			this.radioButtonBatch.Name = "radioButtonBatch";
			this.radioButtonBatch.Size = new System.Drawing.Size(184, 24);
			this.radioButtonBatch.TabIndex = 3;
			this.radioButtonBatch.TabStop = true;
			this.radioButtonBatch.Text = "Batch";
			// 
			// radioButtonInteractive
			// 
			this.radioButtonInteractive.Location = new System.Drawing.Point(16, 16);
			this.radioButtonInteractive.Name = "radioButtonInteractive";
			this.radioButtonInteractive.Size = new System.Drawing.Size(184, 24);
			this.radioButtonInteractive.TabIndex = 2;
			this.radioButtonInteractive.TabStop = true;
			this.radioButtonInteractive.Text = "Interactive";
			// 
			// groupBoxCutMode
			// 
			this.groupBoxCutMode.Controls.Add(this.radioButtonFastMill);
			this.groupBoxCutMode.Controls.Add(this.radioButtonStandard);
			this.groupBoxCutMode.Location = new System.Drawing.Point(16, 104);
			this.groupBoxCutMode.Name = "groupBoxCutMode";
			this.groupBoxCutMode.Size = new System.Drawing.Size(234, 72);
			this.groupBoxCutMode.TabIndex = 4;
			this.groupBoxCutMode.TabStop = false;
			this.groupBoxCutMode.Text = "Cut Mode";
			// 
			// radioButtonFastMill
			// 
			this.radioButtonFastMill.Location = new System.Drawing.Point(16, 40);
			this.radioButtonFastMill.Name = "radioButtonFastMill";
			this.radioButtonFastMill.Size = new System.Drawing.Size(184, 24);
			this.radioButtonFastMill.TabIndex = 6;
			this.radioButtonFastMill.TabStop = true;
			this.radioButtonFastMill.Text = "Fastmill";
			// 
			// radioButtonStandard
			// 
			this.radioButtonStandard.Location = new System.Drawing.Point(16, 16);
			this.radioButtonStandard.Name = "radioButtonStandard";
			this.radioButtonStandard.Size = new System.Drawing.Size(184, 24);
			this.radioButtonStandard.TabIndex = 5;
			this.radioButtonStandard.TabStop = true;
			this.radioButtonStandard.Text = "Standard";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(16, 335);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(64, 23);
			this.buttonOK.TabIndex = 19;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonApply
			// 
			this.buttonApply.Location = new System.Drawing.Point(102, 335);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(64, 23);
			this.buttonApply.TabIndex = 20;
			this.buttonApply.Text = "Apply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(188, 335);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(64, 23);
			this.buttonCancel.TabIndex = 21;
			this.buttonCancel.Text = "Cancel";
			// 
			// groupBoxOperations
			// 
			this.groupBoxOperations.Controls.Add(this.radioButtonSelectedOperations);
			this.groupBoxOperations.Controls.Add(this.radioButtonAllOperations);
			this.groupBoxOperations.Location = new System.Drawing.Point(16, 228);
			this.groupBoxOperations.Name = "groupBoxOperations";
			this.groupBoxOperations.Size = new System.Drawing.Size(234, 72);
			this.groupBoxOperations.TabIndex = 7;
			this.groupBoxOperations.TabStop = false;
			this.groupBoxOperations.Text = "Operations";
			// 
			// radioButtonSelectedOperations
			// 
			this.radioButtonSelectedOperations.Location = new System.Drawing.Point(16, 40);
			this.radioButtonSelectedOperations.Name = "radioButtonSelectedOperations";
			this.radioButtonSelectedOperations.Size = new System.Drawing.Size(192, 24);
			this.radioButtonSelectedOperations.TabIndex = 9;
			this.radioButtonSelectedOperations.TabStop = true;
			this.radioButtonSelectedOperations.Text = "Selected Operations";
			// 
			// radioButtonAllOperations
			// 
			this.radioButtonAllOperations.Location = new System.Drawing.Point(16, 16);
			this.radioButtonAllOperations.Name = "radioButtonAllOperations";
			this.radioButtonAllOperations.Size = new System.Drawing.Size(192, 24);
			this.radioButtonAllOperations.TabIndex = 8;
			this.radioButtonAllOperations.TabStop = true;
			this.radioButtonAllOperations.Text = "All Operations";
			// 
			// toolTip1
			// 
			this.toolTip1.AutoPopDelay = 5000;
			this.toolTip1.InitialDelay = 100;
			this.toolTip1.ReshowDelay = 100;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(16, 316);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(234, 10);
			this.groupBox1.TabIndex = 22;
			this.groupBox1.TabStop = false;
			// 
			// checkBoxOpsInSingleSetup
			// 
			this.checkBoxOpsInSingleSetup.AutoSize = true;
			this.checkBoxOpsInSingleSetup.Location = new System.Drawing.Point(19, 194);
			this.checkBoxOpsInSingleSetup.Name = "checkBoxOpsInSingleSetup";
			this.checkBoxOpsInSingleSetup.Size = new System.Drawing.Size(239, 17);
			this.checkBoxOpsInSingleSetup.TabIndex = 23;
			this.checkBoxOpsInSingleSetup.Text = "Put Operations Into a Single PELLEFEN Setup";
			this.checkBoxOpsInSingleSetup.UseVisualStyleBackColor = true;
			// 
			// Form2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(270, 371);
			this.Controls.Add(this.checkBoxOpsInSingleSetup);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBoxOperations);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxCutMode);
			this.Controls.Add(this.groupBoxProcess);
			this.Location = new System.Drawing.Point(100, 100);
			this.MaximizeBox = false;
			this.Name = "Form2";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Options";
			this.groupBoxProcess.ResumeLayout(false);
			this.groupBoxCutMode.ResumeLayout(false);
			this.groupBoxOperations.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void checkBoxOptiPath_CheckedChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Writes the four settings with the same encoding the constructor reads (interactive 0,
		/// standard 0, all operations 1, single setup 1), then closes and disposes the form; this
		/// mirrors buttonApply_Click, so both must change together.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			//save dialog changes
			classVcHookDll.vcSetRunType(radioButtonInteractive.Checked ? 0 : 1);
			classVcHookDll.vcSetCutMode(radioButtonStandard.Checked ? 0 : 1);
			classVcHookDll.vcSetAllOps(radioButtonAllOperations.Checked ? 1 : 0);
			classVcHookDll.vcSetOpsInSingleSetup(checkBoxOpsInSingleSetup.Checked ? 1 : 0);

			//destroy this dialog box and dispose it
			Close();
			// Dispose(true) releases components and the controls right after Close, so nothing on
			// the form may be used once this handler returns.
			Dispose(true);
		}

		/// <summary>
		/// Makes the same writes as buttonOK_Click but leaves the dialog open, so further changes
		/// can be applied again; a later Cancel skips only the writes made after this point.
		/// </summary>
		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			//save dialog changes
			classVcHookDll.vcSetRunType(radioButtonInteractive.Checked ? 0 : 1);
			classVcHookDll.vcSetCutMode(radioButtonStandard.Checked ? 0 : 1);
			classVcHookDll.vcSetAllOps(radioButtonAllOperations.Checked ? 1 : 0);
			classVcHookDll.vcSetOpsInSingleSetup(checkBoxOpsInSingleSetup.Checked ? 1 : 0);
		}
	}
}
