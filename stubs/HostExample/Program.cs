// The host example: plays the CAD host for the add-in. It builds a model whose active view is a
// 3D view with an active section box and crop region, then does what the host does when the
// add-in's button is pressed: creates MainCommand, calls Execute and prints the Result and message.
// Options: --non-3d-view, --section-box-off, --crop-off (the model); --no-time-server,
// --no-license-service (leave that stand-in stopped).
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using SectionBoxAnimator;

namespace HostExample
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            LoadMagickNative();
            using (StandInServers.Start(!args.Contains("--no-time-server"), !args.Contains("--no-license-service")))
            {
                ExternalCommandData commandData = BuildModel(!args.Contains("--non-3d-view"), !args.Contains("--section-box-off"), !args.Contains("--crop-off"));
                string message = "";
                Result result = new MainCommand().Execute(commandData, ref message, new ElementSet());
                Console.WriteLine("Result: " + result + (message == "" ? "" : " (" + message + ")"));
            }
        }

        // Under Mono, Magick.NET's native library carries its own GLib and fontconfig; loaded as Mono
        // loads it, they and the ones that Windows Forms brings in (through libgdiplus) bind to
        // each other and abort. Loaded first with RTLD_DEEPBIND, it keeps to its own.
        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string fileName, int flags);

        public static void LoadMagickNative()
        {
            const int RTLD_NOW = 2, RTLD_DEEPBIND = 8;
            string processor = RuntimeInformation.ProcessArchitecture == Architecture.Arm64 ? "arm64" : "x64";
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            dlopen(Path.Combine(folder, "libMagick.Native-Q8-" + processor + ".dll.so"), RTLD_NOW | RTLD_DEEPBIND);
        }

        // A 100 x 60 x 40 model; its section box is 80 x 40 x 30 within it.
        public static ExternalCommandData BuildModel(bool view3D = true, bool sectionBoxActive = true, bool cropActive = true)
        {
            var view = new View3D { IsSectionBoxActive = sectionBoxActive, CropBoxActive = cropActive };
            view.SetSectionBox(new BoundingBoxXYZ { Min = new XYZ(10, 10, 0), Max = new XYZ(90, 50, 30) });
            var document = new Document
            {
                ActiveView = view3D ? view : new View(),
                ModelExtents = new BoundingBoxXYZ { Min = new XYZ(0, 0, 0), Max = new XYZ(100, 60, 40) }
            };
            string addinsDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "HostExample", "Addins");
            Directory.CreateDirectory(addinsDataFolder);
            var application = new Autodesk.Revit.ApplicationServices.Application { CurrentUsersAddinsDataFolderPath = addinsDataFolder };
            return new ExternalCommandData
            {
                Application = new UIApplication { Application = application, ActiveUIDocument = new UIDocument { Document = document } }
            };
        }
    }
}
