/*
 * Runs when the ribbon button is clicked, in three stages. First it settles a license or trial
 * state kept as files under a Resources\Param folder beside the assembly. When the probe rejects
 * those files it runs the activation dialog and writes new ones, and whenever a later check fails
 * it deletes them so the next run starts over. Second, it requires the active view to be a 3D view
 * with an active section box. Finally it takes animation settings from a form, steps the section
 * box through positions computed by SectionBox, exports one PNG per position into Resources\Temp,
 * and passes the ordered file list to the gif encoder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ImageMagick;
using Newtonsoft.Json.Linq;
using SectionBoxAnimator.Entitlement;
using SectionBoxAnimator.Forms;
using SectionBoxAnimator.MyGifEncoder;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace SectionBoxAnimator
{
    /// <summary>
    /// Manual mode is required because Execute opens its own transactions and a transaction group
    /// around the frame loop.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class MainCommand : IExternalCommand
    {
        /// <summary>
        /// Taken from the probe at the start and forced to true once an activation path writes new
        /// files; it decides whether the stored-state checks run.
        /// </summary>
        public bool integrity = false;
        public bool exemptionIntegrity = false;
        /// <summary>
        /// Index 0 is read as the trial entry date and index 1 as the trial expiry date.
        /// </summary>
        public List<DateTime> trialDateList;
        public DateTime licenseExpiryDate;
        public string currentDeviceId;
        /// <summary>
        /// These flags and trialDaysLeft are what the animator and license info forms receive, so
        /// every branch below must leave them consistent.
        /// </summary>
        public bool IsItTrialVersion = false;
        public int trialDaysLeft = 0;
        public bool IsItActivated = false;

        public string userAddinFolder ;
        /// <summary>
        /// MinValue doubles as the failure result of Helpers.GetServerTime; the server date is
        /// fetched only when the probe rejects the stored files.
        /// </summary>
        public DateTime todaysServerDate = DateTime.MinValue;

        /// <summary>
        /// Each early exit returns Failed or Cancelled, with message set on the Cancelled paths.
        /// Succeeded is returned only after a gif is written, after the license info form is shown,
        /// or when activation is cancelled.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //Activation Form And Entitlement for the script.

            try
            {

                // The probe is used throughout the license stage: its paramPath is the folder
                // wiped on every failure, and its check methods are called after activation.
                ParamFolderIntegrity probe = new ParamFolderIntegrity();
                integrity = probe.IsIntegrityKept;

                string thisAssemblyPath = Assembly.GetExecutingAssembly().Location;
                DirectoryInfo parent = Directory.GetParent(thisAssemblyPath);
                // Both folders are created before any activation path writes files or the device
                // id is read back from paramFolder.
                string tempFolder = parent.FullName + "\\Resources\\Temp";
                string paramFolder = parent.FullName + "\\Resources\\Param";
                if (!Directory.Exists(tempFolder))
                {
                    Directory.CreateDirectory(tempFolder);
                }
                if (!Directory.Exists(paramFolder))
                {
                    Directory.CreateDirectory(paramFolder);
                }
                string folder = tempFolder;


                // The short form of the computer name is what gets stored and later compared in
                // the device id check.
                currentDeviceId = Helpers.ComputerName();
                string currentDeviceIdShort = DeviceIdOperations.machineIdShortString(currentDeviceId);


                if (!integrity)
                {
                    // Trial dates are based on this server date rather than the local clock, so a
                    // failed fetch stops the command before the dialog opens.
                    todaysServerDate = Helpers.GetServerTime();

                    if (todaysServerDate == DateTime.MinValue)
                    {
                        TaskDialog.Show("Server Problem", "Please make sure that you have a stable internet connection and run the plugin again.");
                        return Result.Failed;
                    }
                    ActivationForm activationForm = new ActivationForm();
                    activationForm.ShowDialog();

                    // Closing the form without taking any action ends the command as Failed, and
                    // no files are written.
                    if (!activationForm.isAnyActionTaken) { return Result.Failed; }

                    DateTime fiveFirst31last = todaysServerDate;

                    // This encoded server date is passed as the third value to CreateTxts on every
                    // path that writes files.
                    string fiveFirst = DateOperations.closeUpDate(fiveFirst31last);

                    string nextAction = activationForm.ActivationResult;

                    if (nextAction == "Cancelled")
                    {
                        return Result.Succeeded;
                    }
                    else if (nextAction == "InternetConnectionProblem")
                    {
                        // Thrown so that the matching catch below turns it into a Cancelled result
                        // with a connection message.
                        throw new InternetConnectionException("There is no internet connection");
                    }



                    else if (nextAction == "TrialWillBeStarted")
                    {


                        string compName = Helpers.ComputerName();
                        string userName = System.Environment.UserName;
                        DateTime trialStartDate = todaysServerDate;
                        // The trial window is seven days from the server date; for example, a
                        // start on day 10 ends on day 17. Both ends are posted to the server first
                        // and then written locally.
                        DateTime trialEndDate = todaysServerDate.AddDays(7);
                        string trialStartDateString = trialStartDate.ToString();
                        string trialEndDateString = trialEndDate.ToString();

                        Requests.postTrialData(compName, userName, trialStartDateString, trialEndDateString);

                        string fiveSecond = DateOperations.closeUpDate(trialStartDate);
                        string fiveThird = DateOperations.closeUpDate(trialEndDate);

                        // The encoded start and end are concatenated into one value. The "8" tag
                        // written with them is what later selects the trial branch of the checks.
                        string thirdDateCombo1 = fiveSecond + fiveThird;


                        var ProgramUtilActivator = new ParamFolderInitiate();
                        ProgramUtilActivator.CreateTxts(thirdDateCombo1, fiveSecond, fiveFirst, "8", currentDeviceIdShort);
                        // Setting integrity here makes the check block below run in this same call
                        // against the files just written.
                        integrity = true;
                        IsItTrialVersion = true;
                        IsItActivated = false;
                        var trialStartedForm = new Forms.TrialHasStartedForm
                        {
                        };
                        trialStartedForm.ShowDialog();
                    }
                    else if (nextAction == "TrialHadBeenStartedBefore")
                    {
                        // A repeat trial takes its window from the activation form rather than the
                        // server date, so the original expiry is kept instead of a new seven days.
                        DateTime trialEntryDate = activationForm.trialEntryDate;
                        DateTime trialExpiryDate = activationForm.trialExpiryDate;


                        string trialEntryDate2 = DateOperations.closeUpDate(trialEntryDate);
                        string trialExpiryDate2 = DateOperations.closeUpDate(trialExpiryDate);


                        string thirdDateCombo1 = trialEntryDate2 + trialExpiryDate2;
                        var ProgramUtilActivator = new ParamFolderInitiate();
                        ProgramUtilActivator.CreateTxts(thirdDateCombo1, trialEntryDate2, fiveFirst, "8", currentDeviceIdShort);

                        integrity = true;
                        IsItTrialVersion = true;
                        IsItActivated = false;
                        var trialStartedForm = new Forms.TrialHasStartedForm
                        {
                        };
                        trialStartedForm.ShowDialog();
                    }
                    else if (nextAction == "NoActivation")
                    {
                        // Both rejection outcomes show their form and fail without writing any
                        // files.
                        var wrongLicenseCodeOrMailForm = new Forms.WrongLicenseCodeOrMailForm
                        {
                        };
                        wrongLicenseCodeOrMailForm.ShowDialog();
                        return Result.Failed;
                    }
                    else if (nextAction == "BeingUsedByAnotherComp")
                    {
                        var licenseBeingUsedForm = new Forms.LicenseBeingUsedForm
                        {
                        };
                        licenseBeingUsedForm.ShowDialog();
                        return Result.Failed;
                    }
                    else if (nextAction == "Activate")
                    {
                        licenseExpiryDate = activationForm.licenseExpiryDate;
                        fiveFirst31last = todaysServerDate;
                        string licenseExpiryDateCloseup = DateOperations.closeUpDate(licenseExpiryDate);

                        // Unlike the trial paths, this window uses the local clock. The license
                        // expiry from the form goes into the second slot, and the "5" tag later
                        // selects the license branch.
                        string fiveSecond = DateOperations.closeUpDate(DateTime.Now);

                        string fiveThird_plusSameWeekExpiry = DateOperations.closeUpDate(DateTime.Now.AddDays(7));
                        string fiveSecondAndthird_comboDate = fiveSecond + fiveThird_plusSameWeekExpiry;
                        var ProgramUtilActivator = new ParamFolderInitiate();
                        ProgramUtilActivator.CreateTxts(fiveSecondAndthird_comboDate, licenseExpiryDateCloseup, fiveFirst, "5", currentDeviceIdShort);

                        var licenseHasStartedForm = new Forms.LicenseHasStartedForm
                        {
                        };
                        licenseHasStartedForm.ShowDialog();
                        integrity = true;
                        IsItTrialVersion = false;
                        IsItActivated = true;
                        // The activation is reported only after the files are written. A null
                        // response deletes every file in the probe's folder and fails, leaving the
                        // state as if activation never happened.
                        HttpResponseMessage response = Requests.postLicenseData(activationForm.licenseKey, Helpers.ComputerName(), "true");
                        if (response == null)
                        {
                            var folder2 = probe.paramPath;
                            DirectoryInfo di = new DirectoryInfo(folder2);

                            foreach (FileInfo file in di.GetFiles())
                            {
                                file.Delete();
                            }
                            return Result.Failed;
                        }
                    }
                }
                if (integrity)
                {


                    // These reads cover both a state that already existed and one written just
                    // above. exemptionIntegrity is taken from the probe only after all four reads.
                    trialDateList = probe.trialTxtExemptionLocationsIntegrityCheck();
                    licenseExpiryDate = probe.licenseTxtExemptionLocationsIntegrityCheck();
                    DateTime todayInComputerIsSpoilled = probe.todaydateTxtExemptionLocationsIntegrityCheck();
                    string versionDetector = probe.versionIntegrityCheck();

                    exemptionIntegrity = probe.exemptionIntegrity;
                    // The current time is taken in UTC, the same form that is written back below.
                    DateTime currentTimeValid = DateTime.Now.ToUniversalTime();

                    // For example, a stored day 12 with now at day 11 gives -1 days, so every
                    // stored file is deleted and the user must activate again.
                    if ((currentTimeValid - todayInComputerIsSpoilled).TotalDays < 0)
                    {
                        TaskDialog.Show("Time Problem", "It seems that the time is changed manually in the system. Please run the script again to activate.");
                        var folder2 = probe.paramPath;
                        DirectoryInfo di = new DirectoryInfo(folder2);

                        foreach (FileInfo file in di.GetFiles())
                        {
                            file.Delete();
                        }
                        return Result.Failed;
                    }
                    else if ((currentTimeValid - todayInComputerIsSpoilled).TotalDays > 0)
                    {
                        // When now is later, the stored date is advanced to now and read back
                        // through openUpDate, so the expiry checks below measure from the value as
                        // stored. Equal times leave the stored date untouched.
                        string todayInComputerIsSpoilledString = DateOperations.closeUpDate(currentTimeValid);

                        var createTodayinComputerIsSpoilled = new ParamFolderInitiate();
                        createTodayinComputerIsSpoilled.createTxt75f0bf0c(todayInComputerIsSpoilledString);
                        todayInComputerIsSpoilled = DateOperations.openUpDate(todayInComputerIsSpoilledString);
                    }



                    // Device Id Match

                    string currentDeviceFile = Helpers.ComputerName();
                    // Compares the current machine's short id with the one written at activation,
                    // which is read from paramFolder.
                    string currentDkeviceShort = DeviceIdOperations.machineIdShortString(currentDeviceFile);
                    string currentDeviceIdInTxt = DeviceIdOperations.readMachineIdShortString(paramFolder);

                    bool deviceIdMatch = DeviceIdOperations.matchDeviceIdShortStrings(currentDkeviceShort, currentDeviceIdInTxt);

                    // Both conditions must hold. The else-if below is their exact complement, so
                    // any failure deletes the stored files.
                    if (exemptionIntegrity & deviceIdMatch)
                    {
                        DateTime trialEntryDate = trialDateList[0];
                        DateTime trialExpiryDate = trialDateList[1];



                        if (versionDetector == "8")
                        {
                            IsItTrialVersion = true;
                            IsItActivated = false;

                            trialEntryDate = trialDateList[0];
                            trialExpiryDate = trialDateList[1];

                            // Days left are measured from the stored date rather than from the
                            // clock directly. Zero or less ends the trial, shows the ended form
                            // and clears the files.
                            double checkTrialExpiryDate = (trialExpiryDate - todayInComputerIsSpoilled).TotalDays;

                            if (checkTrialExpiryDate <= 0)
                            {
                                var trialHasEnded = new TrialHasEnded();
                                trialHasEnded.ShowDialog();

                                var folder2 = probe.paramPath;
                                DirectoryInfo di = new DirectoryInfo(folder2);

                                foreach (FileInfo file in di.GetFiles())
                                {
                                    file.Delete();
                                }
                                return Result.Failed;
                            }
                            // The cast truncates toward zero; for example, 3.8 remaining days
                            // becomes 3.
                            trialDaysLeft = (int)(trialExpiryDate - todayInComputerIsSpoilled).TotalDays;
                        }
                        else if (versionDetector == "5")
                        {
                            IsItTrialVersion = false;
                            IsItActivated = true;

                            // This uses licenseExpiryDate from the probe read above, which
                            // replaces any value set from the activation form.
                            double checkLicenseExpiryDate = (licenseExpiryDate - todayInComputerIsSpoilled).TotalDays;

                            if (checkLicenseExpiryDate <= 0)
                            {
                                
                                var licenseExpirationForm = new licenseExpirationForm();
                                licenseExpirationForm.ShowDialog();
                                var folder67 = probe.paramPath;
                                DirectoryInfo di = new DirectoryInfo(folder67);

                                foreach (FileInfo file in di.GetFiles())
                                {
                                    file.Delete();
                                }
                                return Result.Failed;
                            }
                        }
                    }
                    else if (!exemptionIntegrity | !deviceIdMatch)
                    {
                        // Reached when exemptionIntegrity is false or the device ids differ;
                        // deleting the files brings the activation dialog back on the next run.
                        var folder2 = probe.paramPath;
                        DirectoryInfo di = new DirectoryInfo(folder2);

                        foreach (FileInfo file in di.GetFiles())
                        {
                            file.Delete();
                        }
                        TaskDialog.Show("License Problem", "The program files could be corrupted or modified manually. Please, ensure that internet is connected and run the plugin again.");
                        return Result.Failed;
                    }


                }
            }
            catch (InternetConnectionException)
            {
                // Cancelled results carry their text in message; any other error in the license
                // stage ends the same way with its own text.
                message = "Internet connection is needed for activation.";
                return Result.Cancelled;
            }
            catch (System.Exception ex)
            {
                message = ex.Message;
                return Result.Cancelled;
            }

            // Only reached once the license stage has not returned.
            UIApplication uiapp = commandData.Application;
            Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Document rvtDoc = uidoc.Document;
            // The as-cast gives null for any active view that is not 3D, and the first check below
            // turns that into a Cancelled result.
            View3D curView = rvtDoc.ActiveView as View3D;
            userAddinFolder = app.CurrentUsersAddinsDataFolderPath;



            try
            {
                // These checks throw their own exception types and catch them immediately, only to
                // set message and return Cancelled.
                if (curView == null)
                {
                    throw new View3DException("The Active View is not a 3D View.");
                }
                if (curView.IsSectionBoxActive != true)
                {
                    throw new SectionBoxNotActiveException("Section Box is not active.");
                }
                
            }
            catch (View3DException ex)
            {
                message = ex.Message;
                return Result.Cancelled;
            }
            catch (SectionBoxNotActiveException ex)
            {
                message = ex.Message;
                return Result.Cancelled;
            }

            try
            {
                // SectionBox reads the view's box each time it computes positions, so the
                // positions come from the box as it is when Create is clicked.
                SectionBox SBox = new SectionBox(curView);

                // The form displays the trial or license state settled above and receives the
                // current section box.
                AnimatorForm AF = new AnimatorForm(IsItTrialVersion,trialDaysLeft,IsItActivated, licenseExpiryDate);

                AF.revitUserAddinDataFolderPath = userAddinFolder;
                AF.sectionBox = curView.GetSectionBox();


                AF.ShowDialog();

                // The license info button ends the command after showing license details, and no
                // gif is made.
                if (AF.isLButtonPressed == true)
                {


                    var licenseInfo = new Forms.LicenseInfoForm
                    {
                        isItLicensed = IsItActivated,
                        licenseExpiryDate = licenseExpiryDate,
                        trialDays = trialDaysLeft
                    };

                    licenseInfo.ShowDialog();
                    return Result.Succeeded;
                }

                // Any close without Create returns Failed, with no model changes made.
                if (AF.isCreateClicked == false) { return Result.Failed; }

                using var waitingForm = new Forms.WaitingForm
                {
                };
                // Shown modelessly; DoEvents lets it paint before the export loop blocks the UI
                // thread.
                waitingForm.Show();


                System.Windows.Forms.Application.DoEvents();

                string thisAssemblyPath = Assembly.GetExecutingAssembly().Location;
                DirectoryInfo parent = Directory.GetParent(thisAssemblyPath);
                // The trailing separator lets frame names be appended directly, as in
                // ...\Temp\image3.png.
                string folder = parent.FullName + "\\Resources\\Temp\\";

                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }


                string outputgif = AF.OutputGifPath;
                int sliceCount = AF.SliceCount;
                int gifPxSize = AF.gifPxSize;
                int gifDelay = AF.Delay;
                int rangeEnum = AF.Range;
                int directionEnum = AF.Direction; // 1 = Min3toMax0, 2 = Max0toMin3; 3 = Min0toMin2, 4 = Max0toMax2, 5 = Max0toMax1, 6 = Min0toMin1
                bool reverse = AF.Reverse; // true = reverse 





                // Range 0 is refused when the view's crop box is off, before any transaction
                // opens.
                if (rangeEnum == 0 & !curView.CropBoxActive) // check for crop zone.
                {
                    TaskDialog.Show("Warning", "Please activate the Crop View. When the crop view is not active for the 3D view, Current Drawing Area cannot be selected for gif encoding.");
                    waitingForm.Close();
                    return Result.Failed;
                }

                List<BoundingBoxXYZ> animationBoundingBoxes = new List<BoundingBoxXYZ>();

                // A direction outside 1 to 6 leaves the list empty. Reading element 0 for the
                // restore then throws ArgumentOutOfRangeException, which the catch below turns
                // into Failed.
                if (directionEnum == 1)
                {
                    animationBoundingBoxes = SBox.AnimationPositionsMin3toMax0(sliceCount);
                }
                else if (directionEnum == 2)
                {
                    animationBoundingBoxes = SBox.AnimationPositionsMax0toMin3(sliceCount);
                }
                else if (directionEnum == 3)
                {
                    animationBoundingBoxes = SBox.AnimationPositionsMin0toMin2(sliceCount);
                }
                else if (directionEnum == 4)
                {
                    animationBoundingBoxes = SBox.AnimationPositionsMax0toMax2(sliceCount);
                }
                else if (directionEnum == 5)
                {
                    animationBoundingBoxes = SBox.AnimationPositionsMax0toMax1(sliceCount);
                }
                else if (directionEnum == 6)
                {
                    animationBoundingBoxes = SBox.AnimationPositionsMin0toMin1(sliceCount);
                }

                using TransactionGroup tg = new TransactionGroup(rvtDoc);

                // The group collects every frame's section box change so that Assimilate merges
                // them into one undo step. Leaving through an exception disposes the group without
                // assimilating it, which rolls the changes back.
                tg.Start("SB Animator");

                // num numbers both the frames and the transaction names; when the loop ends it
                // equals the count of images exported in the loop.
                int num = 0;
                List<string> pathnames = new List<string>();

                foreach (BoundingBoxXYZ box in animationBoundingBoxes)
                {
                    using (Transaction setAnimate = new Transaction(rvtDoc, "SetKey" + num.ToString()))
                    {

                        // The first box equals the current section box, because every position
                        // list starts at zero offset. Frame 0 is therefore exported as is, and its
                        // transaction is never started.
                        if (num == 0)
                        {
                            string imagePathSpecific0 = folder + "image" + num.ToString() + ".png";
                            rvtDoc.ExportImage(RevitImageExportClass.ImageExportOption(gifPxSize, imagePathSpecific0, rangeEnum));
                            pathnames.Add(imagePathSpecific0);
                            num++;
                        }

                        else
                        {
                            setAnimate.Start();
                            string imagePathSpecific = folder + "image" + num.ToString() + ".png";
                            // Each later box is applied and exported inside its own committed
                            // transaction.
                            curView.SetSectionBox(box);
                            rvtDoc.ExportImage(RevitImageExportClass.ImageExportOption(gifPxSize, imagePathSpecific, rangeEnum));
                            pathnames.Add(imagePathSpecific);
                            num++;


                            setAnimate.Commit();
                        }
                    }
                }
                // One more frame is exported at the final box, so N boxes give N+1 images. For
                // example, 5 boxes give image0 to image4 plus imagelast5, and the last two show
                // the same box.
                string imagePath = folder + "imagelast" + num.ToString() + ".png";

                rvtDoc.ExportImage(RevitImageExportClass.ImageExportOption(gifPxSize, imagePath, rangeEnum));
                pathnames.Add(imagePath);

                using (Transaction originalPos = new Transaction(rvtDoc, "Original Position"))
                {
                    originalPos.Start();
                    // Element 0 is the original box, so this restores the view before the group is
                    // merged.
                    BoundingBoxXYZ originalBox = animationBoundingBoxes[0];
                    curView.SetSectionBox(originalBox);
                    originalPos.Commit();
                }

                tg.Assimilate();

                // Reversing the file list makes the animation play from the last position back to
                // the first; the exported images themselves are unchanged.
                if (reverse) pathnames.Reverse();



                // Frames are passed in play order, together with the delay from the form and the
                // temp folder.
                myGifCreator.Create(pathnames, folder, outputgif, gifDelay);



                // Every file in the temp folder is deleted after encoding, so no frames carry over
                // into the next run.
                DirectoryInfo di2 = new DirectoryInfo(folder);

                foreach (FileInfo file in di2.GetFiles())
                {
                    file.Delete();
                }
                waitingForm.Close();
                TaskDialog.Show("Gif", "The gif is created successfully.");
                return Result.Succeeded;
            }
            catch(FormIsClosedException)
            {
                // A closed form ends the command as Failed without a message.
                return Result.Failed;
            }
            catch (System.ArgumentOutOfRangeException)
            {

                return Result.Failed;
            }
            catch (System.Exception ex)
            {
                message = ex.Message;
                return Result.Cancelled;
            }
        }
    }
}
