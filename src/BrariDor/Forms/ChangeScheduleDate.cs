using BrariDor.Objects;
using System;
using System.Windows.Forms;

namespace BrariDor.Forms
{
	/// <summary>
	/// Запрос параметров для сдвига отмеченного расписания.
	/// </summary>
	public partial class ChangeScheduleDate : Form
	{
		/// <summary>
		/// Конструктор формы
		/// </summary>
		public ChangeScheduleDate(Schedule schedule)
		{
			InitializeComponent();

			//Добавляем в список название редактируемого расписания и делаем его выбранным
			SchedulesList.Items.Add(schedule.Name);
			SchedulesList.SelectedIndex = 0;

			// Lists are emptied first so that index and value stay equal.
			begHourComboBox.Items.Clear();
			begMinComboBox.Items.Clear();
			endHourComboBox.Items.Clear();
			endMinComboBox.Items.Clear();

			for (int hourIter = 0; hourIter < 24; ++hourIter)
			{
				begHourComboBox.Items.Add(hourIter);
				endHourComboBox.Items.Add(hourIter);
			}
			for (int minIter = 0; minIter < 60; ++minIter)
			{
			    begMinComboBox.Items.Add(minIter);
			    endMinComboBox.Items.Add(minIter);
			}

			begHourComboBox.SelectedIndex = 0;
			begMinComboBox.SelectedIndex = 0;
			// Defaults cover the whole day, 00:00 to 23:59.
			endHourComboBox.SelectedIndex = 23;
			endMinComboBox.SelectedIndex = 59;

			//Ставим в поле с датой завтрашнюю дату
			DatePicker.Value = DateTime.Now.AddDays(1).Date;
		}

		/// <summary>
		/// Публичный метод для получения выбранной даты.
		/// </summary>
		public DateTime GetScheduleDate()
		{
			return DatePicker.Value;
		}

		/// <summary>
		/// Публичный метод для получения времени, с которого можно перерасчеты
		/// </summary>
		public TimeSpan GetScheduleBeginTimeSpan()
		{
			// Item i of each list holds the number i, so SelectedIndex is the hour or minute
			// itself: indices 9 and 30 give 09:30.
			return new TimeSpan(begHourComboBox.SelectedIndex, begMinComboBox.SelectedIndex, 0);
		}

		/// <summary>
		/// Публичный метод для получения времени, до которого можно перерасчеты
		/// </summary>
		public TimeSpan GetScheduleEndTimeSpan()
		{
			return new TimeSpan(endHourComboBox.SelectedIndex, endMinComboBox.SelectedIndex, 0);
		}
	}
}
