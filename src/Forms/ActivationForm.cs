/*
 * A modal dialog that asks for an e-mail and a licence key and offers three buttons. Each button
 * runs its action through TakeAction, which stores a result code in ActivationResult, marks that a
 * button was pressed and closes the form. The caller reads the public fields once the dialog has
 * closed: the trial dates after a trial lookup, or the key and expiry date after a successful
 * activation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SectionBoxAnimator.Entitlement;

namespace SectionBoxAnimator.Forms
{
    public class ActivationForm : DialogForm
    {
        /// <summary>
        /// Stays false when the form is closed from its title bar, so the caller can tell that no
        /// button was pressed.
        /// </summary>
        public bool isAnyActionTaken = false;
        /// <summary>
        /// One of Activate, NoActivation, BeingUsedByAnotherComp, TrialWillBeStarted,
        /// TrialHadBeenStartedBefore, Cancelled or InternetConnectionProblem; it is null until a
        /// button is pressed.
        /// </summary>
        public string ActivationResult;
        public DateTime trialEntryDate;
        public DateTime trialExpiryDate;
        public DateTime licenseExpiryDate;
        public string licenseKey;

        private readonly TextBox emailBox = new TextBox { Name = "emailBox", Location = new Point(110, 15), Width = 250 };
        private readonly TextBox licenseKeyBox = new TextBox { Name = "licenseKeyBox", Location = new Point(110, 45), Width = 250 };

        public ActivationForm() : base("SectionBox Animator Activation", 375, 120)
        {
            var activateButton = new Button { Name = "activateButton", Text = "Activate", Location = new Point(110, 80) };
            var trialButton = new Button { Name = "trialButton", Text = "Start trial", Location = new Point(195, 80) };
            var cancelButton = new Button { Name = "cancelButton", Text = "Cancel", Location = new Point(285, 80) };
            activateButton.Click += (sender, e) => TakeAction(ActivateLicense);
            trialButton.Click += (sender, e) => TakeAction(StartTrial);
            cancelButton.Click += (sender, e) => TakeAction(() => "Cancelled");

            Controls.Add(new Label { Text = "E-mail", Location = new Point(15, 18), AutoSize = true });
            Controls.Add(emailBox);
            Controls.Add(new Label { Text = "License key", Location = new Point(15, 48), AutoSize = true });
            Controls.Add(licenseKeyBox);
            Controls.AddRange(new Control[] { activateButton, trialButton, cancelButton });
        }

        private void TakeAction(Func<string> action)
        {
            // An AggregateException from the action becomes InternetConnectionProblem. Any other
            // exception, such as a FormatException from DateTime.Parse, passes out of the click
            // handler and leaves the form open with isAnyActionTaken still false.
            try
            {
                ActivationResult = action();
            }
            catch (AggregateException)
            {
                ActivationResult = "InternetConnectionProblem";
            }
            isAnyActionTaken = true;
            Close();
        }

        private string StartTrial()
        {
            string computerId = Helpers.ComputerName();
            string entryDate = Requests.getTrialData("entryDate", computerId);
            if (entryDate == null)
            {
                return "TrialWillBeStarted";
            }
            trialEntryDate = DateTime.Parse(entryDate);
            trialExpiryDate = DateTime.Parse(Requests.getTrialData("expiryDate", computerId));
            return "TrialHadBeenStartedBefore";
        }

        private string ActivateLicense()
        {
            // EMAIL, EXPIRATION_DATE, isLicenseBeingUsed, STATUS
            List<string> licenseData = Requests.getLicenseData(licenseKeyBox.Text);
            if (licenseData == null || !string.Equals(licenseData[0], emailBox.Text.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                return "NoActivation";
            }
            if (string.Equals(licenseData[2], "true", StringComparison.OrdinalIgnoreCase))
            {
                return "BeingUsedByAnotherComp";
            }
            licenseKey = licenseKeyBox.Text;
            licenseExpiryDate = DateTime.Parse(licenseData[1]);
            return "Activate";
        }
    }
}
