// The example host: sets up the stand-ins (root folder, database with the demo data, current user),
// then either shows the plug-in window or runs the plug-in's scheduled task.
//   ExampleHost.exe                              the plug-in window
//   ExampleHost.exe task <day offset> <schedule>...  the scheduled task for those schedules
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MidaZa.Handler;
using Solrovan.Actions;
using Solrovan.Plugins;
using Solrovan.Sys;
using Stubs;
using Stubs.SqlServer;

namespace ExampleHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var baseDir = AppDomain.CurrentDomain.BaseDirectory;
            var root = Path.Combine(baseDir, "root");
            // The demo folder is copied only when the root folder does not exist yet, so settings
            // and the database file kept there survive later runs.
            if (!Directory.Exists(root))
                CopyFolder(Path.Combine(baseDir, "demo"), root);
            HostSettings.UseRoot(root);
            // Grants the current user every name of the RIGHTS enumeration, so none of the
            // plug-in's right checks fail.
            HostSettings.Rights = new System.Collections.Generic.HashSet<string>(Enum.GetNames(typeof(Solrovan.Sys.RIGHTS)));
            HostSettings.DefaultSchedule = "Morning";
            using (var server = TdsServer.Start(Path.Combine(root, "host.db"), 0, demoData: true))
            {
                // The port the server reports is stored before the plug-in is created below, so
                // any database access made by the plug-in can use it.
                HostSettings.DbPort = server.Port;
                var window = new Form { Text = "Example host", Width = 1000, Height = 700 };
                var plugin = new BrariDor.MidaZa();
                plugin.SetSite(new PluginSite("MidaZa"));
                // On failure Main returns 1, and the using block still disposes the server.
                if (!plugin.CreateChildWnd(window.Handle.ToInt32()))
                {
                    Console.Error.WriteLine("The plug-in did not start; see debug.log in " + root);
                    return 1;
                }
                // Keeps the plug-in's window filling the form's client area; the call after it
                // sizes the window once for the form's starting size.
                window.Resize += (sender, e) => plugin.SetWindowPosSize(0, 0, window.ClientSize.Width, window.ClientSize.Height);
                plugin.SetWindowPosSize(0, 0, window.ClientSize.Width, window.ClientSize.Height);
                try
                {
                    // In task mode the form is never shown or disposed, so the finally block makes
                    // the one DestroyWindow call.
                    if (args.Length > 0 && args[0] == "task")
                        return RunTask(args);
                    // The host closes the plug-in while its window still exists.
                    window.FormClosing += (sender, e) => plugin.DestroyWindow();
                    Application.Run(window);
                    return 0;
                }
                finally
                {
                    // After Application.Run the closed form is disposed and FormClosing has
                    // already destroyed the plug-in, so this check avoids a second DestroyWindow.
                    if (!window.IsDisposed)
                        plugin.DestroyWindow();
                    // At exit the host persists its settings tree, the plug-in's node with it.
                    Configuration.SavePrivateParameters();
                }
            }
        }

        /// <summary>What the host's task scheduler does: runs the extender's action with its arguments.</summary>
        private static int RunTask(string[] args)
        {
            // The first action offered is cast to both IActionWithArgs and IProgressiveAction; a
            // cast throws InvalidCastException if the action lacks either interface.
            var action = new AutomaticScheduleHandler().GetActionsFor(null).First();
            var arguments = (BatchHandlerAction.BatchHandlerActionArgs)((IActionWithArgs)action).CreateArgObject();
            // Example: "task 2 Morning Evening" gives DayOffset 2 and the schedules Morning and
            // Evening, while "task" alone gives offset 1 and no schedules. A non-number makes
            // int.Parse throw.
            arguments.DayOffset = args.Length > 1 ? int.Parse(args[1]) : 1;
            arguments.Schedules.AddRange(args.Skip(2));
            try
            {
                ((IProgressiveAction)action).DoProgressive(null, arguments, new ConsoleProgress());
                Console.WriteLine("Done: " + string.Join(", ", arguments.Schedules) + " for " + DateTime.Now.AddDays(arguments.DayOffset).ToShortDateString());
                return 0;
            }
            catch (ActionResultException ex)
            {
                // Only ActionResultException maps to exit code 2; any other exception leaves Main.
                Console.WriteLine("Failed: " + ex.Message);
                return 2;
            }
        }

        private static void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Cuts the source prefix and its separator, so source "C:\app\demo" and file
                // "C:\app\demo\a\b.xml" give "a\b.xml".
                var copy = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
        }

        /// <summary>
        /// Console progress: text as lines, the block count, and one dot per position update. From
        /// is ignored.
        /// </summary>
        private class ConsoleProgress : IProgressCallback
        {
            public string Text { set { Console.WriteLine(value); } }
            public int From { set { } }
            public int To { set { Console.WriteLine("Blocks: " + value); } }
            public int Position { set { Console.Write("."); } }
        }
    }
}
