using BrariDor.Objects;
using MidaZa.Properties;
using System;
using System.Linq;
using System.Windows.Forms;

namespace BrariDor.Forms
{
	/// <summary>
	/// Значения атрибутов MELTEVAN по типам: список, добавление, переименование, удаление.
	/// Изменения сразу записываются в базу данных.
	/// </summary>
	public partial class MeltevanValues : Form
	{
		private readonly MeltevanManager manager;

		public MeltevanValues(MeltevanManager manager)
		{
			InitializeComponent();

			this.manager = manager;

			TypesComboBox.DisplayMember = "AttrType";
			ValuesListBox.DisplayMember = "Name";
			foreach (MeltevanAttribute attribute in manager.DataAccessor.GetMeltevanAttributes())
				TypesComboBox.Items.Add(attribute);

			if (TypesComboBox.Items.Count > 0)
				TypesComboBox.SelectedIndex = 0;
			else
				UpdateButtons();
		}

		private MeltevanAttribute SelectedAttribute
		{
			get { return (MeltevanAttribute)TypesComboBox.SelectedItem; }
		}

		private AttributeValue SelectedValue
		{
			get { return (AttributeValue)ValuesListBox.SelectedItem; }
		}

		private void FillValues()
		{
			ValuesListBox.Items.Clear();
			if (SelectedAttribute != null)
			{
				foreach (AttributeValue value in manager.DataAccessor.GetMeltevanAttributeValues(SelectedAttribute.Id).OrderBy(x => x.Name))
					ValuesListBox.Items.Add(value);
			}
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			AddBtn.Enabled = SelectedAttribute != null;
			RenameBtn.Enabled = SelectedValue != null;
			// The traffic value is the extender's own and is not removed.
			RemoveBtn.Enabled = SelectedValue != null && !SelectedValue.IsTraffic;
		}

		private void OnTypeChanged(object sender, EventArgs e)
		{
			FillValues();
		}

		private void OnValueChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		private void AddBtn_Click(object sender, EventArgs e)
		{
			string name = AskName(string.Empty, EditStringItemForm.EditType.Add);
			if (name == null)
				return;

			RunDbAction(() => manager.DataAccessor.AddAttributeValue(name, SelectedAttribute.Type));
		}

		private void RenameBtn_Click(object sender, EventArgs e)
		{
			AttributeValue value = SelectedValue;
			if (value == null)
				return;

			// The traffic value cannot be renamed; the operator may add a new value instead.
			if (value.IsTraffic)
			{
				if (MessageBox.Show(Resources.TrafficAttributeCantModified_Str, Resources.Warning_Str,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					return;
				AddBtn_Click(sender, e);
				return;
			}

			string name = AskName(value.Name, EditStringItemForm.EditType.Edit);
			if (name == null)
				return;

			value.Name = name;
			RunDbAction(() => manager.DataAccessor.UpdateAttributeValue(value));
		}

		private void RemoveBtn_Click(object sender, EventArgs e)
		{
			AttributeValue value = SelectedValue;
			if (value == null)
				return;

			if (MessageBox.Show(string.Format(Resources.DeleteElement_Str, value.Name), Resources.Str_RemoveTitle,
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
				return;

			RunDbAction(() => manager.DataAccessor.RemoveAttributeValue(value));
		}

		/// <summary>
		/// Asks for a value name; null when cancelled.
		/// </summary>
		private string AskName(string text, EditStringItemForm.EditType type)
		{
			using (var editor = new EditStringItemForm(text, type))
			{
				editor.OnCheckString += new CheckString(OnCheckName);
				if (editor.ShowDialog(this) != DialogResult.OK)
					return null;
				return editor.StringName;
			}
		}

		/// <summary>
		/// A name must not be empty and no other value of the type may have it.
		/// </summary>
		private bool OnCheckName(object sender, string sString, EditStringItemForm.EditType editType)
		{
			if (sString.Length == 0)
				return false;

			AttributeValue renamed = editType == EditStringItemForm.EditType.Edit ? SelectedValue : null;
			if (ValuesListBox.Items.Cast<AttributeValue>().Any(x => x != renamed
				&& string.Equals(x.Name, sString, StringComparison.OrdinalIgnoreCase)))
			{
				MessageBox.Show(string.Format(Resources.AttrubuteWithSameNameAlreadyExist_Str, sString),
					Resources.Warning_Str, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs a database change, shows its error if any, and reloads the list.
		/// </summary>
		private void RunDbAction(Action action)
		{
			try
			{
				action();
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, Resources.Error_Str, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			FillValues();
		}
	}
}
