/*
 * Shows a small borderless, centered prompt that captures one typed character. The soft input
 * panel is switched on at construction, and the first KeyPress stores the character, switches the
 * panel off and closes the form, after which PressedKey returns it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.WindowsCE.Forms;

namespace HF_Wedge
{
	public sealed class PressChar : Form
	{		
		char pressedkey;
		
		public PressChar()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			//To show it on the center of screen.
			
			Top = (Screen.PrimaryScreen.Bounds.Height - Height) / 2; 
			Left = (Screen.PrimaryScreen.Bounds.Width - Width) / 2; 
			
			ControlBox=false;
			
			Text=string.Empty;
			
			inputPanel1.Enabled=true;
			
		}
		
		public char PressedKey
		{
			get
			{
				return pressedkey;
			}
		}
		
		void PressChar_KeyPress(object sender, KeyPressEventArgs e)
		{
			// If the form closes without a key press, PressedKey keeps the default char value
			// '\0'.
			pressedkey=e.KeyChar;
			inputPanel1.Enabled=false;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this.SuspendLayout();
			//
			// label1
			//
			this.label1.BackColor = System.Drawing.Color.LightSteelBlue;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(198, 31);
			this.label1.Text = "Press a Character:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// PressChar
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(198, 120);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PressChar";
			this.Text = "Press Char";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PressChar_KeyPress);
			this.ResumeLayout(false);
		}

		private IContainer components;
		private Label label1;
		private InputPanel inputPanel1;
	}
}
