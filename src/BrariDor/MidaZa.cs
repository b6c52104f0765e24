/*
 * Window plugin built on a WinForms UserControl that embeds a BrariDorSettings control and drives
 * it through one MeltevanManager created in the constructor. SetSite gives the manager an
 * ExternalSettings node backed by the host's persistence interface. CreateChildWnd checks the
 * parent handle and the current user and then calls Initialize. Initialize reparents the control,
 * attaches a database accessor to the manager and hands the manager to the settings control.
 * DestroyWindow has the settings control check for changes before the manager and the control are
 * disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Solrovan.Sys;
using Solrovan.Helpers;
using Solrovan.Plugins;
using NetHelpers.Localized;
using MidaZa.Properties;
using BrariDor.Objects;
using MidaZa.Objects;


namespace BrariDor
{
    [LocalizedDisplayName("txt_Braridor", typeof(Resources))]
    [LocalizedDescription("txt_Braridor_descr", typeof(Resources))]
    [LocalizedCategory("txt_Category_Schedule_processing", typeof(D3API.Common.Properties.Resources))]
    [LocalizedHelpURI("url_Braridor_help", typeof(Resources))]
    public class MidaZa : UserControl, IWindowPlugin
    {
        private IPluginSite PluginSite = null;
        /// <summary>
        /// Shared state: its settings node comes from SetSite, its data accessor from Initialize,
        /// and the embedded settings control works with it.
        /// </summary>
        private MeltevanManager Manager = null;


        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetParent")]
        private static extern IntPtr SetParent(IntPtr child, IntPtr newParent);

        public MidaZa()
        {
            InitializeComponent();
            Manager = new MeltevanManager();
        }

        #region IWindowPlugin Members

        /// <summary>
        /// Any exception from log registration, reparenting, accessor creation or the hand-over is
        /// logged and turned into a false return instead of propagating.
        /// </summary>
        public bool Initialize(object parentWnd, string dbConnectionString, int userId, int culture)
		{
            try
			{
                // Registers the "BRARIDOR" log channel that SendException writes to.
                DebugLog.Register("BRARIDOR", "BrariDor", false);
				WindowRelator.SetParent(this, parentWnd);

                // The accessor is attached before the manager is handed to the settings control,
                // so the control receives it already wired.
                Manager.DataAccessor = new BrariDor.DataAccess.MeltevanDbAccessor(dbConnectionString);

				MeltevanSettingsCtrl.SetMeltevanMainControl(Manager);
			}
			catch (Exception ex)
			{
				SendException("Component initialization error", ex);
				return false;
			}
			return true;
		}

        public void SetSize(int width, int height)
        {
            this.Size = new Size(width, height);
        }

        public string GetVersion()
        {
            // Reports this plugin assembly's version, not the host's.
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public void SetSite(IPluginSite environment)
        {
            PluginSite = environment;
            // Each call replaces the node; the cast throws InvalidCastException if the site does
            // not implement IPluginSitePersist.
            Manager.SettingsNode = new ExternalSettings();
            Manager.SettingsNode.SetIValueContainer((IPluginSitePersist)environment);
        }

		public void Shutdown()
		{
			PluginSite = null;
		}



        public bool CreateChildWnd(object parent_window)
        {
            // The boxed handle is unboxed as int, so a handle of zero refuses creation and a boxed
            // value of any other type throws InvalidCastException.
            if ((int)parent_window == 0)
                return false;

            // Without a logged-in user there is no user id to pass, so no window is created.
            if (Administration.CurrentUser == null)
                return false;

            return Initialize(parent_window, MdbEngine.GetDbConnectionString(DB_STR_TYPE.DST_USER_AUTH), Administration.CurrentUser.DbId, Configuration.GetCurrentCulture());
        }

        public void SetWindowPosSize(int x, int y, int cx, int cy)
        {
            this.SetBounds(x, y, cx, cy);
        }

        public bool CanDestroyWindow()
        {
            return true;
        }

        public void DestroyWindow()
        {
            // Runs while the manager is still alive, before it is disposed on the next line.
            MeltevanSettingsCtrl.CheckToChanges(); //Приводим к правильному виду
            Manager.Dispose();
            Dispose();
        }

        public bool ProcessConfig(string[] strings)
        {
            // Returns false for every input.
            return false;
        }

        public void ConfigFinished()
        {
        }

        #endregion


		/// <summary>
		/// Send exception
		/// </summary>
		/// <param name="message">User-Friendly Message</param>
		/// <param name="exception">Exception</param>
		private void SendException(string message, Exception exception)
		{
			// Logs the message with the exception text and stack trace at the very-important
			// level.
			DebugLog.DoDbgLog("BRARIDOR", "MSG", string.Format(message + ": {0}\n{1}", exception.Message, exception.StackTrace), EVT_LOG_TYPE.ELT_VERY_IMPORTANT);
		}


        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private BrariDor.BrariDorSettings MeltevanSettingsCtrl;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MidaZa));
            this.MeltevanSettingsCtrl = new BrariDor.BrariDorSettings();
            this.SuspendLayout();
            // 
            // MeltevanSettingsCtrl
            // 
            resources.ApplyResources(this.MeltevanSettingsCtrl, "MeltevanSettingsCtrl");
            this.MeltevanSettingsCtrl.Name = "MeltevanSettingsCtrl";
            // 
            // MidaZa
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MeltevanSettingsCtrl);
            this.Name = "MidaZa";
            this.ResumeLayout(false);

        }
		#endregion
    }
}
