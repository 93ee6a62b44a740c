using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using HostExample;
using ImageMagick;
using SectionBoxAnimator.Entitlement;
using SectionBoxAnimator.Forms;
using Xunit;
using static SectionBoxAnimator.Tests.HostFixture;

namespace SectionBoxAnimator.Tests
{
    // One test a job, through MainCommand.Execute as the host example calls it.
    [Collection("host")]
    public class JobTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the stored licence state is cleared before
        /// every test, not only once.
        /// </summary>
        public JobTests()
        {
            ClearState();
        }

        /// <summary>
        /// Clicks Start trial on the activation dialog, then OK on the confirmation that the trial
        /// has started.
        /// </summary>
        private static readonly (Type, Action<Form>)[] StartTrial =
        {
            (typeof(ActivationForm), Click("trialButton")),
            (typeof(TrialHasStartedForm), Click("okButton"))
        };

        /// <summary>
        /// Reads the status label first when asked, then fills the form with 5 slices, 400 px, the
        /// given range index and the first direction, and presses Create.
        /// </summary>
        private static (Type, Action<Form>) Animate(string gif, int range, Action<string> status = null) => (typeof(AnimatorForm), form =>
        {
            status?.Invoke(Find<Label>(form, "statusLabel").Text);
            Find<TextBox>(form, "outputBox").Text = gif;
            Find<NumericUpDown>(form, "sliceCountBox").Value = 5;
            Find<NumericUpDown>(form, "pxSizeBox").Value = 400;
            Find<ComboBox>(form, "rangeBox").SelectedIndex = range;
            Find<ComboBox>(form, "directionBox").SelectedIndex = 0;
            Click("createButton")(form);
        });

        [Fact]
        public void Ribbon_ManifestAndImagesShipBesideTheDll()
        {
            string folder = Path.GetDirectoryName(typeof(MainCommand).Assembly.Location);
            XElement addIn = XDocument.Load(Path.Combine(folder, "SectionBoxAnimator.addin")).Root.Element("AddIn");
            Assert.Equal("SectionBoxAnimator.dll", addIn.Element("Assembly").Value);
            // GetType returns null for a class name that is missing from the assembly, and
            // IsAssignableFrom(null) is false, so a wrong FullClassName fails the next assertion.
            Type application = typeof(MainCommand).Assembly.GetType(addIn.Element("FullClassName").Value);
            Assert.True(typeof(IExternalApplication).IsAssignableFrom(application));
            Assert.True(File.Exists(Path.Combine(folder, "Resources", "icon.png")));
            Assert.True(File.Exists(Path.Combine(folder, "Resources", "toolTip.png")));
        }

        [Fact]
        public void FirstRun_StartsTheTrialThenWritesTheGif()
        {
            string gif = Path.Combine(Path.GetTempPath(), "sectionbox-job-test.gif");
            // Deleted first, so that the frames read below can only come from this run.
            File.Delete(gif);
            ExternalCommandData model = Program.BuildModel();
            string status = null;
            var run = Run(model, StartTrial.Append(Animate(gif, 0, text => status = text)).ToArray());

            Assert.Equal(Result.Succeeded, run.result);
            Assert.Contains("[Gif] The gif is created successfully.", run.printed);
            // The animator's status has no closing full stop, unlike the licence info text checked
            // in the later trial test.
            Assert.Equal("Trial version: 7 days left", status);
            Assert.Equal(4, StoredState().Length);
            using (var frames = new MagickImageCollection(gif))
            {
                // Six positions 8 apart across the box's 40 in Y, then the last one again.
                Assert.Equal(7, frames.Count);
                Assert.Equal(400u, frames[0].Width);
            }
            BoundingBoxXYZ restored = ((View3D)model.Application.ActiveUIDocument.Document.ActiveView).GetSectionBox();
            // The animation must put the section box back where BuildModel set it, with Min.Y at
            // 10.
            Assert.Equal(10, restored.Min.Y);

            // The trial stored by the first run is reused, so the script goes straight to the
            // animator; with the crop off, pressing Create ends in Failed and a printed warning.
            var noCrop = Run(Program.BuildModel(cropActive: false), Animate(gif, 0));
            Assert.Equal(Result.Failed, noCrop.result);
            Assert.Contains("[Warning] Please activate the Crop View.", noCrop.printed);
        }

        [Fact]
        public void Activation_RefusedLicenseKeyFailsAndStoresNothing()
        {
            // With the licence service refusing every request, the typed e-mail and key are
            // rejected and the wrong-code dialog follows.
            var run = Run(Program.BuildModel(),
                (typeof(ActivationForm), form =>
                {
                    Find<TextBox>(form, "emailBox").Text = "user@example.com";
                    Find<TextBox>(form, "licenseKeyBox").Text = "ABCD-EFGH-1234";
                    Click("activateButton")(form);
                }),
                (typeof(WrongLicenseCodeOrMailForm), Click("okButton")));

            Assert.Equal(Result.Failed, run.result);
            Assert.Empty(StoredState());
        }

