/*
 * A WinForms control for editing block types, which are shown as tabs, choosing the current
 * schedule, and starting automatic filling for one schedule or for a pack of schedules over a date
 * range. SetMeltevanMainControl must run before the other members: it stores the manager, loads
 * pack and algorithm settings, picks the current schedule (the saved id first, then the default),
 * loads Settings, builds the tabs and restores column widths. Each tab built by CreateNewTab
 * stores its BlockId Guid in Tag, which links it to an entry of Settings.Attributes, and AddNewTab
 * is kept as the last page. Algorithm messages go through ExecuteEvents into a queue that
 * OnTimeTick drains into messagesList. SaveChanges and CheckToChanges write the state back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Solrovan.Sys;
using Solrovan.AirSchedule;
using BrariDor.Forms;
using BrariDor.Objects;
using MidaZa.Forms;
using System.IO;
using Schedule = BrariDor.Objects.Schedule;
using Properties = MidaZa.Properties;

namespace BrariDor
{
	public class BrariDorSettings : UserControl,ISettings
	{
		/// <summary>
		/// Prefix of the settings keys for column widths; each key is built as prefix, backslash,
		/// column name.
		/// </summary>
		string LayoutSettingsPath = "BrariDorTableSettings";
		/// <summary>
		/// Settings key under which the id of the current schedule is stored.
		/// </summary>
		string ScheduleSettingsPath = "BrariDorSettings\\SelectedScheduleId";
		/// <summary>
		/// Assigned only in SetMeltevanMainControl; most methods dereference it, so they need that
		/// call first.
		/// </summary>
		MeltevanManager Manager;
		/// <summary>
		/// Holds the current schedule and the Attributes list of block types that the tabs display.
		/// </summary>
		MeltevanSettings Settings = new MeltevanSettings();
		BrariDor.Objects.SchedulePackManager PackManager = new SchedulePackManager();
		/// <summary>
		/// Built over the manager's settings node and passed by reference to every XmlEditorContent
		/// created here.
		/// </summary>
		BrariDor.Objects.Settings AlgorithmSettings;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip BrariDorElementsToolStrip;
		private System.Windows.Forms.ToolStripLabel covenanteeToolStripLabel;
		private System.Windows.Forms.Label MeltevanSetLabel;
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Label settingsLabel;
		private System.Windows.Forms.Button ViewPopupMenuBtn;
		private System.Windows.Forms.Panel elementsPanel;
		private System.Windows.Forms.BindingSource PrioritySource;
		private System.Windows.Forms.BindingSource SelectTypeSource;
		private System.Windows.Forms.ContextMenuStrip popupMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem SheduleMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem SaveChangesMenuItem;
		private System.Windows.Forms.ToolStripMenuItem FillEmptyBlocksMenuItem;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.ListBox messagesList;
		private System.Windows.Forms.Label CurSheduleLabel;
		private System.Windows.Forms.ContextMenuStrip tabMenu;
		private System.Windows.Forms.ToolStripMenuItem SettingsTabMenuItem;
		private System.Windows.Forms.ToolStripMenuItem DeleteTabMenuItem;
		private System.Windows.Forms.TabControl ElementsTabControl;
		private System.Windows.Forms.TabPage AddNewTab;
		private System.Windows.Forms.ToolStripMenuItem FillSeveralShedsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem PackSettingsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem CmnSettingsMenuItem;
		private System.Windows.Forms.Timer uiTimer;
		private System.Windows.Forms.ToolStripMenuItem RditMeltevanAttributeValuesMenuItem;
		private System.Windows.Forms.ToolStripMenuItem CopyTabMenuItem;

		/// <summary>
		/// Конструктор
		/// </summary>
		public BrariDorSettings()
		{
			// Builds only the designer layout; no data is loaded until SetMeltevanMainControl.
			InitializeComponent();
		}

		/// <summary>
		/// Гружим настройки ТВР Выпуска
		/// </summary>
		void LoadScheduleSettings()
		{
			ExternalSettings settings = Manager.SettingsNode;

			if (settings == null)
				return;

			// With no stored value nothing is set, so SetMeltevanMainControl falls back to the
			// default schedule.
			object selectedScheduleValue = settings.GetValue(ScheduleSettingsPath);
			if (selectedScheduleValue != null)
			{
				int selectedScheduleId = Convert.ToInt32(selectedScheduleValue);

				Schedule selectedSchedule =
					Manager.DataAccessor.GetScheduleById(selectedScheduleId);
				if (selectedSchedule == null)
				{
					// If the stored id no longer matches a schedule, this logs a warning and
					// leaves CurrentSchedule untouched, which lets the caller use the default.
					DebugLog.DoDbgLog("BRARIDOR", "WARN",
						string.Format(Properties.Resources.ScheduleDoesNotExist_Str, selectedScheduleId),
						EVT_LOG_TYPE.EVT_LOG_TYPE_WARNING);
					return;
				}

				// SetCurrentSchedule also fills in the schedule's folder path before it is stored.
				SetCurrentSchedule(selectedSchedule);
				CurSheduleLabel.Text = Settings.CurrentSchedule.Name;
			}
		}

		/// <summary>
		/// Сохраняем настройки ТВР выпуска
		/// </summary>
		void SaveScheduleSettings(Boolean auto_save)
		{
			ExternalSettings settings = Manager.SettingsNode;

			if (settings == null)
				return;

			// Without a current schedule nothing is written, so any id saved earlier stays in the
			// node.
			if (Settings.CurrentSchedule == null)
				return;
			settings.SetValue(ScheduleSettingsPath, Settings.CurrentSchedule.Id);
			
			// With auto_save true the id is only put into the settings node; with false it is also
			// persisted through SavePrivateParameters.
			if (auto_save == false)
				Configuration.SavePrivateParameters();
		}

		/// <summary>
		/// Грузим закладки
		/// </summary>
		/// <param name="blocks"></param>
		void LoadTabs(List<BlockMeltevanType> blocks)
		{
			// Pages to remove are collected first because removing them while enumerating TabPages
			// would break the enumeration.
			List<TabPage> removedTabs = new List<TabPage>();

			// AddNewTab is kept so that CreateNewTab can insert new pages in front of it.
			foreach (TabPage tab in ElementsTabControl.TabPages)
				if (tab != AddNewTab)
					removedTabs.Add(tab);
			
			foreach (TabPage tab in removedTabs)
				ElementsTabControl.TabPages.Remove(tab);

			// Pages are rebuilt in list order; each one is selected as it is filled, so the last
			// block's tab ends up selected.
			foreach (BlockMeltevanType block in blocks)
				CreateNewTab(block);
		}
		
		#region IBrariDorSettings Members

		/// <summary>
		/// Установка значений из менеджера
		/// </summary>
		/// <param name="manager">Менеджер</param>
		public void SetMeltevanMainControl(MeltevanManager manager)
		{
			Manager = manager;
			
			// The order matters: the algorithm settings and the pack are loaded before the
			// schedule is resolved, and Settings.Load runs only after a schedule is set.
			AlgorithmSettings = new BrariDor.Objects.Settings(manager.SettingsNode);
			PackManager.LoadPack();
			AlgorithmSettings.Load();
			
			// Загрузка текущего расписания
			LoadScheduleSettings();

			// Получаем текущее расписание
			if (Settings.CurrentSchedule == null)
			{
				// Reached when no valid schedule id was stored. If neither a default folder nor
				// its database record exists, the method returns early, so Settings, the tabs and
				// the layout are not loaded and only AddNewTab remains.
				IScheduleFolder defSchedule = ScheduleManager.GetDefaultSchedule();
				if (defSchedule == null)
				{
					DebugLog.DoDbgLog("BRARIDOR", "ERR",
						Properties.Resources.DefaultScheduleDoesNotExist_Str, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
					return;
				}

				// DbId is cast to int to match the integer Id used by the data accessor.
				Schedule schedule = Manager.DataAccessor.GetScheduleById((int)defSchedule.DbId);
				if (schedule == null)
				{
					DebugLog.DoDbgLog("BRARIDOR", "WARN",
						string.Format(Properties.Resources.CanNotFindScheduleInDb_Str,
						defSchedule.Name, defSchedule.Path),
						EVT_LOG_TYPE.EVT_LOG_TYPE_WARNING);
					return;
				}

				SetCurrentSchedule(schedule);
				CurSheduleLabel.Text = Settings.CurrentSchedule.Name;
			}

			// Загрузка настроек
			Settings.Load();
					
			// Подготавливаем единицы самопроверки
			LoadTabs(Settings.Attributes);

			// Widths are restored only on the selected tab, which after LoadTabs is the last
			// block's tab, or AddNewTab when there are no blocks, in which case nothing is
			// applied.
			LoadTableLayout();
		}

		/// <summary>
		/// Сохраняет текущее расписание
		/// </summary>
		/// <param name="schedule">Текущее расписание</param>
		void SetCurrentSchedule(Schedule schedule)
		{
			// A null schedule is ignored and the current one is kept.
			if (schedule == null)
				return;
						
			// The path is overwritten from the schedule folder list; it becomes an empty string if
			// no folder matches.
			schedule.Path = GetCurrentShedulePath(schedule.Id);

			Settings.CurrentSchedule = schedule;
		}
		
		/// <summary>
		/// Возвращает текущее расписание
		/// </summary>
		/// <param name="sheduleId">ИД расписания в базе</param>
		/// <returns>Текущее расписание</returns>
		string GetCurrentShedulePath(int sheduleId)
		{
			// Returns the path of the first non-null folder whose DbId equals the id.
			ArrayList folders = new ArrayList(ScheduleManager.GetScheduleFolders(true));
			foreach (IScheduleFolder folder in folders)
				if (folder != null && (int)folder.DbId == sheduleId)
					return folder.Path;
			
			return string.Empty;
		}
		
		#endregion
		
		#region Кнопки :
		void AddElementsBtn_Click(object sender, EventArgs e)
		{
		}
		
		
		void RemoveElementBtn_Click(object sender, EventArgs e)
		{
			// Only OK continues; Cancel or closing the box leaves the rows alone.
			if (DialogResult.OK != MessageBox.Show(
				Properties.Resources.DeleteElement_Str,
				Properties.Resources.Warning_Str,
				MessageBoxButtons.OKCancel,
				MessageBoxIcon.Question))
				return;
			
			ElementsPanel panel = GetCurrentPanel();
			if (panel == null)
				return;
			
			// When a matching block type exists this is its own Attributes list, so removals
			// change Settings directly; otherwise it is a new empty list and only the grid rows
			// go.
			List<AttributeValue> attrs = GetCurrentAttributeValues();
			
			foreach (DataGridViewRow row in panel.ElementsGridView.SelectedRows)
			{
				// Rows without an AttributeValue in Tag are skipped.
				AttributeValue val = row.Tag as AttributeValue;
				if (val == null)
					continue;
				
				attrs.Remove(val);
				panel.ElementsGridView.Rows.RemoveAt(row.Index);
			}
		}
		
		void ViewPopupMenuBtn_Click(object sender, EventArgs e)
		{
			// The button's top-right corner, read as coordinates of this control, is converted to
			// screen coordinates to place the menu.
			Point point = new Point(ViewPopupMenuBtn.Right, ViewPopupMenuBtn.Top);
			popupMenuStrip.Show(this.PointToScreen(point));
		}
		#endregion

		#region Меню
		void SheduleMenuItem_Click(object sender, EventArgs e)
		{
			SetCurrentSchedule();
		}
		
		void SetCurrentSchedule()
		{
			// The dialog starts with the current schedule; only Cancel aborts, and any other
			// result activates the selection.
			Schedules frm = new Schedules(Manager, Settings.CurrentSchedule);
			if (frm.ShowDialog() == DialogResult.Cancel)
				return;
			
			ActivateSchedule(frm.GetSelectedSchedule());
		}	

		void ActivateSchedule(Schedule schedule)
		{
			// Without a current schedule, setting one does not load its sets.
			bool noSchedule = Settings.CurrentSchedule == null;
			SetCurrentSchedule(schedule);
			if (noSchedule)
				Settings.Load();
			// The label and the tabs are rebuilt so that they show the newly activated schedule's
			// block types.
			CurSheduleLabel.Text = Settings.CurrentSchedule.Name;
			LoadTabs(Settings.Attributes);
		}

		void SaveChangesMenuItem_Click(object sender, EventArgs e)
		{
			SaveChanges();
		}

		public void SaveChanges()
		{
			// Because of the short-circuit, the pack is saved only after Settings.Save succeeds.
			// If either save fails, both are reloaded from storage and the tabs rebuilt, which
			// discards unsaved edits.
			if (Settings.Save() && PackManager.SavePack())
			{
				// On success the schedule id is also written and persisted immediately.
				SaveScheduleSettings(false);
			}
			else
			{
				Settings.Load();
				PackManager.LoadPack();
				LoadTabs(Settings.Attributes);
			}
		}

		/// <summary>
		/// Обработчик нажатия кнопки "Выполнить автоматическое заполнение пустых блоков"
		/// </summary>
		void FillEmptyBlocksMenuItem_Click(object sender, EventArgs e)
		{
			// The message log is cleared so that it shows only this run.
			messagesList.Items.Clear();

			IScheduleFolder[] scheduleFoldersArr = ScheduleManager.GetScheduleFolders(true);
			if (scheduleFoldersArr.Length == 0)
			{
				ExecuteEvents(Properties.Resources.UnableGetAvailSchedFolders_Str);
				return;
			}

			ArrayList scheduleFolders = new ArrayList(scheduleFoldersArr);
			// The date dialog is seeded with the current schedule.
			ChangeScheduleDate frm = new ChangeScheduleDate(Settings.CurrentSchedule);

			if (frm.ShowDialog() != DialogResult.OK)
				return;

			DateTime date = frm.GetScheduleDate();

			// если тевээр уже есть в списке доступных тевээров, то текущий тевээр выбираем из доступных
			IScheduleFolder scheduleFolder = null;
			// The current schedule must also appear among the available folders; it is matched by
			// DbId.
			foreach (IScheduleFolder folder in scheduleFolders)
			{
				if ((int)folder.DbId == Settings.CurrentSchedule.Id)
				{
					scheduleFolder = folder;
					break;
				}
			}
			if (scheduleFolder == null)
			{
				ExecuteEvents(string.Format(Properties.Resources.UnableGetSchedule_Str, Settings.CurrentSchedule.Name));
				return;
			}

			XmlEditorContent content = new XmlEditorContent();
			content.DbAccessor = Manager.DataAccessor;
			// The processing window comes from the dialog, unlike pack processing, which always
			// covers the whole day.
			content.BegProcSpan = frm.GetScheduleBeginTimeSpan();
			content.EndProcSpan = frm.GetScheduleEndTimeSpan();
			content.ScheduleFolder = scheduleFolder;
			content.AlgorithmSettings = AlgorithmSettings;
			// т.к. операции Import и AutoFill могут выполняться одновременно
			// надо для каждого алгоритма создавать свои экземпляры психики
			content.Algorithm = new Algorithm();
			// Algorithm messages go to the log queue; the handler is removed after the progress
			// dialog closes, because delegates with the same target and method compare equal.
			content.Algorithm.OnEvent += new MeltevanEventHandler(ExecuteEvents);
			content.Date = date;

			// UseSupportSchedule looks for a folder whose MainScheduleId points at this folder.
			// UseSupportScheduleForElements looks for this folder's main folder. A zero id yields
			// no support folder, and if both flags are set only the first applies.
			if (AlgorithmSettings.UseSupportSchedule)
			{
				// попытаемся получить ТВР поддержки
				content.SupportScheduleFolder =
					scheduleFolders.Cast<IScheduleFolder>().FirstOrDefault(
						x => x.MainScheduleId == scheduleFolder.DbId && scheduleFolder.DbId != 0);
			}
			else if (AlgorithmSettings.UseSupportScheduleForElements)
			{
				content.SupportScheduleFolder =
					scheduleFolders.Cast<IScheduleFolder>().FirstOrDefault(
						x => x.DbId == scheduleFolder.MainScheduleId && scheduleFolder.MainScheduleId != 0);
			}

			// Обработка интервалов времени в выбранных хронометражных листах
			List<XmlEditorContent> contents = new List<XmlEditorContent>(
				new XmlEditorContent[] { content });
			// The progress dialog runs the single content modally.
			MeltevanProgress frmProgress = new MeltevanProgress(Manager, contents);
			frmProgress.ShowDialog();
			content.Algorithm.OnEvent -= new MeltevanEventHandler(ExecuteEvents);
		}

		public void CheckToChanges()
		{
			// Unlike SaveChanges, each save runs whatever the others return, and the schedule id
			// is not persisted through SavePrivateParameters.
			SaveTableLayout();
			SaveScheduleSettings(true);
			Settings.Save();
			PackManager.SavePack();
			AlgorithmSettings.Save();
		}

		void LoadTableLayout()
		{
			ExternalSettings settings = Manager.SettingsNode;

			if (settings == null)
				return;

			// Only the selected tab's grid is read; the other tabs keep their current widths.
			ElementsPanel panel = GetCurrentPanel();
			if (panel == null)
				return;
			
			foreach (DataGridViewColumn col in panel.ElementsGridView.Columns)
			{
				// For a column named Name the key is BrariDorTableSettings\Name. Missing keys
				// leave the width unchanged.
				object storedWidth = settings.GetValue(string.Format("{0}\\{1}",LayoutSettingsPath, col.Name));
				if (storedWidth != null)
					col.Width = Convert.ToInt32(storedWidth);
			}

			// Called after the widths are restored so that the panel also refreshes its process
			// order column.
			panel.UpdateProcessOrderColumnVisible();
		}

		void SaveTableLayout()
		{
			ExternalSettings settings = Manager.SettingsNode;

			if (settings == null)
				return;

			// Every tab writes to the same keys, so the widths of whichever tab is selected when
			// saving apply to all tabs on the next load.
			ElementsPanel panel = GetCurrentPanel();
			if (panel == null)
				return;
			
			foreach (DataGridViewColumn col in panel.ElementsGridView.Columns)
			{
				settings.SetValue(string.Format("{0}\\{1}", LayoutSettingsPath, col.Name), col.Width);
			}
		}

		#endregion
		
		#region Закладки
		
		void OnRowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
		}
		
		void FillTab(TabPage page, BlockMeltevanType meltevanType)
		{
			// The panel must be the page's first control: GetCurrentPanel, SetProcessOrderForTab
			// and UpdateAllDataList all read Controls[0].
			page.Controls.Add(CreateElementsPanel(meltevanType));
			ElementsTabControl.SelectTab(page);
		}
		
		ElementsPanel CreateElementsPanel(BlockMeltevanType meltevanType)
		{
			// The panel gets this control as its owner and fills the page.
			return new ElementsPanel(Manager, meltevanType, this) { Dock = DockStyle.Fill };
		}
		
		ElementsPanel GetCurrentPanel()
		{
			TabPage page = ElementsTabControl.SelectedTab;
			if (page == null)
				return null;
			// AddNewTab has no controls, so null is returned while it is selected.
			if (page.Controls.Count == 0)
				return null;
			
			return (ElementsPanel)page.Controls[0];
		}
		
		List<AttributeValue> GetCurrentAttributeValues()
		{
			TabPage page = ElementsTabControl.SelectedTab;
			if (page == null)
				return new List<AttributeValue>();
			if (page.Controls.Count == 0)
				return new List<AttributeValue>();

			// Looks up the block type by the Guid in the page's Tag and returns its live
			// Attributes list, not a copy.
			BlockMeltevanType meltevanType = Settings.Attributes.Find(
				delegate(BlockMeltevanType curType) {
					return page.Tag == null ? false : curType.BlockId == (System.Guid)page.Tag;
				});

			if (meltevanType == null)
				return new List<AttributeValue>();

			return meltevanType.Attributes;
		}

		/// <summary>
		/// Replaces the selected block type's Attributes list; returns false if there is no
		/// selected page, no panel, or no matching type.
		/// </summary>
		bool UpdateCurrentAttributeValues(List<AttributeValue> newAttrs)
		{
			TabPage page = ElementsTabControl.SelectedTab;
			if (page == null)
				return false;
			if (page.Controls.Count == 0)
				return false;

			BlockMeltevanType type = Settings.Attributes.Find(
				delegate(BlockMeltevanType curType) {
					return page.Tag == null ? false : curType.BlockId == (System.Guid)page.Tag;
				});

			if (type == null)
				return false;

			type.Attributes = newAttrs;
			return true;
		}

		bool TabNameExists(string tabName)
		{
			foreach (TabPage page in ElementsTabControl.TabPages)
				if (page.Text == tabName)
					return true;
			return false;
		}

		/// <summary>
		/// Appends the first free number. With tabs named New and New 1, the loop tries New, then
		/// New 1, and returns New 2.
		/// </summary>
		string GetNextDefaultTabName(string startName)
		{
			int suffix = 0;

			string name = startName;
			while (TabNameExists(name))
			{
				suffix++;
				name = string.Format("{0} {1}", startName, suffix);
			}

			if(suffix == 0)
				return startName;
			else
				return name;
		}

		void CreateNewTab()
		{
			// Создадим новый вид
			BlockMeltevanType meltevanType = new BlockMeltevanType();
			// A fresh Guid links the new tab to this block type through Tag.
			meltevanType.BlockId = System.Guid.NewGuid();
			meltevanType.MeltevanTypeName = GetNextDefaultTabName(Properties.Resources.NewMeltevanType_Str);

			// If the settings dialog is cancelled, the new type is dropped and nothing is added to
			// Settings.
			if (!ChangeBlockTypeSettings(meltevanType))
				return;

			CreateNewTab(meltevanType);
			Settings.Attributes.Add(meltevanType);
		}

		void CreateNewTab(BlockMeltevanType meltevanType)
		{
			// Создадим закладку
			TabPage page = new TabPage(meltevanType.MeltevanTypeName);
			page.Tag = meltevanType.BlockId;

			// Вставляем вкладку перед кнопкой 'Добавить новый тип'
			int addIndex = ElementsTabControl.TabPages.Count - 1;
			TabPage tab = ElementsTabControl.TabPages[addIndex];
			ElementsTabControl.TabPages.RemoveAt(addIndex);
			ElementsTabControl.TabPages.Add(page);
			ElementsTabControl.TabPages.Add(tab);

			// делаем горизонтальные связи и данные для атрибутов
			Helper.ApplyDataToAttributes(meltevanType.Attributes, Manager.DataAccessor);

			FillTab(page, meltevanType);
			page.Text = meltevanType.MeltevanTypeName;
			// Applies the current process order setting to the new panel.
			SetProcessOrderForTab(page);
		}

		void OnTabClick(object sender, EventArgs e)
		{
			// Clicking the tab strip creates a block type only while AddNewTab is selected; if the
			// dialog is cancelled, AddNewTab stays selected.
			if (ElementsTabControl.SelectedTab != AddNewTab)
				return;

			CreateNewTab();
		}

		void OnTabMouseClick(object sender, MouseEventArgs e)
		{
			// Only a right click opens the tab menu, and never on AddNewTab.
			if (e.Button != MouseButtons.Right)
				return;

			if (ElementsTabControl.SelectedTab == AddNewTab)
				return;

			this.tabMenu.Show(sender as Control, e.Location);
		}

		void OnTabSelected(object sender, TabControlEventArgs e)
		{
		}

		void SettingsTabMenuItem_Click(object sender, EventArgs e)
		{
			if (ElementsTabControl.SelectedTab == null)
				return;

			if (ElementsTabControl.SelectedTab == AddNewTab)
				return;

			if (ElementsTabControl.SelectedTab.Tag == null)
				return;

			System.Guid blockId = (System.Guid)ElementsTabControl.SelectedTab.Tag;

			BlockMeltevanType meltevanType = Settings.Attributes.Find(
				delegate(BlockMeltevanType curType) { return curType.BlockId == blockId; });

			if (meltevanType == null)
				return;

			// Editing a block type requires a current schedule.
			if (Settings.CurrentSchedule == null)
			{
				MessageBox.Show(Properties.Resources.EmptySchedule_Str,
					Properties.Resources.Warning_Str, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// The dialog's result is ignored; the tab caption is refreshed from the object either
			// way.
			ChangeBlockTypeSettings(meltevanType);
			this.ElementsTabControl.SelectedTab.Text = meltevanType.MeltevanTypeName;
		}

		/// <summary>
		/// Открытие формы "Настройки набор"
		/// </summary>
		/// <param name="blockType">Набор</param>
		/// <returns>Результат работы формы</returns>
		bool ChangeBlockTypeSettings(BlockMeltevanType blockType)
		{
			// The dialog receives the whole Settings object along with the block type; only OK
			// counts as accepted.
			BlockMeltevanTypeSettings frm =
				new BlockMeltevanTypeSettings(blockType, Settings);
			if(DialogResult.OK != frm.ShowDialog())
				return false;

			return true;
		}

		void CopyTabMenuItem_Click(object sender, EventArgs e)
		{
			if (ElementsTabControl.SelectedTab == null)
				return;
			if (ElementsTabControl.SelectedTab.Tag == null)
				return;

			if (Settings.CurrentSchedule == null)
			{
				MessageBox.Show(Properties.Resources.EmptySchedule_Str,
					Properties.Resources.Warning_Str, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			System.Guid blockId = (System.Guid)ElementsTabControl.SelectedTab.Tag;
			BlockMeltevanType fromType = Settings.Attributes.FirstOrDefault(
				x => x.BlockId == blockId);
			if (fromType == null)
				return;

			// The clone gets a new Guid and a default name so that it does not collide with the
			// source tab.
			BlockMeltevanType newType = (BlockMeltevanType)fromType.Clone();
			newType.BlockId = System.Guid.NewGuid();
			// The name is checked against the tabs present before any schedule switch below.
			newType.MeltevanTypeName = GetNextDefaultTabName(Properties.Resources.NewMeltevanType_Str);

			// Показываем форму выбора расписания
			Schedules frm = new Schedules(Manager, Settings.CurrentSchedule);
			if (frm.ShowDialog() == DialogResult.Cancel)
				return;

			// Если выбрали другое расписание, то его надо активировать
			Schedule schedule = frm.GetSelectedSchedule();
			// Reference comparison: a different schedule is activated, which rebuilds the tabs,
			// and the copy is then added to that schedule's list.
			if (schedule != Settings.CurrentSchedule)
				ActivateSchedule(schedule);

			// Cancelling here leaves any newly activated schedule active without adding the copy.
			if (!ChangeBlockTypeSettings(newType))
				return;

			CreateNewTab(newType);
			Settings.Attributes.Add(newType);
		}

		void DeleteTabMenuItem_Click(object sender, EventArgs e)
		{
			// Only Cancel aborts; closing the box any other way continues.
			if (DialogResult.Cancel == MessageBox.Show(
				Properties.Resources.DoRemoveSettings_Str, Properties.Resources.Information_Str,
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
				return;

			// AddNewTab has no Tag, so it can never be deleted here.
			if (ElementsTabControl.SelectedTab.Tag == null)
				return;		
		
			System.Guid blockId = (System.Guid)ElementsTabControl.SelectedTab.Tag;

			// The page is removed only if at least one matching block type was removed from
			// Settings.
			if (Settings.Attributes.RemoveAll(
				delegate(BlockMeltevanType meltevanType) { return meltevanType.BlockId == blockId; }) == 0)
				return;

			ElementsTabControl.TabPages.Remove(ElementsTabControl.SelectedTab);
		}

		#endregion

		#region Обработка пакетов расписаний
		void PackSettingsMenuItem_Click(object sender, EventArgs e)
		{
			// The dialog edits PackManager in place; the changes are written by SaveChanges or
			// CheckToChanges.
			SchedulePackSettings frm = new SchedulePackSettings(Manager, PackManager);
			frm.ShowDialog();
		}

		void FillSeveralShedsMenuItem_Click(object sender, EventArgs e)
		{
			messagesList.Items.Clear();

			IScheduleFolder[] scheduleFoldersArr = ScheduleManager.GetScheduleFolders(true);
			if (scheduleFoldersArr.Length == 0)
			{
				ExecuteEvents(Properties.Resources.CurrentSchedulesList_Str);
				return;
			}

			ArrayList scheduleFolders = new ArrayList(scheduleFoldersArr);
			SchedulePackProcess frm = new SchedulePackProcess(Manager, PackManager);
			if (DialogResult.Cancel == frm.ShowDialog())
				return;

			// The pack is found by the name chosen in the dialog; an unknown name stops
			// processing.
			SchedulePack pack = PackManager.GetPack(frm.PackName);
			if (pack == null)
				return;

			// получить интервал
			DateTime startDate = frm.StartDate;
			DateTime stopDate = frm.StopDate;

			List<string> schedulesNameList = pack.GetAllSchedulesName();
			List<XmlEditorContent> contents = new List<XmlEditorContent>();

			// обрабатываем
			for (; startDate <= stopDate; startDate = startDate.AddDays(1))
			{
				BlockDictionary dictionary = null;
				// An associated pack gets one BlockDictionary per day, which is shared by every
				// folder processed for that day; otherwise it stays null.
				if (pack.AssociatedProcessing)
				{
					dictionary = new BlockDictionary(startDate, schedulesNameList,
						scheduleFolders, pack);
					dictionary.CreateDictionary();
				}

				ExecuteEvents(string.Format(Properties.Resources.ScheduleProcess_Str,
					startDate.ToShortDateString()));

				foreach (IScheduleFolder folder in scheduleFolders)
				{
					try
					{
						// Only folders whose names appear in the pack are processed.
						if (!schedulesNameList.Contains(folder.Name))
						{
							continue;
						}

						// Обработка интервалов времени в выбранных хронометражных листах
						XmlEditorContent content = new XmlEditorContent();
						content.DbAccessor = Manager.DataAccessor;
						// Pack processing always covers the whole day, from 00:00:00 to 23:59:59.
						content.BegProcSpan = new TimeSpan(0, 0, 0);
						content.EndProcSpan = new TimeSpan(23, 59, 59);
						content.BlockDictionary = dictionary;
						content.ScheduleFolder = folder;
						// для каждого алгоритма создаем своего психиатра
						content.Algorithm = new Algorithm();

						// Настройки
						content.AlgorithmSettings = AlgorithmSettings;
						// подписываемся на события
						content.Algorithm.OnEvent += new MeltevanEventHandler(ExecuteEvents);
						content.Date = startDate;
						if (AlgorithmSettings.UseSupportSchedule)
						{
							// попытаемся получить ТВР поддержки
							content.SupportScheduleFolder =
								scheduleFolders.Cast<IScheduleFolder>().FirstOrDefault(
									x => x.MainScheduleId == folder.DbId && folder.DbId != 0);
						}
						else if (AlgorithmSettings.UseSupportScheduleForElements)
						{
							content.SupportScheduleFolder =
								scheduleFolders.Cast<IScheduleFolder>().FirstOrDefault(
									x => x.DbId == folder.MainScheduleId && folder.MainScheduleId != 0);
						}
						contents.Add(content);
					}
					catch (Exception ex)
					{
						string msg = string.Format(Properties.Resources.LoadingScheduleError_Str,
							ex.Message, folder.Name, startDate.ToShortDateString());
						DebugLog.DoDbgLog("BRARIDOR", "MSG",
							string.Format("{0}\n{1}", msg, ex.StackTrace), EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
					}
				}
			}

			// Обработка интервалов времени в выбранных хронометражных листах
			MeltevanProgress frmProgress = new MeltevanProgress(Manager, contents);
			// Text sent by the progress dialog is added to the same message log.
			frmProgress.OnSendTextEvent += OnProgressSendTextEvent;
			try
			{
				frmProgress.ShowDialog();
			}
			catch (Exception ex)
			{
				DebugLog.DoDbgLog("BRARIDOR", "MSG",
					string.Format("{0}\n{1}", ex.Message, ex.StackTrace),
					EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
			}
			finally
			{
				// Runs even if the dialog throws, so no algorithm stays subscribed to this
				// control.
				foreach (XmlEditorContent content in contents)
					if (content.Algorithm != null)
						content.Algorithm.OnEvent -= new MeltevanEventHandler(ExecuteEvents);
				frmProgress.OnSendTextEvent -= OnProgressSendTextEvent;
			}
		}

		/// <summary>
		/// Выполняется для отправкого текстового сообщение в журнал
		/// </summary>
		/// <param name="evt">Сообщение</param>
		void OnProgressSendTextEvent(string evt)
		{
			// A "..." line is queued before each progress message to separate it from the
			// algorithm output.
			ExecuteEvents("...");
			ExecuteEvents(evt);
		}
		#endregion

		#region Настройки алгоритма
		/// <summary>
		/// Изменение настроек алгоритма
		/// </summary>
		void CmnSettingsMenuItem_Click(object sender, EventArgs e)
		{
			// The order is saved so that the tabs are updated only if the dialog actually changed
			// it.
			OrderType oldOrder = AlgorithmSettings.Order;

			CmnSettings frm = new CmnSettings(AlgorithmSettings);
			if (DialogResult.Cancel == frm.ShowDialog())
				return;

			if(oldOrder != AlgorithmSettings.Order)
				SetProcessOrderForAllTabs();
		}

		/// <summary>
		/// Выполняет обновление видимости колонки "Порядок обработки" на всех вкладках
		/// </summary>
		void SetProcessOrderForAllTabs()
		{
			// AddNewTab is included but skipped by SetProcessOrderForTab because it has no
			// controls.
			foreach (TabPage tab in ElementsTabControl.TabPages)
			{
				SetProcessOrderForTab(tab);
			}
		}
		
		/// <summary>
		/// Выполняет обновление видимости колонки "Порядок обработки"
		/// </summary>
		/// <param name="tab">Вкладка</param>
		void SetProcessOrderForTab(TabPage tab)
		{
			if (tab.Controls.Count == 0)
				return;

			ElementsPanel panel = (ElementsPanel)tab.Controls[0];
			// The panel read from Controls[0] rebuilds its process order display.
			panel.UpdateMeltevanElemProcessOrder();
		}
		#endregion

		#region Event'ы логов
		/// <summary>
		/// Messages are pushed by ExecuteEvents and popped by OnTimeTick, which moves them into
		/// messagesList.
		/// </summary>
		EventQueue<string> eventMessages = new EventQueue<string>();

		void ExecuteEvents(string msg)
		{
			// Each message is written to the debug log at once; it reaches the list box only when
			// the timer ticks.
			DebugLog.DoDbgLog("BRARIDOR", "MSG", msg, EVT_LOG_TYPE.ALL);
			eventMessages.PushData(msg);
		}

		void OnTimeTick(object sender, EventArgs e)
		{
			// One message is taken per tick, every 5 ms; a null or empty result means the queue
			// has nothing to show.
			string eventMsg = eventMessages.PopData();
			if (string.IsNullOrEmpty(eventMsg))
				return;

			messagesList.Items.Add(eventMsg);
			// Scrolls so that the newest message is visible.
			messagesList.TopIndex = messagesList.Items.Count - 1;
		}
		#endregion

		void RditMeltevanAttributeValuesMenuItem_Click(object sender, EventArgs e)
		{
			MeltevanValues frm = new MeltevanValues(Manager);
			frm.ShowDialog();
			// The data lists of all tabs are refreshed whatever the dialog returned.
			UpdateAllDataList();
		}

		//обновление данных типов элемнтов, если перечень с формы MeltevanValues изменился
		void UpdateAllDataList()
		{
			// Pages without a panel, such as AddNewTab, are skipped.
			foreach (TabPage tab in ElementsTabControl.TabPages)
				if (tab.Controls.Count != 0)
					((ElementsPanel)tab.Controls[0]).UpdateDataList();
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container, which owns the binding sources, the context menus
			// and the timer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Designer layout: AddNewTab is the only initial page, uiTimer starts enabled with a 5 ms
		/// interval, and all tab and menu handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrariDorSettings));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.ElementsTabControl = new System.Windows.Forms.TabControl();
			this.AddNewTab = new System.Windows.Forms.TabPage();
			this.BrariDorElementsToolStrip = new System.Windows.Forms.ToolStrip();
			this.covenanteeToolStripLabel = new System.Windows.Forms.ToolStripLabel();
			this.messagesList = new System.Windows.Forms.ListBox();
			this.MeltevanSetLabel = new System.Windows.Forms.Label();
			this.topPanel = new System.Windows.Forms.Panel();
			this.CurSheduleLabel = new System.Windows.Forms.Label();
			this.settingsLabel = new System.Windows.Forms.Label();
			this.ViewPopupMenuBtn = new System.Windows.Forms.Button();
			this.elementsPanel = new System.Windows.Forms.Panel();
			this.PrioritySource = new System.Windows.Forms.BindingSource(this.components);
			this.SelectTypeSource = new System.Windows.Forms.BindingSource(this.components);
			this.popupMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.SheduleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PackSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CmnSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RditMeltevanAttributeValuesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.FillEmptyBlocksMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.FillSeveralShedsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SaveChangesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tabMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.SettingsTabMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CopyTabMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DeleteTabMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.uiTimer = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.ElementsTabControl.SuspendLayout();
			this.BrariDorElementsToolStrip.SuspendLayout();
			this.topPanel.SuspendLayout();
			this.elementsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PrioritySource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SelectTypeSource)).BeginInit();
			this.popupMenuStrip.SuspendLayout();
			this.tabMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.ElementsTabControl);
			this.splitContainer1.Panel1.Controls.Add(this.BrariDorElementsToolStrip);
			resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.messagesList);
			resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
			// 
			// ElementsTabControl
			// 
			this.ElementsTabControl.AllowDrop = true;
			this.ElementsTabControl.Controls.Add(this.AddNewTab);
			resources.ApplyResources(this.ElementsTabControl, "ElementsTabControl");
			this.ElementsTabControl.Name = "ElementsTabControl";
			this.ElementsTabControl.SelectedIndex = 0;
			this.ElementsTabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.OnTabSelected);
			this.ElementsTabControl.Click += new System.EventHandler(this.OnTabClick);
			this.ElementsTabControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnTabMouseClick);
			// 
			// AddNewTab
			// 
			resources.ApplyResources(this.AddNewTab, "AddNewTab");
			this.AddNewTab.Name = "AddNewTab";
			this.AddNewTab.UseVisualStyleBackColor = true;
			// 
			// BrariDorElementsToolStrip
			// 
			this.BrariDorElementsToolStrip.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.BrariDorElementsToolStrip.CanOverflow = false;
			this.BrariDorElementsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.BrariDorElementsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.covenanteeToolStripLabel});
			resources.ApplyResources(this.BrariDorElementsToolStrip, "BrariDorElementsToolStrip");
			this.BrariDorElementsToolStrip.Name = "BrariDorElementsToolStrip";
			this.BrariDorElementsToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			// 
			// covenanteeToolStripLabel
			// 
			resources.ApplyResources(this.covenanteeToolStripLabel, "covenanteeToolStripLabel");
			this.covenanteeToolStripLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.covenanteeToolStripLabel.Name = "covenanteeToolStripLabel";
			// 
			// messagesList
			// 
			resources.ApplyResources(this.messagesList, "messagesList");
			this.messagesList.FormattingEnabled = true;
			this.messagesList.Name = "messagesList";
			// 
			// MeltevanSetLabel
			// 
			resources.ApplyResources(this.MeltevanSetLabel, "MeltevanSetLabel");
			this.MeltevanSetLabel.Name = "MeltevanSetLabel";
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.CurSheduleLabel);
			this.topPanel.Controls.Add(this.settingsLabel);
			this.topPanel.Controls.Add(this.ViewPopupMenuBtn);
			resources.ApplyResources(this.topPanel, "topPanel");
			this.topPanel.Name = "topPanel";
			// 
			// CurSheduleLabel
			// 
			resources.ApplyResources(this.CurSheduleLabel, "CurSheduleLabel");
			this.CurSheduleLabel.Name = "CurSheduleLabel";
			// 
			// settingsLabel
			// 
			resources.ApplyResources(this.settingsLabel, "settingsLabel");
			this.settingsLabel.Name = "settingsLabel";
			// 
			// ViewPopupMenuBtn
			// 
			resources.ApplyResources(this.ViewPopupMenuBtn, "ViewPopupMenuBtn");
			this.ViewPopupMenuBtn.Name = "ViewPopupMenuBtn";
			this.ViewPopupMenuBtn.UseVisualStyleBackColor = true;
			this.ViewPopupMenuBtn.Click += new System.EventHandler(this.ViewPopupMenuBtn_Click);
			// 
			// elementsPanel
			// 
			this.elementsPanel.Controls.Add(this.splitContainer1);
			resources.ApplyResources(this.elementsPanel, "elementsPanel");
			this.elementsPanel.Name = "elementsPanel";
			// 
			// popupMenuStrip
			// 
			this.popupMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.SheduleMenuItem,
				this.PackSettingsMenuItem,
				this.CmnSettingsMenuItem,
				this.RditMeltevanAttributeValuesMenuItem,
				this.toolStripSeparator1,
				this.FillEmptyBlocksMenuItem,
				this.FillSeveralShedsMenuItem,
				this.SaveChangesMenuItem});
			this.popupMenuStrip.Name = "popupMenuStrip";
			resources.ApplyResources(this.popupMenuStrip, "popupMenuStrip");
			// 
			// SheduleMenuItem
			// 
			this.SheduleMenuItem.Name = "SheduleMenuItem";
			resources.ApplyResources(this.SheduleMenuItem, "SheduleMenuItem");
			this.SheduleMenuItem.Click += new System.EventHandler(this.SheduleMenuItem_Click);
			// 
			// PackSettingsMenuItem
			// 
			this.PackSettingsMenuItem.Name = "PackSettingsMenuItem";
			resources.ApplyResources(this.PackSettingsMenuItem, "PackSettingsMenuItem");
			this.PackSettingsMenuItem.Click += new System.EventHandler(this.PackSettingsMenuItem_Click);
			// 
			// CmnSettingsMenuItem
			// 
			this.CmnSettingsMenuItem.Name = "CmnSettingsMenuItem";
			resources.ApplyResources(this.CmnSettingsMenuItem, "CmnSettingsMenuItem");
			this.CmnSettingsMenuItem.Click += new System.EventHandler(this.CmnSettingsMenuItem_Click);
			// 
			// RditMeltevanAttributeValuesMenuItem
			// 
			this.RditMeltevanAttributeValuesMenuItem.Name = "RditMeltevanAttributeValuesMenuItem";
			resources.ApplyResources(this.RditMeltevanAttributeValuesMenuItem, "RditMeltevanAttributeValuesMenuItem");
			this.RditMeltevanAttributeValuesMenuItem.Click += new System.EventHandler(this.RditMeltevanAttributeValuesMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// FillEmptyBlocksMenuItem
			// 
			this.FillEmptyBlocksMenuItem.Name = "FillEmptyBlocksMenuItem";
			resources.ApplyResources(this.FillEmptyBlocksMenuItem, "FillEmptyBlocksMenuItem");
			this.FillEmptyBlocksMenuItem.Click += new System.EventHandler(this.FillEmptyBlocksMenuItem_Click);
			// 
			// FillSeveralShedsMenuItem
			// 
			this.FillSeveralShedsMenuItem.Name = "FillSeveralShedsMenuItem";
			resources.ApplyResources(this.FillSeveralShedsMenuItem, "FillSeveralShedsMenuItem");
			this.FillSeveralShedsMenuItem.Click += new System.EventHandler(this.FillSeveralShedsMenuItem_Click);
			// 
			// SaveChangesMenuItem
			// 
			this.SaveChangesMenuItem.Name = "SaveChangesMenuItem";
			resources.ApplyResources(this.SaveChangesMenuItem, "SaveChangesMenuItem");
			this.SaveChangesMenuItem.Click += new System.EventHandler(this.SaveChangesMenuItem_Click);
			// 
			// tabMenu
			// 
			this.tabMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.SettingsTabMenuItem,
				this.CopyTabMenuItem,
				this.DeleteTabMenuItem});
			this.tabMenu.Name = "tabMenu";
			resources.ApplyResources(this.tabMenu, "tabMenu");
			// 
			// SettingsTabMenuItem
			// 
			this.SettingsTabMenuItem.Name = "SettingsTabMenuItem";
			resources.ApplyResources(this.SettingsTabMenuItem, "SettingsTabMenuItem");
			this.SettingsTabMenuItem.Click += new System.EventHandler(this.SettingsTabMenuItem_Click);
			// 
			// CopyTabMenuItem
			// 
			this.CopyTabMenuItem.Name = "CopyTabMenuItem";
			resources.ApplyResources(this.CopyTabMenuItem, "CopyTabMenuItem");
			this.CopyTabMenuItem.Click += new System.EventHandler(this.CopyTabMenuItem_Click);
			// 
			// DeleteTabMenuItem
			// 
			this.DeleteTabMenuItem.Name = "DeleteTabMenuItem";
			resources.ApplyResources(this.DeleteTabMenuItem, "DeleteTabMenuItem");
			this.DeleteTabMenuItem.Click += new System.EventHandler(this.DeleteTabMenuItem_Click);
			// 
			// uiTimer
			// 
			this.uiTimer.Enabled = true;
			this.uiTimer.Interval = 5;
			this.uiTimer.Tick += new System.EventHandler(this.OnTimeTick);
			// 
			// BrariDorSettings
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.elementsPanel);
			this.Controls.Add(this.MeltevanSetLabel);
			this.Controls.Add(this.topPanel);
			this.Name = "BrariDorSettings";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ElementsTabControl.ResumeLayout(false);
			this.BrariDorElementsToolStrip.ResumeLayout(false);
			this.BrariDorElementsToolStrip.PerformLayout();
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.elementsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PrioritySource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SelectTypeSource)).EndInit();
			this.popupMenuStrip.ResumeLayout(false);
			this.tabMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
