using BrariDor.Objects;
using System;
using System.Windows.Forms;

namespace BrariDor.Forms
{
	/// <summary>
	/// Выбор текущего расписания из расписаний базы данных.
	/// </summary>
	public partial class Schedules : Form
	{
		public Schedules(MeltevanManager manager, Schedule current)
		{
			InitializeComponent();

			SchedulesListBox.DisplayMember = "Name";
			foreach (Schedule schedule in manager.DataAccessor.GetSchedules())
			{
				// The current schedule is listed as the caller's own object, so keeping it selected
				// returns that same object.
				bool isCurrent = current != null && schedule.Id == current.Id;
				int index = SchedulesListBox.Items.Add(isCurrent ? current : schedule);
				if (isCurrent)
					SchedulesListBox.SelectedIndex = index;
			}

			UpdateOkButton();
		}

		/// <summary>
		/// Выбранное расписание; null, если ничего не выбрано.
		/// </summary>
		public Schedule GetSelectedSchedule()
		{
			return (Schedule)SchedulesListBox.SelectedItem;
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			UpdateOkButton();
		}

		private void UpdateOkButton()
		{
			OkBtn.Enabled = SchedulesListBox.SelectedItem != null;
		}
	}
}
