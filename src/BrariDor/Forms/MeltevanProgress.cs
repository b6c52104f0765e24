/*
 * Runs the XML processing of each schedule on a background thread while this dialog shows
 * progress, elapsed time and warnings on the UI thread. The worker never touches controls: it
 * writes values into fields such as scheduleName, progressMaximum and progressCurrentIndex and
 * pushes an EventData into eventQueue. OnTimeTick, driven by a 5 ms WinForms timer, pops one event
 * per tick and applies it. Cancel or closing the form sets Abort, waits up to five seconds for the
 * worker and then aborts it, while a normal run ends with a Finish event that closes the dialog
 * with OK.
 */
using BrariDor.Objects;
using MidaZa.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace BrariDor.Forms
{
	public class MeltevanProgress : Form, IAbort
	{
		Thread algorithmWorker;

		/// <summary>
		/// The only channel from the worker to the UI thread: DoProcess and the editor callbacks
		/// fill it, and OnTimeTick drains it one item per tick.
		/// </summary>
		private EventQueue<EventData> eventQueue = new EventQueue<EventData>();

		DateTime Begin;

		List<XmlEditorContent> processContent = new List<XmlEditorContent>();

		public MeltevanProgress(MeltevanManager manager, List<XmlEditorContent> procContent)
		{
			InitializeComponent();
			meltevanManager = manager;
			processContent = procContent;

			MeltevanProgressView.Minimum = MeltevanProgressView.Value = 0;
			progressMaximum = progressCurrentIndex = 0;

			Abort = false;
		}

		private void OnFormLoad(object sender, EventArgs e)
		{
			// The worker is created on Load, not in the constructor, so processing starts only
			// after the timer that drains the queue is running.
			algorithmWorker = new Thread(DoProcess);
			algorithmWorker.Priority = ThreadPriority.Highest;
			progressTimer.Start();
			algorithmWorker.Start();
			Begin = DateTime.Now;
		}

		public enum EventType
		{
			None,
			SetTitleName,
			SetProgress,
			SetProgressMax,
			SeparationWarning,
			Finish
		}

		public class SimpleEvents
		{
			/// <summary>
			/// Returns one shared instance per event type, so every SetProgress push is the same
			/// object and the value to show is read from the form's fields when the event is
			/// popped. The lock guards the static list, which several threads can reach.
			/// </summary>
			public static EventData GetOrCreateSimpleEvent(EventType type)
			{
				lock (_simpleEvents)
				{
					var existing = _simpleEvents.FirstOrDefault(x => x.Type == type);

					if(existing != null) { return existing; }

					var n = new EventData(type);
					_simpleEvents.Add(n);
					return n;
				}
			}

			private static List<EventData> _simpleEvents = new List<EventData>();
		}

		/// <summary>
		/// Событие в очереди событий
		/// </summary>
		public class EventData
		{
			public EventData(EventType type, object evt_object = null)
			{
				Type = type;
				EvtObject = evt_object;
			}

			public EventType Type { get; private set; }

			public object EvtObject { get; private set; }

			public static EventData GetFreeEvent(EventType type)
			{
				return SimpleEvents.GetOrCreateSimpleEvent(type);
			}
		}

		/// <summary>
		/// Set by Cancel or closing; DoProcess checks it only before each schedule, and the
		/// XmlEditor receives this form as its IAbort.
		/// </summary>
		public bool Abort
		{
			get;
			set;
		}

		#region Algorithm Work function

		private void DoProcess()
		{
			foreach (var procContent in processContent)
			{
				if (Abort)
					return;

				// Written on the worker thread and read by OnTimeTick when the SetTitleName event
				// is popped.
				scheduleName = string.Format(global::MidaZa.Properties.Resources.CurrentScheduleProcess_Str,
					procContent.ScheduleFolder.Name, procContent.Date.ToShortDateString());
				this.eventQueue.PushData(EventData.GetFreeEvent(EventType.SetTitleName));

				if (OnSendTextEvent != null)
					OnSendTextEvent(string.Format(global::MidaZa.Properties.Resources.Schedule_Str, scheduleName));

				MeltevanSettings setting = new MeltevanSettings();

				setting.CurrentSchedule = new Schedule(procContent.ScheduleFolder);
				setting.Load();

				Helper.ApplyDataToAttributes(setting.Attributes, meltevanManager.DataAccessor);

				// The algorithm gets a clone of the attributes filled from the data accessor, and
				// only afterwards is the settings object disposed.
				procContent.Algorithm.Init(procContent.AlgorithmSettings, procContent.Date, Helper.CloneAttributeValues(setting.Attributes));
				procContent.Algorithm.OnSeparationWarning += OnSeparationWarning;

				setting.Dispose();

				XmlEditor editor = new XmlEditor(procContent, this);
				editor.OnReceiveBlocksCount += OnReceiveBlocksCount;
				editor.OnReceiveCurrentBlockIndex += OnReceiveCurrentBlockIndex;

				editor.SendEvent(scheduleName);

				DateTime start = DateTime.Now;

				// Stays false if ChangeXml throws; the exception message is then sent as text, and
				// the loop goes on to the remaining schedules.
				bool processed = false;
				try
				{
					processed = editor.ChangeXml();
				}
				catch (Exception ex)
				{
					editor.SendEvent(ex.Message);
				}

				TimeSpan span = DateTime.Now - start;

				// Above 60 seconds the time is shown in minutes from TotalMinutes; otherwise in
				// seconds rounded to two places, so 12.3456 s becomes 12.35.
				string taskCompleteTime = (span.TotalSeconds > 60) ? string.Format(global::MidaZa.Properties.Resources.Minutes_Str, span.TotalMinutes) :
					string.Format(global::MidaZa.Properties.Resources.Seconds_Str, Math.Round(span.TotalSeconds, 2));

				// A schedule that failed or was not saved has "not processed" for its result.
				string endTimeLog = string.Format(global::MidaZa.Properties.Resources.ScheduleProcessFinish_Str,
					procContent.ScheduleFolder.Name, processed ? taskCompleteTime : global::MidaZa.Properties.Resources.ScheduleNotProcessed_Str);

				editor.SendEvent(endTimeLog);


				editor.SendEvent(editor.ProcResult.ToString());

				// Handlers are removed after each schedule, so an algorithm instance used again
				// for a later item does not get a second subscription.
				procContent.Algorithm.OnSeparationWarning -= OnSeparationWarning;

				editor.OnReceiveBlocksCount -= OnReceiveBlocksCount;
				editor.OnReceiveCurrentBlockIndex -= OnReceiveCurrentBlockIndex;

				editor.Dispose();
			}

			// Reached only when the loop runs to the end; a return on Abort skips it, so no Finish
			// and no DialogResult.OK follow a cancel.
			this.eventQueue.PushData(EventData.GetFreeEvent(EventType.Finish));
		}

		/// <summary>
		/// Editor callbacks run on the worker thread: each stores its number in a field and queues
		/// the shared event, and each pop reads whatever the field holds at that moment.
		/// </summary>
		private void OnReceiveBlocksCount(int blockCount)
		{
			progressMaximum = blockCount;
			eventQueue.PushData(EventData.GetFreeEvent(EventType.SetProgressMax));
		}
		private void OnReceiveCurrentBlockIndex(int blockIndex)
		{
			this.progressCurrentIndex = blockIndex;
			eventQueue.PushData(EventData.GetFreeEvent(EventType.SetProgress));
		}

		/// <summary>
		/// Uses a new EventData rather than a shared one, because the warning object has to travel
		/// with the event; the answer goes back through UIWarningData.SetResult in OnTimeTick.
		/// </summary>
		void OnSeparationWarning(UIWarningData data)
		{
			// пробросим предупреждение в UI-thread
			eventQueue.PushData(new EventData(EventType.SeparationWarning, data));
		}

		#endregion

		/// <summary>
		/// Values at or above Maximum are ignored, so with Maximum 10 an index of 10 leaves the bar
		/// at its previous value.
		/// </summary>
		private void SetProgressValue(int value)
		{
			if (value >= MeltevanProgressView.Maximum)
				return;
			MeltevanProgressView.Value = value;
		}

		/// <summary>
		/// Stops the timer first so no further queued event, such as a warning dialog, is handled;
		/// then waits up to 5000 ms for the worker to return at its next Abort check before calling
		/// Thread.Abort.
		/// </summary>
		private void CancelBtn_Click(object sender, EventArgs e)
		{
			this.progressTimer.Stop();

			Abort = true;

			if (!algorithmWorker.Join(5000))
			{
				algorithmWorker.Abort();
			}

			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Closing the dialog any other way than Cancel or the end of the run stops the worker as
		/// Cancel does.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!Abort && algorithmWorker != null && algorithmWorker.IsAlive && DialogResult != DialogResult.OK)
				CancelBtn_Click(this, EventArgs.Empty);
			base.OnFormClosing(e);
		}

		/// <summary>
		/// Updates the elapsed-time label on every tick, then handles at most one queued event;
		/// with an empty queue the tick ends after the label.
		/// </summary>
		private void OnTimeTick(object sender, EventArgs e)
		{
			TimeSpan span = DateTime.Now - Begin;
			this.WorkTimeLabel.Text = span.ToString(@"hh\:mm\:ss");

			var data = eventQueue.PopData();
			if (data == null) { return; }

			switch (data.Type)
			{
				// Resets the bar for the new schedule; Maximum keeps the previous schedule's value
				// until SetProgressMax arrives.
				case EventType.SetTitleName:
					this.MeltevanProgressView.Minimum = this.MeltevanProgressView.Value = 0;
					this.titleLabel.Text = scheduleName;
					break;
				case EventType.SetProgress:
					SetProgressValue(this.progressCurrentIndex);
					break;
				case EventType.SetProgressMax:
					this.MeltevanProgressView.Maximum = this.progressMaximum;
					break;
				case EventType.SeparationWarning:
					{
						// пришло предупреждение, откроем UI для его разрешения
						var warningData = (UIWarningData)data.EvtObject;
						var dialog = new SeparationConflictSolver(meltevanManager, warningData);
						var dialogResult = dialog.ShowDialog(this);

						// Any answer other than Yes, including closing the solver dialog, skips
						// the element.
						if (dialogResult == System.Windows.Forms.DialogResult.Yes)
						{
							warningData.SetResult(dialog.WarningResult, dialog.UserSelectedElem);
						}
						else
						{
							warningData.SetResult(UIWarningResults.SkipElement);
						}
					}
					break;
				// Setting DialogResult closes the modal dialog, and OnFormClosing then sees OK and
				// does not cancel.
				case EventType.Finish:
					{
						this.progressTimer.Stop();
						this.DialogResult = DialogResult.OK;
					}
					break;
			}
		}



		/// <summary>
		/// Событие отправки текста.
		/// </summary>
		public event SendTextEvent OnSendTextEvent;

		IContainer components;

		ProgressBar MeltevanProgressView;
		Button CancelBtn;
		Label titleLabel;
		Label label2;
		Label WorkTimeLabel;
		System.Windows.Forms.Timer progressTimer;

		// счетчик для прогресс-бара
		int progressMaximum;
		int progressCurrentIndex;

		string scheduleName;

		MeltevanManager meltevanManager;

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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeltevanProgress));
			this.MeltevanProgressView = new System.Windows.Forms.ProgressBar();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.titleLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.WorkTimeLabel = new System.Windows.Forms.Label();
			this.progressTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			//
			// MeltevanProgressView
			//
			resources.ApplyResources(this.MeltevanProgressView, "MeltevanProgressView");
			this.MeltevanProgressView.Name = "MeltevanProgressView";
			//
			// CancelBtn
			//
			resources.ApplyResources(this.CancelBtn, "CancelBtn");
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.UseVisualStyleBackColor = true;
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			//
			// titleLabel
			//
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			//
			// label2
			//
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			//
			// WorkTimeLabel
			//
			resources.ApplyResources(this.WorkTimeLabel, "WorkTimeLabel");
			this.WorkTimeLabel.Name = "WorkTimeLabel";
			//
			// progressTimer
			//
			this.progressTimer.Interval = 5;
			this.progressTimer.Tick += new System.EventHandler(this.OnTimeTick);
			//
			// MeltevanProgress
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.WorkTimeLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.MeltevanProgressView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "MeltevanProgress";
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
