/*
 * Builds and shows a modal dialog at runtime with a caption, a wrapped message, a clickable
 * release-notes link, OK and Cancel buttons and an optional system icon. It blocks until the user
 * answers and returns the DialogResult of the button used.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace GarsaNex.LanteTro.PDF.Loader
{
    public class CustomMessageBox
    {
        /// <summary>
        /// Nested enum with the same name as the Windows Forms MessageBoxIcon, so inside this class
        /// the bare name means this one; None shows no icon.
        /// </summary>
        public enum MessageBoxIcon
        {
            None,
            Information,
            Warning,
            Error,
            Question
        }
        public static DialogResult Show(string message, string caption, MessageBoxIcon iconType)
        {
            // The placeholder AcceptButton is replaced by okButton before the dialog is shown.
            Form linkForm = new Form
            {
                Text = caption,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterScreen,
                AutoSize = true,
                MinimizeBox = false,
                MaximizeBox = false,
                AcceptButton = new Button()
            };

            // Grid layout: row 0 holds the icon, row 1 the message, row 2 the link and row 3 the
            // two buttons side by side.
            TableLayoutPanel panel = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnCount = 2,
                RowCount = 4,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Padding = new Padding(20)
                ,Margin = new Padding(30)
            };

            Label  msgLabel = new Label
            {
                Text = message,
                AutoSize = true,
                MaximumSize = new Size(350, 0), // Force wrapping by setting max width
                TextAlign = ContentAlignment.MiddleLeft
            };

            LinkLabel linkLabel = new LinkLabel
            {
                Text = "Release Notes",
                AutoSize = true,
                TextAlign = ContentAlignment.MiddleLeft
            };
            // Each click hands the address to Process.Start, so repeated clicks open it again
            // while the dialog stays open.
            linkLabel.LinkClicked += (sender, e) =>
            {
                Process.Start("https://support.example/kb/article/334-versions-and-release-notes/#limitations");
            };

            Button okButton = new Button
            {
                Text = "OK",
                DialogResult = DialogResult.OK,
                Size = new Size(150, 50),
                AutoSize = true
            };
            // The button's DialogResult already ends the modal loop with OK; the Close call leaves
            // that result unchanged.
            okButton.Click += (sender, e) => linkForm.Close();

            Button noButton = new Button
            {
                Text = "Cancel",
                DialogResult = DialogResult.Cancel,
                Size = new Size(150, 50),
                AutoSize = true
            };
            noButton.Click += (sender, e) => linkForm.Close();

            // Add controls to layout
            panel.Controls.Add(msgLabel, 0, 1);
            panel.Controls.Add(linkLabel, 0, 2);
            panel.Controls.Add(okButton, 0, 3);
            panel.Controls.Add(noButton, 1, 3);

            // Optional: Add an icon
            PictureBox icon = new PictureBox
            {
                SizeMode = PictureBoxSizeMode.AutoSize
            };

            // None and any value outside the listed cases fall to default, so no image is set.
            switch (iconType)
            {
                case MessageBoxIcon.Information:
                    icon.Image = SystemIcons.Information.ToBitmap();
                    break;
                case MessageBoxIcon.Warning:
                    icon.Image = SystemIcons.Warning.ToBitmap();
                    break;
                case MessageBoxIcon.Error:
                    icon.Image = SystemIcons.Error.ToBitmap();
                    break;
                case MessageBoxIcon.Question:
                    icon.Image = SystemIcons.Question.ToBitmap();
                    break;
                default:
                    icon.Image = null;
                    break;
            }

            // Without an image, row 0 stays empty rather than holding a blank PictureBox.
            if (icon.Image != null)
            {
                panel.Controls.Add(icon, 0, 0);
            }

            linkForm.Controls.Add(panel);
            // Enter triggers OK and Esc triggers Cancel.
            linkForm.AcceptButton = okButton;
            linkForm.CancelButton = noButton;
            // Blocks until a button or the title-bar close ends the dialog, then returns OK or
            // Cancel.
            return linkForm.ShowDialog();
        }
    }
}
