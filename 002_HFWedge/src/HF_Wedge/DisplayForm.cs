/*
 * A borderless message popup centred on the primary screen that shows text in a multiline box.
 * Every Display overload first marshals itself onto the UI thread with Invoke and its own
 * delegate. The shorter overloads then fill in the white and black defaults and forward to the
 * four-argument one. That overload shows or hides the form and sets the colours, then passes the
 * text to the one-argument overload.
 */
namespace HF_Wedge
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class DisplayForm : Form
    {
        /// <summary>
        /// Colours used by the overloads that leave backColor or foreColor out.
        /// </summary>
        private readonly Color _defaultBackColor;
        private readonly Color _defaultForeColor;
        private IContainer components;
        public Panel _pl;
        public TextBox _txtMessage;

        public DisplayForm()
        {
            this._defaultBackColor = Color.White;
            this._defaultForeColor = Color.Black;
            this.InitializeComponent();
            // Runs after InitializeComponent so that Height and Width are already set; a 320-high
            // screen and an 82-high form give Top = (320 - 82) / 2 = 119.
            base.Top = (Screen.PrimaryScreen.Bounds.Height - base.Height) / 2;
            base.Left = (Screen.PrimaryScreen.Bounds.Width - base.Width) / 2;
        }

        public void Display(string message, bool activeShow, Color backColor, Color foreColor)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks until the same overload has run on the UI thread, where
                // InvokeRequired is false and the else branch runs.
                base.Invoke(new DisplayInColorsHandler(this.Display), new object[] { message, activeShow, backColor, foreColor });
            }
            else
            {
                if (activeShow)
                {
                    base.Show();
                }
                else
                {
                    base.Hide();
                }
                this._txtMessage.BackColor = backColor;
                this._txtMessage.ForeColor = foreColor;
                // This call is already on the UI thread, so the one-argument overload sets the
                // text directly without invoking again.
                this.Display(message);
                Refresh();
            }
        }

        public void Display(string message, bool activeShow, Color backColor)
        {
            if (this.InvokeRequired)
            {
                base.Invoke(new DisplayOnBackColorHandler(this.Display), new object[] { message, activeShow, backColor });
            }
            else
            {
                this.Display(message, activeShow, backColor, this._defaultForeColor);
            }
        }

        public void Display(string message, bool activeShow)
        {
            if (this.InvokeRequired)
            {
                base.Invoke(new DisplayShownHandler(this.Display), new object[] { message, activeShow });
            }
            else
            {
                this.Display(message, activeShow, this._defaultBackColor, this._defaultForeColor);
            }
        }

        public void Display(string message)
        {
            if (this.InvokeRequired)
            {
                base.Invoke(new DisplayHandler(this.Display), new object[] { message });
            }
            else
            {
                // An empty message falls back to the same placeholder the text box starts with.
                if (message == "")
                {
                    message = "Scanning ...";
                }
                this._txtMessage.Text = message;
                this._txtMessage.Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel fills the form with dim grey, and the 222x76 text box sits 3 px in from its
        /// 228x82 edges, so a 3 px grey frame shows on every side.
        /// </summary>
        private void InitializeComponent()
        {
            this._pl = new Panel();
            this._txtMessage = new TextBox();
            this._pl.SuspendLayout();
            base.SuspendLayout();
            this._pl.BackColor = Color.DimGray;
            this._pl.Controls.Add(this._txtMessage);
            this._pl.Dock = DockStyle.Fill;
            this._pl.Location = new Point(0, 0);
            this._pl.Name = "_pl";
            this._pl.Size = new Size(228, 82);
            this._txtMessage.AcceptsReturn = true;
            this._txtMessage.BackColor = Color.White;
            this._txtMessage.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            this._txtMessage.ForeColor = Color.Black;
            this._txtMessage.Location = new Point(3, 3);
            this._txtMessage.Multiline = true;
            this._txtMessage.Name = "_txtMessage";
            this._txtMessage.Size = new Size(222, 76);
            this._txtMessage.TabIndex = 0;
            this._txtMessage.TabStop = false;
            this._txtMessage.Text = "Scanning ...";
            this._txtMessage.TextAlign = HorizontalAlignment.Center;
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = Color.WhiteSmoke;
            base.ClientSize = new Size(228, 82);
            base.ControlBox = false;
            base.Controls.Add(this._pl);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "DisplayForm";
            this.Text = "DisplayForm";
            this._pl.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Each overload has its own delegate type so that Invoke reaches that exact overload
        /// again.
        /// </summary>
        private delegate void DisplayHandler(string message);

        private delegate void DisplayShownHandler(string message, bool activeShow);

        private delegate void DisplayOnBackColorHandler(string message, bool activeShow, Color backColor);

        private delegate void DisplayInColorsHandler(string message, bool activeShow, Color backColor, Color foreColor);
    }
}