        [Fact]
        public void LaterRun_ReusesTheTrialAndTheLButtonShowsItsDaysLeft()
        {
            // The first run starts the trial and then closes the animator without creating a gif,
            // which counts as Failed.
            Assert.Equal(Result.Failed, Run(Program.BuildModel(), StartTrial.Append((typeof(AnimatorForm), form => form.Close())).ToArray()).result);

            string info = null;
            var run = Run(Program.BuildModel(),
                (typeof(AnimatorForm), Click("lButton")),
                (typeof(LicenseInfoForm), form =>
                {
                    info = Find<Label>(form, "messageLabel").Text;
                    Click("okButton")(form);
                }));

            Assert.Equal(Result.Succeeded, run.result);
            // The info dialog shows 7 days on the day the trial starts, and its text ends with a
            // full stop.
            Assert.Equal("Trial version: 7 days left.", info);

            // Days left count from today, not from the stored last run.
            DateTime today = DateTime.UtcNow.Date;
            // Expiry is today plus 4, so the status should read 4 days left; entry and last run
            // are both 3 days back.
            WriteTrialState(today.AddDays(-3), today.AddDays(4), today.AddDays(-3), DeviceIdOperations.machineIdShortString(Helpers.ComputerName()));
            string status = null;
            Run(Program.BuildModel(), (typeof(AnimatorForm), form =>
            {
                status = Find<Label>(form, "statusLabel").Text;
                form.Close();
            }));
            Assert.Equal("Trial version: 4 days left", status);
        }

        [Fact]
        public void LaterRun_RefusesAnEndedTrialEditedFilesAnotherDeviceAndAClockSetBack()
        {
            string device = DeviceIdOperations.machineIdShortString(Helpers.ComputerName());
            DateTime today = DateTime.UtcNow.Date;

            // An expiry 3 days back makes an ended trial: the host shows TrialHasEnded and the
            // state files are removed.
            WriteTrialState(today.AddDays(-10), today.AddDays(-3), today.AddDays(-4), device);
            Assert.Equal(Result.Failed, Run(Program.BuildModel(), (typeof(TrialHasEnded), Click("okButton"))).result);
            Assert.Empty(StoredState());

            WriteTrialState(today, today.AddDays(7), today, device);
            string trialFile = Path.Combine(StateFolder, "7c596c95-cdaa-487a-8f88-c781f0487a16.txt");
            string[] lines = File.ReadAllLines(trialFile);
            // The character at index 7 of the second line is switched between 'a' and 'b', so it
            // differs from what was written whatever its value.
            lines[1] = lines[1].Substring(0, 7) + (lines[1][7] == 'a' ? 'b' : 'a') + lines[1].Substring(8); // the trial's entry day
            File.WriteAllLines(trialFile, lines);
            // No steps are given, so the fixture closes any dialog that opens; the check shows
            // only as a printed License Problem message.
            var edited = Run(Program.BuildModel());
            Assert.Equal(Result.Failed, edited.result);
            Assert.Contains("[License Problem]", edited.printed);
            Assert.Empty(StoredState());

            // A made-up device id in place of this machine's.
            WriteTrialState(today, today.AddDays(7), today, "zzzzzz");
            var otherDevice = Run(Program.BuildModel());
            Assert.Equal(Result.Failed, otherDevice.result);
            Assert.Contains("[License Problem]", otherDevice.printed);
            Assert.Empty(StoredState());

            // A last run two days after today makes the clock look set back.
            WriteTrialState(today, today.AddDays(7), today.AddDays(2), device);
            var clockSetBack = Run(Program.BuildModel());
            Assert.Equal(Result.Failed, clockSetBack.result);
            Assert.Contains("[Time Problem]", clockSetBack.printed);
            Assert.Empty(StoredState());
        }

        /// <summary>
        /// Writes the state files as the add-in does, through CreateTxts, with dates put into the
        /// stored form by closeUpDate; the first argument joins the entry and expiry strings.
        /// </summary>
        private static void WriteTrialState(DateTime entry, DateTime expiry, DateTime lastRun, string device)
        {
            Directory.CreateDirectory(StateFolder);
            string entryDate = DateOperations.closeUpDate(entry);
            new ParamFolderInitiate().CreateTxts(entryDate + DateOperations.closeUpDate(expiry), entryDate, DateOperations.closeUpDate(lastRun), "8", device);
        }

        [Fact]
        public void ViewGuards_StopWithoutA3DViewOrAnActiveSectionBox()
        {
            // The state has been cleared, so a trial must start before the view check; a non-3D
            // view gives Cancelled with this message.
            var not3D = Run(Program.BuildModel(view3D: false), StartTrial);
            Assert.Equal(Result.Cancelled, not3D.result);
            Assert.Equal("The Active View is not a 3D View.", not3D.message);

            // The trial stored by the run above is reused, so no dialog is scripted.
            var boxOff = Run(Program.BuildModel(sectionBoxActive: false));
            Assert.Equal(Result.Cancelled, boxOff.result);
            Assert.Equal("Section Box is not active.", boxOff.message);
        }
    }
}
