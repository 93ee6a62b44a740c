/*
 * Xunit tests that check the rules the add-in's jobs rest on: licence activation outcomes, reading
 * server time, the date encoding round trip, the section-box position lists, and the GIF encoder's
 * sizing, delay and memory use. Sharing the "host" collection makes them run one after another on
 * one HostFixture. Each test instance starts from ClearState. The activation test changes the
 * time-server variable and the fixture's license service, and restores both in finally blocks so
 * later tests see the usual setup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using HostExample;
using ImageMagick;
using SectionBoxAnimator.Entitlement;
using SectionBoxAnimator.Forms;
using SectionBoxAnimator.MyGifEncoder;
using Xunit;
using static SectionBoxAnimator.Tests.HostFixture;

namespace SectionBoxAnimator.Tests
{
    // The rules, branches and error paths that the jobs rest on.
    [Collection("host")]
    public class RuleTests
    {
        private readonly HostFixture fixture;

        public RuleTests(HostFixture fixture)
        {
            this.fixture = fixture;
            ClearState();
        }

        [Fact]
        public void Activation_CancelledClosedWithoutTimeOrOffline()
        {
            // Cancelling activation counts as a successful run, while closing the form by other
            // means fails.
            Assert.Equal(Result.Succeeded, Run(Program.BuildModel(), (typeof(ActivationForm), Click("cancelButton"))).result);
            Assert.Equal(Result.Failed, Run(Program.BuildModel(), (typeof(ActivationForm), form => form.Close())).result);

            // With no daytime answer the command fails and prints the server-problem tag.
            Environment.SetEnvironmentVariable("SECTIONBOX_TIME_SERVER", "127.0.0.2"); // nothing answers there
            try
            {
                var noTime = Run(Program.BuildModel());
                Assert.Equal(Result.Failed, noTime.result);
                Assert.Contains("[Server Problem]", noTime.printed);
            }
            finally
            {
                Environment.SetEnvironmentVariable("SECTIONBOX_TIME_SERVER", "127.0.0.1");
            }

            // Disposing the license service makes it unreachable, so asking for a trial ends as
            // Cancelled with the connection message.
            fixture.LicenseService.Dispose();
            try
            {
                var offline = Run(Program.BuildModel(), (typeof(ActivationForm), Click("trialButton")));
                Assert.Equal(Result.Cancelled, offline.result);
                Assert.Equal("Internet connection is needed for activation.", offline.message);
            }
            finally
            {
                fixture.LicenseService = StandInServers.Start(startTimeServer: false);
            }
            // None of the paths above may leave licence state behind.
            Assert.Empty(StoredState());
        }

        [Fact]
        public void ServerTime_IsReadFromTheDaytimeAnswer()
        {
            // Allows one minute either way from the local UTC clock.
            Assert.InRange(Helpers.GetServerTime(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
        }

        [Fact]
        public void DateOperations_EveryDayFrom2021To2030RoundTrips()
        {
            // Covers each day from 2021-01-01 to 2030-12-31, 3652 dates including two leap days,
            // checking that openUpDate undoes closeUpDate.
            for (var day = new DateTime(2021, 1, 1); day.Year <= 2030; day = day.AddDays(1))
            {
                Assert.Equal(day, DateOperations.openUpDate(DateOperations.closeUpDate(day)));
            }
        }

        // The host example's box runs from (10, 10, 0) to (90, 50, 30).
        [Theory]
        [InlineData("Min3toMax0", true, 1, 10, 50)]
        [InlineData("Max0toMin3", false, 1, 50, 10)]
        [InlineData("Min0toMin2", true, 0, 10, 90)]
        [InlineData("Max0toMax2", false, 0, 90, 10)]
        [InlineData("Max0toMax1", false, 2, 30, 0)]
        [InlineData("Min0toMin1", true, 2, 0, 30)]
        public void SectionBox_PositionsMoveOneFaceAcrossTheBox(string direction, bool movesMin, int axis, double from, double to)
        {
            var view = (View3D)Program.BuildModel().Application.ActiveUIDocument.Document.ActiveView;
            BoundingBoxXYZ original = view.GetSectionBox();
            // GetMethod with only a name finds public methods, so each direction string must match
            // a public AnimationPositions method exactly. Five slices yield six boxes, both end
            // positions included.
            var boxes = (List<BoundingBoxXYZ>)typeof(SectionBox).GetMethod("AnimationPositions" + direction).Invoke(new SectionBox(view), new object[] { 5 });

            Assert.Equal(6, boxes.Count);
            for (int i = 0; i < boxes.Count; i++)
            {
                XYZ moved = movesMin ? boxes[i].Min : boxes[i].Max;
                // (to - from) is a double, so there is no integer division. For Min3toMax0 at i =
                // 2, Min.Y is 10 + 40 * 2 / 5 = 26, compared to six decimal places.
                Assert.Equal(from + (to - from) * i / 5, new[] { moved.X, moved.Y, moved.Z }[axis], 6);
                XYZ kept = movesMin ? boxes[i].Max : boxes[i].Min;
                XYZ originalKept = movesMin ? original.Max : original.Min;
                // The face that does not move must match the original box exactly in all three
                // coordinates.
                Assert.Equal((originalKept.X, originalKept.Y, originalKept.Z), (kept.X, kept.Y, kept.Z));
            }
        }

        [Theory]
        [InlineData(3840, 2160, 1920, 1080)]
        [InlineData(1000, 4000, 480, 1920)]
        [InlineData(640, 480, 640, 480)]
        public void GifCreator_CapsTheLongerSideAt1920AndDelaysEveryFrame(int width, int height, int capWidth, int capHeight)
        {
            // The longer side is capped at 1920 and the aspect ratio is kept: 1000x4000 scales by
            // 0.48 to 480x1920, and 640x480 is left alone. The 300x300 second frame is expected at
            // the first frame's capped size.
            string folder = Path.Combine(Path.GetTempPath(), "sectionbox-gif-test");
            Directory.CreateDirectory(folder);
            var paths = new List<string> { Path.Combine(folder, "first.png"), Path.Combine(folder, "other.png") };
            using (var first = new MagickImage(MagickColors.Red, (uint)width, (uint)height))
            using (var other = new MagickImage(MagickColors.Blue, 300, 300))
            {
                first.Write(paths[0], MagickFormat.Png);
                other.Write(paths[1], MagickFormat.Png);
            }
            string gif = Path.Combine(folder, "out.gif");

            myGifCreator.Create(paths, folder, gif, 35);

            using (var frames = new MagickImageCollection(gif))
            {
                // Coalesce expands each frame to the full canvas, so Width and Height give the
                // real frame size.
                frames.Coalesce();
                Assert.Equal(2, frames.Count);
                foreach (IMagickImage<byte> frame in frames)
                {
                    Assert.Equal(((uint)capWidth, (uint)capHeight), (frame.Width, frame.Height));
                    // The delay passed to Create (35 hundredths) must be set on every frame.
                    Assert.Equal(35u, frame.AnimationDelay);
                }
            }
        }

        [Fact]
        public void GifCreator_FreesEachFrameItReads()
        {
            // ImageMagick counts the pixels of every live image against its memory limit: twelve
            // 400x200 frames fit in 6 MB only if each frame read for resizing is freed.
            string folder = Path.Combine(Path.GetTempPath(), "sectionbox-gif-memory-test");
            Directory.CreateDirectory(folder);
            var paths = new List<string>();
            using (var frame = new MagickImage(MagickColors.Red, 400, 200))
            {
                for (int i = 0; i < 12; i++)
                {
                    paths.Add(Path.Combine(folder, i + ".png"));
                    frame.Write(paths[i], MagickFormat.Png);
                }
            }
            // The old limits are saved so the finally block can restore them for other tests. A
            // disk limit of 0 keeps pixels from spilling to disk, so going over the memory limit
            // makes the encoder throw and fail the test.
            ulong memory = ResourceLimits.Memory, disk = ResourceLimits.Disk;
            ResourceLimits.Memory = 6000000;
            ResourceLimits.Disk = 0;
            try
            {
                myGifCreator.Create(paths, folder, Path.Combine(folder, "out.gif"), 10);
            }
            finally
            {
                ResourceLimits.Memory = memory;
                ResourceLimits.Disk = disk;
            }
        }
    }
}
