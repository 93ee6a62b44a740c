/*
 * Collects the animation settings in a fixed-layout dialog and hands them back through public
 * fields rather than a return value. Create copies the control values into those fields and sets
 * isCreateClicked before closing, while the L button only sets isLButtonPressed and closes. On any
 * other close the fields keep their defaults (null, zero, false). BrowseOutput opens its save
 * dialog in revitUserAddinDataFolderPath, so that field should be set before the browse button is
 * used. AddRow lays the inputs out on a 32-pixel grid below the status label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Point = System.Drawing.Point;

namespace SectionBoxAnimator.Forms
{
    public class AnimatorForm : DialogForm
    {
        public string revitUserAddinDataFolderPath;
        public BoundingBoxXYZ sectionBox;

        /// <summary>
        /// Each flag is set just before Close, so a closed form with both flags false was shut some
        /// other way, such as from the title bar.
        /// </summary>
        public bool isCreateClicked = false;
        public bool isLButtonPressed = false;
        /// <summary>
        /// These results are written only by Create; after an L-button or other close they stay at
        /// their defaults.
        /// </summary>
        public string OutputGifPath;
        public int SliceCount;
        public int gifPxSize;
        public int Delay;
        public int Range;
        /// <summary>
        /// One-based: directionBox index plus one, so "Top to bottom" (index 4) gives 5.
        /// </summary>
        public int Direction;
        public bool Reverse;

        private readonly TextBox outputBox = new TextBox { Name = "outputBox", Width = 260 };
        /// <summary>
        /// Minimum and Maximum bound what can be entered, so SliceCount ends up in 1 to 500, the
        /// width in 100 to 3840 and the delay in 1 to 1000 hundredths of a second.
        /// </summary>
        private readonly NumericUpDown sliceCountBox = new NumericUpDown { Name = "sliceCountBox", Minimum = 1, Maximum = 500, Value = 10 };
        private readonly NumericUpDown pxSizeBox = new NumericUpDown { Name = "pxSizeBox", Minimum = 100, Maximum = 3840, Value = 800 };
        private readonly NumericUpDown delayBox = new NumericUpDown { Name = "delayBox", Minimum = 1, Maximum = 1000, Value = 20 };
        private readonly ComboBox rangeBox = new ComboBox { Name = "rangeBox", DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        private readonly ComboBox directionBox = new ComboBox { Name = "directionBox", DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        private readonly CheckBox reverseBox = new CheckBox { Name = "reverseBox", Text = "Reverse the animation", AutoSize = true };

        public AnimatorForm(bool isItTrialVersion, int trialDaysLeft, bool isItActivated, DateTime licenseExpiryDate) : base("SectionBox Animator", 430, 330)
        {
            // Range 0 is the current view, 1 its visible region; directions 1 to 6 in MainCommand's order.
            rangeBox.Items.AddRange(new object[] { "Current view", "Visible region of the current view" });
            // The preset index together with DropDownList leaves no way to clear the choice, so
            // Range is always 0 or 1 and Direction 1 to 6.
            rangeBox.SelectedIndex = 0;
            directionBox.Items.AddRange(new object[] { "South to north", "North to south", "West to east", "East to west", "Top to bottom", "Bottom to top" });
            directionBox.SelectedIndex = 0;

            // An active licence takes precedence over the trial text; with neither, the label is
            // empty.
            string status = isItActivated ? "Licensed until " + licenseExpiryDate.ToShortDateString()
                : isItTrialVersion ? "Trial version: " + trialDaysLeft + " days left" : "";
            Controls.Add(new Label { Name = "statusLabel", Text = status, Location = new Point(15, 15), AutoSize = true });
            var lButton = new Button { Name = "lButton", Text = "L", Location = new Point(390, 10), Width = 25 };
            // Closes without reading any control, so the setting fields remain unset.
            lButton.Click += (sender, e) => { isLButtonPressed = true; Close(); };
            Controls.Add(lButton);

            var browseButton = new Button { Name = "browseButton", Text = "...", Width = 30 };
            browseButton.Click += (sender, e) => BrowseOutput();
            AddRow(0, "Output gif", outputBox, browseButton);
            AddRow(1, "Slice count", sliceCountBox);
            AddRow(2, "Image width (px)", pxSizeBox);
            AddRow(3, "Delay (1/100 s)", delayBox);
            AddRow(4, "Range", rangeBox);
            AddRow(5, "Direction", directionBox);
            AddRow(6, "", reverseBox);

            var createButton = new Button { Name = "createButton", Text = "Create", Location = new Point(340, 290) };
            createButton.Click += (sender, e) => Create();
            Controls.Add(createButton);
            // Pressing Enter anywhere in the dialog runs Create.
            AcceptButton = createButton;
        }

        private void AddRow(int row, string caption, params Control[] controls)
        {
            // Row 4 gives top 50 + 4 * 32 = 178; the label sits 3 pixels lower so its text lines
            // up with the control beside it.
            int top = 50 + row * 32;
            Controls.Add(new Label { Text = caption, Location = new Point(15, top + 3), AutoSize = true });
            int left = 130;
            foreach (Control control in controls)
            {
                control.Location = new Point(left, top);
                // Controls in a row sit side by side with a 5-pixel gap: outputBox spans 130 to
                // 390, so the browse button starts at 395 and ends at 425, inside the 430-wide
                // form.
                left += control.Width + 5;
                Controls.Add(control);
            }
        }

        private void BrowseOutput()
        {
            using (var dialog = new SaveFileDialog { Filter = "GIF (*.gif)|*.gif", DefaultExt = "gif", InitialDirectory = revitUserAddinDataFolderPath })
            {
                // On cancel the box keeps its previous text.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    outputBox.Text = dialog.FileName;
                }
            }
        }

        private void Create()
        {
            OutputGifPath = outputBox.Text;
            SliceCount = (int)sliceCountBox.Value;
            gifPxSize = (int)pxSizeBox.Value;
            Delay = (int)delayBox.Value;
            Range = rangeBox.SelectedIndex;
            Direction = directionBox.SelectedIndex + 1;
            Reverse = reverseBox.Checked;
            isCreateClicked = true;
            Close();
        }
    }
}
