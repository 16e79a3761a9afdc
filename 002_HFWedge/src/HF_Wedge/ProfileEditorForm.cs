/*
 * Lets the user add, edit and remove scan profiles held in a list shared with the caller, with one
 * list-view row per profile showing its name, its actions' read types and its trigger's friendly
 * name. Add and edit open AddEditProfile and copy its result into the list. Remove deletes the
 * profile's XML file at once. OK rewrites the Profiles folder next to the program through the
 * static SerializeScanProfiles.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using PsionTeklogix.Trigger;
using PsionRFIDDemo;
using System.Linq;
using System.Xml.Serialization;

namespace HF_Wedge
{
	public class ProfileEditorForm : Form
	{

		/// <summary>
		/// The caller's own list; add, edit and remove change it directly, so Cancel does not undo
		/// them.
		/// </summary>
		readonly List<ScanProfile> _listScanProfile;
		
		public ProfileEditorForm(List<ScanProfile> lstScanProfile)
		{
			
			InitializeComponent();
			
			Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
			_listScanProfile=lstScanProfile;
			
		}

		public static void SerializeScanProfiles(List<ScanProfile> listScanProfile)  
		{
		    try  
		    {  
		        // The module path with its file name cut off gives the program's folder, under
		        // which Profiles lives.
		        var directory=Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;  
		        directory=Path.GetDirectoryName(directory)+"/Profiles";
		        
		        // The folder is wiped and recreated, so only the profiles in the list remain on
		        // disk.
		        if (Directory.Exists(directory))
		        {
		        	Directory.Delete(directory,true);
		        }
		        Directory.CreateDirectory(directory);
		            
		        XmlSerializer mySerializer =new XmlSerializer(typeof(ScanProfile));
		        
		        foreach(var scanProfile in listScanProfile)
		        {
		        	var profileName=scanProfile.ProfileName;
		        	// File names use the profile name as edited in place by
		        	// removeWhiteSpaceInString; two profiles that give the same name write one
		        	// file, the later overwriting the earlier under FileMode.Create.
		        	CommonFunctions.removeWhiteSpaceInString(ref profileName);
		        	FileStream myWriter = new FileStream(directory+"/"+profileName+".xml", FileMode.Create);  
			        // Only SerializationException is caught per file; any other error falls to the
			        // outer catch and skips the remaining profiles.
			        try  
			       {  
			            mySerializer.Serialize(myWriter, scanProfile);  
			        }  
			       catch(SerializationException se)  
			        {  
			       		MessageBox.Show ("Serialization Exception" + se.Message);
			        }  
			        finally  
			       {  
			            myWriter.Close();  
			       }
		        }
		        
		    }  
		   catch(Exception e)  
		    {  
		    	MessageBox.Show ("Error while creating stream" + e.Message);
		    }  
		}

		void RefreshlistView ()
		{
			listView1.Items.Clear();
			// Row x is built from profile x, so list-view indexes match list indexes, which edit
			// and remove rely on.
			for(var x=0 ; x<_listScanProfile.Count;x++)
			{
				
				listView1.Items.Add(new ListViewItem(_listScanProfile[x].ProfileName));
				// The seed is two spaces, and each action adds a space and its ReadType: actions A
				// and B give "   A B".
				string readTypesStrings=_listScanProfile[x].Actions.Aggregate("  ",(current,t) => current + " " + t.ReadType);
				listView1.Items[x].SubItems.Add(readTypesStrings);
				try
				{
				    // If the trigger name lookup throws, a message is shown and that row keeps
				    // only two subitems.
				    listView1.Items[x].SubItems.Add(new TriggerControl().GetTriggerSourceFriendlyName(_listScanProfile[x].TriggerID));
				}
				catch (Exception exception)
				{
				    MessageBox.Show (exception.Message);
				}
			}
		}
		
		void BtAddClick(object sender, EventArgs e)
		{
			// At most three profiles can be added.
			if(_listScanProfile.Count>=3)
			{
				MessageBox.Show("All profiles are already created. Please edit them.");
				
			}
			else
			{
				ScanProfile editedScanProfile=new ScanProfile();
				AddEditProfile add_profile=new AddEditProfile(_listScanProfile);
				add_profile.ShowDialog();
				// Only an OK result is added; the dialog is disposed either way.
				if (add_profile.IsOkButtonPressed)
				{
					add_profile.GetEditedNewProfile(ref editedScanProfile);
					_listScanProfile.Add(editedScanProfile);
					RefreshlistView ();
				}
                add_profile.Dispose();
			}
		}
		
		void BtEditClick(object sender, EventArgs e)
		{
			if(listView1.Items.Count>0)
			{
				if (listView1.SelectedIndices.Count>0)
				{
					ScanProfile editedScanProfile=new ScanProfile();
					int selectedIndex=listView1.SelectedIndices[0];
				
					if  (selectedIndex != -1)
					{
						AddEditProfile add_profile=new AddEditProfile(_listScanProfile,_listScanProfile[selectedIndex]);
						add_profile.ShowDialog();
						// Unlike add, edit uses the return value of GetEditedNewProfile to decide
						// whether to replace the entry.
						if (add_profile.GetEditedNewProfile(ref editedScanProfile))
						{
							_listScanProfile[selectedIndex] = editedScanProfile;
							RefreshlistView ();
						}
	                    add_profile.Dispose();
					}
				}
			}
			else
			{
				// This message appears only when the list is empty; with rows but no selection
				// nothing happens.
				lbl_status.Text = "Please Select a Profile";
			}
		}
		
		void BtRmvClick(object sender, EventArgs e)
		{
			if(listView1.Items.Count > 0)
			{
				if(MessageBox.Show ("Are you sure you want to remove action?","CONFIRM",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					var directory=Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
			        directory=Path.GetDirectoryName(directory)+"/Profiles/";
				    // The rows go from the last one up, so the indexes still to remove stay valid.
				    foreach (int index in listView1.SelectedIndices.Cast<int>().OrderByDescending(i => i).ToList())
				    {
			        	var profileName=_listScanProfile[index].ProfileName;
			        	CommonFunctions.removeWhiteSpaceInString(ref profileName);
			        	// The XML file is deleted at once, before OK, so a later Cancel does not
			        	// bring it back.
			        	File.Delete(directory+profileName+".xml");
				    	listView1.Items.RemoveAt(index);
						_listScanProfile.RemoveAt(index);					
				    }
				}
			}
			else
			{
				lbl_status.Text = "Please Select a Profile";
			}
		}
		
		void BtOKClick(object sender, EventArgs e)
		{
			// With no rows nothing is written, so the Profiles folder keeps whatever files remain.
			if(listView1.Items.Count>0)
			{
				SerializeScanProfiles(_listScanProfile);
			}
			Close();
		}
		
		void BtExitClick(object sender, EventArgs e)
		{
			Close();
		}

		void ProfileEditorFormLoad(object sender, EventArgs e)
		{
			RefreshlistView ();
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
			this.bt_Exit = new System.Windows.Forms.Button();
			this.lbl_status = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.bt_OK = new System.Windows.Forms.Button();
			this.bt_rmv = new System.Windows.Forms.Button();
			this.bt_Edit = new System.Windows.Forms.Button();
			this.col_ProfileName = new System.Windows.Forms.ColumnHeader();
			this.bt_Add = new System.Windows.Forms.Button();
			this.col_Action = new System.Windows.Forms.ColumnHeader();
			this.listView1 = new System.Windows.Forms.ListView();
			this.col_Trigger = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			//
			// bt_Exit
			//
			this.bt_Exit.BackColor = System.Drawing.Color.White;
			this.bt_Exit.Location = new System.Drawing.Point(123, 227);
			this.bt_Exit.Name = "bt_Exit";
			this.bt_Exit.Size = new System.Drawing.Size(72, 46);
			this.bt_Exit.TabIndex = 13;
			this.bt_Exit.Text = "Cancel";
			this.bt_Exit.Click += new System.EventHandler(this.BtExitClick);
			//
			// lbl_status
			//
			this.lbl_status.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.lbl_status.ForeColor = System.Drawing.Color.Red;
			this.lbl_status.Location = new System.Drawing.Point(0, 28);
			this.lbl_status.Name = "lbl_status";
			this.lbl_status.Size = new System.Drawing.Size(238, 20);
			this.lbl_status.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// label1
			//
			this.label1.BackColor = System.Drawing.Color.LightSteelBlue;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(238, 24);
			this.label1.Text = "Detected Profiles";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// bt_OK
			//
			this.bt_OK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.bt_OK.Location = new System.Drawing.Point(35, 227);
			this.bt_OK.Name = "bt_OK";
			this.bt_OK.Size = new System.Drawing.Size(72, 46);
			this.bt_OK.TabIndex = 12;
			this.bt_OK.Text = "OK";
			this.bt_OK.Click += new System.EventHandler(this.BtOKClick);
			//
			// bt_rmv
			//
			this.bt_rmv.BackColor = System.Drawing.Color.GhostWhite;
			this.bt_rmv.Location = new System.Drawing.Point(163, 189);
			this.bt_rmv.Name = "bt_rmv";
			this.bt_rmv.Size = new System.Drawing.Size(72, 32);
			this.bt_rmv.TabIndex = 11;
			this.bt_rmv.Text = "REMOVE";
			this.bt_rmv.Click += new System.EventHandler(this.BtRmvClick);
			//
			// bt_Edit
			//
			this.bt_Edit.BackColor = System.Drawing.Color.GhostWhite;
			this.bt_Edit.Location = new System.Drawing.Point(81, 189);
			this.bt_Edit.Name = "bt_Edit";
			this.bt_Edit.Size = new System.Drawing.Size(76, 32);
			this.bt_Edit.TabIndex = 10;
			this.bt_Edit.Text = "EDIT";
			this.bt_Edit.Click += new System.EventHandler(this.BtEditClick);
			//
			// col_ProfileName
			//
			this.col_ProfileName.Text = "Profile";
			this.col_ProfileName.Width = 60;
			//
			// bt_Add
			//
			this.bt_Add.BackColor = System.Drawing.Color.GhostWhite;
			this.bt_Add.Location = new System.Drawing.Point(3, 189);
			this.bt_Add.Name = "bt_Add";
			this.bt_Add.Size = new System.Drawing.Size(72, 32);
			this.bt_Add.TabIndex = 9;
			this.bt_Add.Text = "ADD";
			this.bt_Add.Click += new System.EventHandler(this.BtAddClick);
			//
			// col_Action
			//
			this.col_Action.Text = "Action";
			this.col_Action.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.col_Action.Width = 100;
			//
			// listView1
			//
			this.listView1.Columns.Add(this.col_ProfileName);
			this.listView1.Columns.Add(this.col_Action);
			this.listView1.Columns.Add(this.col_Trigger);
			this.listView1.FullRowSelect = true;
			this.listView1.Location = new System.Drawing.Point(0, 51);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(238, 132);
			this.listView1.TabIndex = 8;
			this.listView1.View = System.Windows.Forms.View.Details;
			//
			// col_Trigger
			//
			this.col_Trigger.Text = "Trigger";
			this.col_Trigger.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.col_Trigger.Width = 72;
			//
			// ProfileEditorForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(238, 275);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.bt_Exit);
			this.Controls.Add(this.lbl_status);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.bt_OK);
			this.Controls.Add(this.bt_rmv);
			this.Controls.Add(this.bt_Edit);
			this.Controls.Add(this.bt_Add);
			this.Name = "ProfileEditorForm";
			this.Text = "Profile Editor";
			this.Load += new System.EventHandler(this.ProfileEditorFormLoad);
			this.ResumeLayout(false);
		}

        private IContainer components;
        private Button bt_Exit;
        private System.Windows.Forms.Label lbl_status;
        private System.Windows.Forms.Label label1;
        private Button bt_OK;
        private Button bt_rmv;
        private Button bt_Edit;
        private ColumnHeader col_ProfileName;
        private Button bt_Add;
        private ColumnHeader col_Action;
        private ListView listView1;
        private ColumnHeader col_Trigger;
    }
}
