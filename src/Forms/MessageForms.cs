/*
 * Base dialogs for the add-in's windows. DialogForm fixes the border, size and screen position;
 * MessageForm adds one message label and an optional OK button; each remaining class only fills in
 * a fixed title and text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SectionBoxAnimator.Forms
{
    // A fixed-size dialog in the middle of the screen.
    public class DialogForm : Form
    {
        public DialogForm(string title, int width, int height)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            // ClientSize sets the area inside the border and title bar, so controls can be placed
            // by client coordinates.
            ClientSize = new Size(width, height);
        }
    }

    // A dialog that says one thing, with an OK button unless it only shows progress.
    public class MessageForm : DialogForm
    {
        /// <summary>
        /// Protected so that a subclass such as LicenseInfoForm can rewrite the text after
        /// construction.
        /// </summary>
        protected readonly Label messageLabel;

        /// <summary>
        /// A height of 120 leaves room for the OK button at y 80; without the button, 70 still
        /// holds the label, which ends at y 65.
        /// </summary>
        public MessageForm(string title, string message, bool withOkButton = true) : base(title, 380, withOkButton ? 120 : 70)
        {
            messageLabel = new Label { Name = "messageLabel", Text = message, Location = new Point(15, 15), Size = new Size(350, 50) };
            Controls.Add(messageLabel);
            if (withOkButton)
            {
                // In a modal dialog, the button's DialogResult closes the form with OK when the
                // button is clicked, and AcceptButton makes Enter click it.
                var okButton = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(290, 80) };
                Controls.Add(okButton);
                AcceptButton = okButton;
            }
        }
    }

    public class TrialHasStartedForm : MessageForm
    {
        public TrialHasStartedForm() : base("Trial", "Your 7-day trial of SectionBox Animator has started.")
        {
        }
    }

    public class WrongLicenseCodeOrMailForm : MessageForm
    {
        public WrongLicenseCodeOrMailForm() : base("Activation", "The license code or the e-mail address is wrong. Please check both and try again.")
        {
        }
    }

    public class LicenseBeingUsedForm : MessageForm
    {
        public LicenseBeingUsedForm() : base("Activation", "This license is already being used on another computer.")
        {
        }
    }

    public class LicenseHasStartedForm : MessageForm
    {
        public LicenseHasStartedForm() : base("Activation", "Your license has been activated. Thank you for using SectionBox Animator.")
        {
        }
    }

    public class TrialHasEnded : MessageForm
    {
        public TrialHasEnded() : base("Trial", "Your trial has ended. Please activate a license to go on using SectionBox Animator.")
        {
        }
    }

    public class licenseExpirationForm : MessageForm
    {
        public licenseExpirationForm() : base("License", "Your license has expired. Please renew it to go on using SectionBox Animator.")
        {
        }
    }

    public class WaitingForm : MessageForm
    {
        /// <summary>
        /// With no OK button the user has no button to dismiss it, so the code that shows it must
        /// close it.
        /// </summary>
        public WaitingForm() : base("SectionBox Animator", "Creating the gif, please wait...", false)
        {
        }
    }
}
