/*
 * Dialog for choosing which schedules are in use: it moves them between an available list and an
 * in-use list and caps the in-use count at the number returned by the license check. AllScheds
 * comes from the data accessor, and AvailableScheds holds every schedule whose Id is not among the
 * passed-in ones. Both ListBoxes are refilled from these lists after each move, and list entries
 * are matched back to schedules by name.
 */
using BrariDor.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrariDor.Forms
{
	public class SchedSettings : Form
	{
		private List<Schedule> AllScheds = new List<Schedule>();
		private List<Schedule> AvailableScheds = new List<Schedule>();
		private List<Schedule> UsingScheds = new List<Schedule>();

		/// <summary>
		/// Upper bound on in-use schedules, read once from the license check when the dialog is
		/// built.
		/// </summary>
		private int LicenseSchedulesCount;

		public SchedSettings(MeltevanManager manager, List<Schedule> usingShedules)
		{
			InitializeComponent();

			LicenseSchedulesCount = Solrovan.Sys.Configuration.CheckLicense("MELTEVAN_SCH");

			UsingScheds.InsertRange(0, usingShedules);

			AllScheds = manager.DataAccessor.GetSchedules();

			FillAvailableSchedules();

			FillSchedules(AvailableSchedules, AvailableScheds);
			FillSchedules(UsingSchedules, UsingScheds);
		}

		private void FillAvailableSchedules()
		{
			foreach (var schedule in AllScheds)
			{
				if (UsingScheds.Find(sched => sched.Id == schedule.Id) == null)
				{
					AvailableScheds.Add(schedule);
				}
			}
		}
		/// <summary>
		/// Besides refilling one ListBox, turns LeftButton off once the in-use ListBox has reached
		/// the licensed count. Because it reads UsingSchedules, it is called for that box last so
		/// the button matches the refilled list; with a limit of 3 and three in use, the button is
		/// off.
		/// </summary>
		private void FillSchedules(ListBox ctrl, List<Schedule> schedulesList)
		{
			ctrl.Items.Clear();
			foreach (Schedule sched in schedulesList)
			{
				ctrl.Items.Add(sched.Name);
			}

			LeftButton.Enabled = UsingSchedules.Items.Count < LicenseSchedulesCount;
		}

		private void LeftButton_Click(object sender, EventArgs e)
		{
			// Rejects the whole move if it would exceed the licence: with a limit of 5, 4 in use
			// and 2 selected, 4 + 2 > 5 and nothing moves.
			if (UsingSchedules.Items.Count + AvailableSchedules.SelectedItems.Count > LicenseSchedulesCount)
			{
				MessageBox.Show(
					$"По текущей лицензии доступно расписаний: {LicenseSchedulesCount}",
					"Предупреждение",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);

				return;
			}

			foreach (string name in AvailableSchedules.SelectedItems)
			{
				// The ListBox holds only names, so the schedule is the first name match in
				// AllScheds; schedules that share a name map to the same one.
				Schedule sched = AllScheds.Find(schedule => schedule.Name == name);
				if (sched != null)
				{
					AvailableScheds.Remove(sched);
					UsingScheds.Add(sched);
				}
			}

			FillSchedules(AvailableSchedules, AvailableScheds);
			FillSchedules(UsingSchedules, UsingScheds);
		}

		private void RightButton_Click(object sender, EventArgs e)
		{
			foreach (string name in UsingSchedules.SelectedItems)
			{
				Schedule sched = AllScheds.Find(schedule => schedule.Name == name);
				if (sched != null)
				{
					UsingScheds.Remove(sched);
					AvailableScheds.Add(sched);
				}
			}

			FillSchedules(AvailableSchedules, AvailableScheds);
			FillSchedules(UsingSchedules, UsingScheds);
		}

		/// <summary>
		/// Returns the list itself, which the moves change directly, not a copy.
		/// </summary>
		public List<Schedule> GetUsingSchedules()
		{
			return UsingScheds;
		}



		IContainer components;
		Button Apply;
		Button Cancel;
		ListBox UsingSchedules;
		ListBox AvailableSchedules;
		Label TopLabel;
		Button RightButton;
		Button LeftButton;
		Label label1;
		Label label2;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchedSettings));
			this.Apply = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.UsingSchedules = new System.Windows.Forms.ListBox();
			this.AvailableSchedules = new System.Windows.Forms.ListBox();
			this.TopLabel = new System.Windows.Forms.Label();
			this.RightButton = new System.Windows.Forms.Button();
			this.LeftButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// Apply
			//
			this.Apply.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.Apply, "Apply");
			this.Apply.Name = "Apply";
			this.Apply.UseVisualStyleBackColor = true;
			//
			// Cancel
			//
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.Cancel, "Cancel");
			this.Cancel.Name = "Cancel";
			this.Cancel.UseVisualStyleBackColor = true;
			//
			// UsingSchedules
			//
			this.UsingSchedules.FormattingEnabled = true;
			resources.ApplyResources(this.UsingSchedules, "UsingSchedules");
			this.UsingSchedules.Name = "UsingSchedules";
			this.UsingSchedules.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			//
			// AvailableSchedules
			//
			this.AvailableSchedules.FormattingEnabled = true;
			resources.ApplyResources(this.AvailableSchedules, "AvailableSchedules");
			this.AvailableSchedules.Name = "AvailableSchedules";
			this.AvailableSchedules.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			//
			// TopLabel
			//
			resources.ApplyResources(this.TopLabel, "TopLabel");
			this.TopLabel.Name = "TopLabel";
			//
			// RightButton
			//
			resources.ApplyResources(this.RightButton, "RightButton");
			this.RightButton.Name = "RightButton";
			this.RightButton.UseVisualStyleBackColor = true;
			this.RightButton.Click += new System.EventHandler(this.RightButton_Click);
			//
			// LeftButton
			//
			resources.ApplyResources(this.LeftButton, "LeftButton");
			this.LeftButton.Name = "LeftButton";
			this.LeftButton.UseVisualStyleBackColor = true;
			this.LeftButton.Click += new System.EventHandler(this.LeftButton_Click);
			//
			// label1
			//
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			//
			// label2
			//
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			//
			// SchedSettings
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.LeftButton);
			this.Controls.Add(this.RightButton);
			this.Controls.Add(this.TopLabel);
			this.Controls.Add(this.AvailableSchedules);
			this.Controls.Add(this.UsingSchedules);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.Apply);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SchedSettings";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
