/*
 * Edits the shared calculation settings in a dialog. The constructor copies each Settings value
 * into a control, and ApplyButton_Click parses the controls back into the same Settings object the
 * caller passed in. Two checkbox handlers keep the two support-schedule options from both being
 * checked. The dialog closes with OK only after every conversion succeeds, and Cancel closes it
 * without writing anything.
 */
using BrariDor.Objects;
using MidaZa.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BrariDor.Forms
{
	/// <summary>
	/// Общие настройки расчета расписаний
	/// </summary>
	public partial class CmnSettings : Form
	{
		/// <summary>
		/// The caller's object, which ApplyButton_Click writes to in place.
		/// </summary>
		private Settings settings;

		#region Конструкторы и методы

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="settings"></param>
		public CmnSettings(Settings settings)
		{
			InitializeComponent();

			this.settings = settings;

            PrecisionTextBox.Text = settings.Precision.ToString();
			CheckFilledBlocksCheckBox.Checked = settings.ProcessFilledBlocks;
			СheckProcessOrderType.Checked = settings.Order == OrderType.PositionOrder;
			CheckAttrSeparationWarning.Checked = settings.ShowAttributeSeparationWarning;
			// InitializeComponent has already wired the CheckedChanged handlers, so these
			// assignments fire them. If both settings are true, checking the elements box on the
			// next line clears the other box.
			UseSupportScheduleCheckbox.Checked = settings.UseSupportSchedule;
			UseSupportScheduleForElemsCheckbox.Checked = settings.UseSupportScheduleForElements;
            // A HandleType other than these two leaves both radio buttons unchecked, and applying
            // then keeps the old value.
            switch (settings.HandleType)
            {
                case HandleType.FullHandle:
                    TotalRadioButton.Checked = true;
                    break;
                case HandleType.BinaryHandle:
                    PartialRadioButton.Checked = true;
                    break;
            }

			var stretchModes = new List<KeyValuePair<StretchMode, string>>();
			stretchModes.Add(new KeyValuePair<StretchMode, string>(StretchMode.AllElements, Resources.StretchAllElements_Str));
			stretchModes.Add(new KeyValuePair<StretchMode, string>(StretchMode.MaxRealtimeElement, Resources.StretchMaxRealtimeElement_Str));

			// DisplayMember and ValueMember are set before DataSource, so each bound pair shows
			// its text and SelectedValue yields the StretchMode key that the apply handler casts
			// back.
			StretchModeComboBox.DisplayMember = "Value";
			StretchModeComboBox.ValueMember = "Key";
			StretchModeComboBox.DataSource = stretchModes;

			EnableTimeStretchCheckbox.Checked = settings.EnableTimeStretch;
			ElemMinRealtimeForStretchTextBox.Text = settings.ElemMinRealtimeForStretch.ToString();
			MaxStretchValueTextBox.Text = settings.MaxStretchValue.ToString();
			// This is set after binding, because before DataSource there are no items to match.
			StretchModeComboBox.SelectedValue = settings.SelectedStretchMode;

			MagDateLimitRuleCheckBox.Checked = settings.EnableMagDateLimitRule;
		}

		/// <summary>
		/// Обработчик нажатия кнопки применения настроек
		/// </summary>
		private void ApplyButton_Click(object sender, EventArgs e)
		{
			try
			{
                settings.Precision = Convert.ToDouble(PrecisionTextBox.Text);
                settings.ProcessFilledBlocks = CheckFilledBlocksCheckBox.Checked;
				// Any order other than PositionOrder is saved back as ProcessOrder.
				settings.Order = СheckProcessOrderType.Checked ? OrderType.PositionOrder : OrderType.ProcessOrder;
				settings.ShowAttributeSeparationWarning = CheckAttrSeparationWarning.Checked;
				settings.UseSupportSchedule = UseSupportScheduleCheckbox.Checked;
				settings.UseSupportScheduleForElements = UseSupportScheduleForElemsCheckbox.Checked;
				if (TotalRadioButton.Checked)
				{
					settings.HandleType = HandleType.FullHandle;
				}
				else if (PartialRadioButton.Checked)
				{
					settings.HandleType = HandleType.BinaryHandle;
				}
				settings.EnableTimeStretch = EnableTimeStretchCheckbox.Checked;
				settings.ElemMinRealtimeForStretch = Convert.ToInt32(ElemMinRealtimeForStretchTextBox.Text.Trim());
				settings.MaxStretchValue = Convert.ToInt32(MaxStretchValueTextBox.Text.Trim());
				settings.SelectedStretchMode = (StretchMode)StretchModeComboBox.SelectedValue;

				settings.EnableMagDateLimitRule = MagDateLimitRuleCheckBox.Checked;
			}
			catch (Exception ex)
			{
				// Settings assigned before the failing conversion stay written. Returning here
				// skips setting DialogResult, so the dialog stays open for correction.
				MessageBox.Show(ex.Message, Resources.Error_Str, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			this.DialogResult = DialogResult.OK;
		}

		#endregion Конструкторы и методы

		/// <summary>
		/// Checking this box clears the element-level option, while unchecking it changes nothing.
		/// </summary>
		private void OnSupportScheduleChanged(object sender, EventArgs e)
		{
			if(UseSupportScheduleCheckbox.Checked)
			{
				UseSupportScheduleForElemsCheckbox.Checked = false;
			}
		}

		private void OnSupportScheduleForElemsChanged(object sender, EventArgs e)
		{
			// Отмечены взаимоисключающим образом
			if(UseSupportScheduleForElemsCheckbox.Checked)
			{
				UseSupportScheduleCheckbox.Checked = false;
			}
		}
	}
}
