/*
 * Keeps a list of BlockMeltevanType entries tied to a Schedule and persists it as a binary file in
 * that schedule's directory. Changing CurrentSchedule from one schedule to another saves the list
 * into the old schedule's folder and then loads the new one. Load reads the file through
 * BinaryFormatter, with DeserializeBinder limiting which types may be created, and sorts each
 * entry's Attributes. Load and Save both record the file's last write time. Save later compares it
 * and refuses to overwrite a file that changed in the meantime. DeserializeBinder checks each
 * requested type recursively through array elements and generic arguments.
 */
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
		/// <summary>
		/// Supplies Path and Name for the file; while it is null, Load and Save return false
		/// without touching disk.
		/// </summary>
		private Schedule schedule = null;
		private const string MeltevanSettingsFileName = "MeltevanSettings.ds";
		private List<BlockMeltevanType> attributes = new List<BlockMeltevanType>();
		/// <summary>
		/// Write time of the settings file as seen at the last successful Load or Save; null skips
		/// the change check in Save.
		/// </summary>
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
				// Only a switch from a non-null schedule to a different instance triggers I/O:
				// save into the old folder first, then replace and reload; a first assignment or
				// the same instance is just stored.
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
			// Cleared before any early return, so a false result leaves an empty list rather than
			// the previous schedule's entries.
			attributes.Clear();
			
			if (schedule == null || !Directory.Exists(schedule.Path))
				return false;

			// The schedule path and the file name are joined with a backslash.
			string settingsFilePath = string.Format(@"{0}\{1}", schedule.Path, MeltevanSettingsFileName);
			if (!File.Exists(settingsFilePath))
				return false;

			using (FileStream fs = File.Open(settingsFilePath, FileMode.Open, FileAccess.Read))
			{
				BinaryFormatter bf = new BinaryFormatter();
				// A type the binder rejects throws SerializationException, which is not caught
				// here and reaches the caller of Load.
				bf.Binder = new DeserializeBinder();
				attributes = (List<BlockMeltevanType>)bf.Deserialize(fs);
			}
			//Сортировака в целях обратной совместимости при сохранении псевдо-форматов между версиями
			foreach (BlockMeltevanType bdt in attributes)
				bdt.Attributes.Sort();

			// Remembered so Save can tell whether another writer touched the file after this read.
			LastModifySettingsDate = File.GetLastWriteTime(settingsFilePath);

			return true;
		}

        /// <summary>
        /// Сохраняет настройки декорирования в расписание
        /// </summary>
        public bool Save()
        {
			if (schedule == null)
				return false;

			string settingsFilePath = string.Format(@"{0}\{1}", schedule.Path, MeltevanSettingsFileName);
			// The check runs only when the file exists and a time was recorded; otherwise the file
			// is written unconditionally.
			if (File.Exists(settingsFilePath) && LastModifySettingsDate != null)
			{
				if (LastModifySettingsDate != File.GetLastWriteTime(settingsFilePath))
				{
					// On a mismatch the user is warned and nothing is written, so the in-memory
					// list stays unsaved.
					MessageBox.Show(string.Format(Resources.RollbackChanges_Str, schedule.Name), Resources.Warning_Str,
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
			}
			try
			{
				// CreateDirectory also creates missing parent folders; an empty path skips it.
				if (!string.IsNullOrEmpty(schedule.Path) && !Directory.Exists(schedule.Path))
					Directory.CreateDirectory(schedule.Path);

				// FileMode.Create truncates an existing file before the list is written.
				using (FileStream fs = File.Open(settingsFilePath, FileMode.Create, FileAccess.Write))
				{
					BinaryFormatter bf = new BinaryFormatter();
					bf.Serialize(fs, attributes);
				}
			}
			catch (Exception saveExc)
			{
				// Any failure creating the folder or writing is shown in full; the recorded time
				// stays as it was.
				MessageBox.Show(saveExc.ToString(), Resources.Error_Str, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			// Refreshed so the next Save does not mistake this instance's own write for an outside
			// change.
			LastModifySettingsDate = File.GetLastWriteTime(settingsFilePath);
			return true;
		}
		/// <summary>
		/// Drops the list and the schedule without saving, so unsaved changes are lost unless Save
		/// ran first.
		/// </summary>
		public void Dispose()
		{
			attributes.Clear();
			this.schedule = null;
			this.LastModifySettingsDate = null;
		}
	}

	/// <summary>
	/// Resolves only the types that the set and pack files hold: this assembly's, the base value
	/// types, the generic collections of them and the comparer that a dictionary stores. Any other
	/// type fails the read.
	/// </summary>
	public sealed class DeserializeBinder : SerializationBinder
	{
		private static readonly Type[] AllowedTypes = { typeof(string), typeof(Guid), typeof(DateTime),
			typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>) };

		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
			if (type == null || !IsAllowed(type))
				throw new SerializationException(string.Format("{0}, {1}", typeName, assemblyName));
			return type;
		}

		private static bool IsAllowed(Type type)
		{
			// Arrays are judged by element type, so int[] passes because int is primitive.
			if (type.IsArray)
				return IsAllowed(type.GetElementType());
			// A generic type is judged by its open definition and then by each argument, e.g.
			// Dictionary<string, Guid> passes, while List<object> fails because object matches no
			// rule.
			Type definition = type.IsGenericType ? type.GetGenericTypeDefinition() : type;
			// The last clause accepts the core library's generic comparer types whose names end in
			// EqualityComparer`1.
			bool allowed = definition.IsPrimitive || definition.Assembly == typeof(DeserializeBinder).Assembly
				|| Array.IndexOf(AllowedTypes, definition) >= 0
				|| (definition.Assembly == typeof(object).Assembly && definition.Namespace == "System.Collections.Generic"
					&& definition.Name.EndsWith("EqualityComparer`1"));
			return allowed && Array.TrueForAll(type.GetGenericArguments(), IsAllowed);
		}
	}
}
