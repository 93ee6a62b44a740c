/*
 * Shows the licence or trial state that the caller puts into the public fields before showing the
 * form. When licensed, it offers a Deactivate button that asks the service to release the licence
 * and then deletes every file in the parameter folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Windows.Forms;
using SectionBoxAnimator.Entitlement;

namespace SectionBoxAnimator.Forms
{
    public class LicenseInfoForm : MessageForm
    {
        public bool isItLicensed;
        public DateTime licenseExpiryDate;
        public int trialDays;

        private readonly Button deactivateButton = new Button { Name = "deactivateButton", Text = "Deactivate", Location = new Point(200, 80), Visible = false };

        public LicenseInfoForm() : base("License Info", "")
        {
            deactivateButton.Click += (sender, e) => DeactivateLicense();
            Controls.Add(deactivateButton);
        }

        /// <summary>
        /// The text is built at load, so fields set after the form is shown are not used.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            messageLabel.Text = isItLicensed ? "Licensed until " + licenseExpiryDate.ToShortDateString() + "."
                : "Trial version: " + trialDays + " days left.";
            deactivateButton.Visible = isItLicensed;
        }

        private void DeactivateLicense()
        {
            HttpResponseMessage response = null;
            try
            {
                response = Requests.postDeactivateLicenseData();
            }
            catch (AggregateException)
            {
            }
            // Any response that arrives, whatever its status, goes on to delete the stored files;
            // only an AggregateException leaves the response null.
            if (response == null)
            {
                messageLabel.Text = "The license could not be deactivated. Please make sure that you are connected to the internet and try again.";
                return;
            }
            // Only files at the top of the folder are deleted, and GetFiles throws if the folder
            // does not exist.
            foreach (FileInfo file in new DirectoryInfo(new ParamFolderInitiate().paramPath).GetFiles())
            {
                file.Delete();
            }
            deactivateButton.Enabled = false;
            messageLabel.Text = "The license is deactivated on this computer.";
        }
    }
}
