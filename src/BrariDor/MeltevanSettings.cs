using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Windows.Forms;
using System.Xml.Schema;

using MidaZa.Properties;
using BrariDor.Objects;




namespace BrariDor
{
	/// <summary>
	/// Класс описывает настройки декорирования
	/// </summary>
	public class MeltevanSettings : IDisposable
	{
		private Schedule schedule = null;
		private const string MeltevanSettingsFileName = "MeltevanSettings.ds";
		private List<BlockMeltevanType> attributes = new List<BlockMeltevanType>();
		private DateTime? LastModifySettingsDate = null;

		public MeltevanSettings()
		{
			
		}

		public static string GetMeltevanSettingsFileName()
		{
			return MeltevanSettings.MeltevanSettingsFileName;
		}

		public Schedule CurrentSchedule
		{
			get { return this.schedule; }
			set
			{
				Schedule newSchedule = value;
				if (schedule != null && newSchedule != schedule)
				{
					this.Save();
					schedule = newSchedule;
					this.Load();
				}
				else
				{
					schedule = newSchedule;
				}
			}
		}

		public List<BlockMeltevanType> Attributes
		{
			get { return attributes; }
			set { attributes = value; }
		}

		/// <summary>
		/// Загружает настройки декорирования из расписания
		/// </summary>
		public bool Load()
		{
			attributes.Clear();
			
			if (!Directory.Exists(schedule.Path))
				return false;

			string meltevanSettingsFileName = string.Format(@"{0}\{1}", schedule.Path, MeltevanSettingsFileName);
			if (!File.Exists(meltevanSettingsFileName))
				return false;

			FileStream fs = File.Open(meltevanSettingsFileName, FileMode.Open, FileAccess.Read);
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new DeserializeBinder();
			attributes = (List<BlockMeltevanType>)bf.Deserialize(fs);
			fs.Close();
			//Сортировака в целях обратной совместимости при сохранении псевдо-форматов между версиями
			foreach (BlockMeltevanType bdt in attributes)
				bdt.Attributes.Sort();

			LastModifySettingsDate = File.GetLastWriteTime(meltevanSettingsFileName);

			return true;
		}

        /// <summary>
        /// Сохраняет настройки декорирования в расписание
        /// </summary>
        public bool Save()
        {
			if (schedule == null)
				return false;

			string meltevanSettingsFileName = string.Format(@"{0}\{1}", schedule.Path, MeltevanSettingsFileName);
			if (File.Exists(meltevanSettingsFileName) && LastModifySettingsDate != null)
			{
				if (LastModifySettingsDate != File.GetLastWriteTime(meltevanSettingsFileName))
				{
					MessageBox.Show(string.Format(Resources.RollbackChanges_Str, schedule.Name), Resources.Warning_Str,
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
			}
			try
			{
				if (!string.IsNullOrEmpty(schedule.Path) && !Directory.Exists(schedule.Path))
					Directory.CreateDirectory(schedule.Path);

				FileStream fs = File.Open(meltevanSettingsFileName, FileMode.Create, FileAccess.Write);
				BinaryFormatter bf = new BinaryFormatter();
				bf.Serialize(fs, attributes);
				fs.Close();
			}
			catch (Exception saveExc)
			{
				MessageBox.Show(saveExc.ToString(), Resources.Error_Str, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			LastModifySettingsDate = File.GetLastWriteTime(meltevanSettingsFileName);
			return true;
		}
		public void Dispose()
		{
			attributes.Clear();
			this.schedule = null;
			this.LastModifySettingsDate = null;
		}
	}

	public sealed class DeserializeBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			return Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
		}
	}
}
