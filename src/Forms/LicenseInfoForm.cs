using System;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Windows.Forms;
using SectionBoxAnimator.Entitlement;

namespace SectionBoxAnimator.Forms
{
    public class LicenseInfoForm : Form
    {
        public bool isItLicensed;
        public DateTime licenseExpiryDate;
        public int trialDays;

        private readonly Label infoLabel = new Label { Name = "infoLabel", Location = new Point(15, 15), Size = new Size(350, 50) };
        private readonly Button deactivateButton = new Button { Name = "deactivateButton", Text = "Deactivate", Location = new Point(200, 80), Visible = false };

        public LicenseInfoForm()
        {
            Text = "License Info";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(380, 120);
            var okButton = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(290, 80) };
            deactivateButton.Click += (sender, e) => DeactivateLicense();
            Controls.AddRange(new Control[] { infoLabel, deactivateButton, okButton });
            AcceptButton = okButton;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            infoLabel.Text = isItLicensed ? "Licensed until " + licenseExpiryDate.ToShortDateString() + "."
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
            if (response == null)
            {
                infoLabel.Text = "The license could not be deactivated. Please make sure that you are connected to the internet and try again.";
                return;
            }
            foreach (FileInfo file in new DirectoryInfo(new ParamFolderInitiate().paramPath).GetFiles())
            {
                file.Delete();
            }
            deactivateButton.Enabled = false;
            infoLabel.Text = "The license is deactivated on this computer.";
        }
    }
}
