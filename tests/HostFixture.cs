using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using HostExample;
using SectionBoxAnimator;
using SectionBoxAnimator.Entitlement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SectionBoxAnimator.Tests
{
    // The stand-ins on this machine, with the settings that point the add-in at them, and the
    // host's part: running MainCommand on the host example's model while a script answers the dialogs.
    public class HostFixture : IDisposable
    {
        public const string LicenseServiceAddress = "http://127.0.0.1:8732/";
        public StandInServers TimeServer;
        public StandInServers LicenseService;

        public HostFixture()
        {
            Environment.SetEnvironmentVariable("SECTIONBOX_TIME_SERVER", "127.0.0.1");
            Environment.SetEnvironmentVariable("SECTIONBOX_LICENSE_SERVICE", LicenseServiceAddress);
            Program.LoadMagickNative();
            TimeServer = StandInServers.Start(startLicenseService: false);
            LicenseService = StandInServers.Start(startTimeServer: false);
        }

        public void Dispose()
        {
            TimeServer.Dispose();
            LicenseService.Dispose();
        }

        public static string StateFolder => new ParamFolderInitiate().paramPath;

        public static string[] StoredState() => Directory.Exists(StateFolder) ? Directory.GetFiles(StateFolder) : new string[0];

        public static void ClearState()
        {
            foreach (string file in StoredState())
            {
                File.Delete(file);
            }
        }

        // Runs the command as the host does; each step answers the next dialog, which must be of
        // the step's type; any other dialog is closed. Returns the result, the message and what the host's dialogs printed.
        public static (Result result, string message, string printed) Run(ExternalCommandData commandData, params (Type form, Action<Form> answer)[] steps)
        {
            var remaining = new Queue<(Type form, Action<Form> answer)>(steps);
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form open = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Visible && form.Modal);
                if (open != null && remaining.Count > 0 && remaining.Peek().form == open.GetType())
                {
                    remaining.Dequeue().answer(open);
                }
                else if (open != null)
                {
                    open.Close(); // a dialog the script does not expect next: close it so that the test fails, not hangs
                }
            };
            TextWriter console = Console.Out;
            var printed = new StringWriter();
            Console.SetOut(printed);
            string message = "";
            try
            {
                timer.Start();
                Result result = new MainCommand().Execute(commandData, ref message, new ElementSet());
                Assert.Empty(remaining.Select(step => step.form.Name));
                return (result, message, printed.ToString());
            }
            finally
            {
                timer.Dispose();
                Console.SetOut(console);
            }
        }

        public static Action<Form> Click(string buttonName) => form => Find<Button>(form, buttonName).PerformClick();

        public static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();
    }

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<HostFixture>
    {
    }
}
