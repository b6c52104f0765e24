using System;
using System.Windows.Forms;

namespace BrariDor.Forms
{
	/// <summary>
	/// Ввод одной строки. OnCheckString проверяет её по OK; false оставляет форму открытой.
	/// </summary>
	public partial class EditStringItemForm : Form
	{
		/// <summary>
		/// Вид правки; передаётся в OnCheckString.
		/// </summary>
		public enum EditType
		{
			Add,
			Edit
		}

		private readonly EditType editType;

		/// <summary>
		/// Проверка введённой строки при нажатии OK.
		/// </summary>
		public event CheckString OnCheckString;

		public EditStringItemForm(string text, EditType type)
		{
			InitializeComponent();

			StringTextBox.Text = text;
			editType = type;
		}

		/// <summary>
		/// Подпись над полем ввода.
		/// </summary>
		public string LabelText
		{
			get { return StringLabel.Text; }
			set { StringLabel.Text = value; }
		}

		/// <summary>
		/// Введённая строка без пробелов по краям.
		/// </summary>
		public string StringName
		{
			get { return StringTextBox.Text.Trim(); }
		}

		private void OkBtn_Click(object sender, EventArgs e)
		{
			if (OnCheckString != null && !OnCheckString(this, StringName, editType))
				return;

			DialogResult = DialogResult.OK;
		}
	}
}
