/*
 * Runs an RFID keyboard wedge. At construction it loads scan profiles from XML files under the
 * settings AppPath, probes the reader by opening and then closing the driver and serial port, and
 * arms one trigger mapping per profile. Starting the service reopens the reader and sets
 * _wedgeStatus. Trigger events are then matched to profiles by consumer name, each action is run
 * against the reader, and the formatted result is shown, beeped and typed as keystrokes. The tray
 * icon uses a Notification on Windows Mobile and a custom NotifyIcon elsewhere. Closing only hides
 * the form until TerminateWedgeApp sets _closeThis.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using Microsoft.WindowsCE.Forms;

using Psion.RFID.HF;
using Psion.RFID;
using PsionRFIDDemo;

using PsionTeklogix.Power;
using PsionTeklogix.Keyboard;
using PsionTeklogix.Trigger;


using PsionRFIDDemo.KeyHandler;
using PsionRFIDDemo.Icon;


namespace HF_Wedge {
	/// <summary>
	/// Summary description for MainWindow.
	/// </summary>
	public sealed partial class MainWindow : Form {		
		/// <summary>
		/// Chooses which of the two loaded icons InitNotifyIcon puts on the non-Windows Mobile tray
		/// icon.
		/// </summary>
		public enum Icons {
			Default, 
			Reading
		}
		
		/// <summary>
		/// Flag bits passed to AddMapping for every profile's trigger.
		/// </summary>
		const uint TriggerMappingFlags = 0x700;
		/// <summary>
		/// ORed into the mapping flags only for profiles whose SupportBarcode is false.
		/// </summary>
		const uint NotifyOnlyMappingFlag = 0x2;
		
		readonly Icon _defaultIcon;
		readonly Icon _readingIcon;
		readonly SoundPlayer _beepFail;
		readonly SoundPlayer _beepSuccess;
		/// <summary>
		/// One entry per armed profile, holding the TriggerControl that owns its registration so
		/// DisarmTriggers can undo it. ArmTriggers appends to it, so callers clear it before arming
		/// again to avoid duplicate entries.
		/// </summary>
		readonly List<TriggerConsummerCpl> _lstConsummerTriggerCpl;
		readonly List<ScanProfile> _lstScanProfile;
		/// <summary>
		/// Used only when Device.IsWM is true; _notifyIconCe is used otherwise and is rebuilt on
		/// every status change.
		/// </summary>
		readonly Notification _notifyIconWm;
		PsionRFIDDemo.Icon.NotifyIcon _notifyIconCe;
		/// <summary>
		/// Filled by CheckReaderStatus. A non-empty list sends Init down the reader-error path.
		/// </summary>
		readonly List<string> _readerErrMess;
	
		/// <summary>
		/// Opened by ActivateReaderDriver and closed and disposed by DeactivateReaderDriver.
		/// DoAction reads tags through it.
		/// </summary>
		Reader _reader;
		RFIDDriver _rfidDriver;
		FileStream _fileStream;
		string _firmwrInfo;
		KWSettings _kwSettings;
		
		/// <summary>
		/// True while the service is started. OnTriggerEvent ignores events while it is false, and
		/// it selects the tray text and icon.
		/// </summary>
		bool _wedgeStatus;
		XmlSerializer _x;
		/// <summary>
		/// Set by StartWedgeService and StopWedgeService. OnBalloonChanged applies each of these
		/// flags once and then clears it.
		/// </summary>
		bool _needToBeHidden;
		bool _needToBeShown;
		/// <summary>
		/// Set only by TerminateWedgeApp. While it is false, MainWindowClosing turns every close
		/// into a Hide.
		/// </summary>
		bool _closeThis;

		public MainWindow(KWSettings settings, bool settingsFound) {
			InitializeComponent(); // must be the first in the ctor
			
			// The menu bar is kept only on Windows Mobile.
			if (!Device.IsWM)
				mainMenu1.Dispose();
			
			// Any failure in this setup, including one thrown out of Init, is reported and
			// disables panelOptions. The START SERVICE area stays usable.
			try {
				Height = Screen.PrimaryScreen.WorkingArea.Height;
				this._readerErrMess = new List<string>();
				this._lstConsummerTriggerCpl = new List<TriggerConsummerCpl>();
				// The sound paths below depend on the AppPath of the caller's settings.
				this._kwSettings = settings;
				// Both sound paths are built from AppPath, so _kwSettings must be assigned before
				// these lines.
				this._beepSuccess = new SoundPlayer(_kwSettings.AppPath + "/Sounds/BeepScanGood.wav");
				this._beepFail = new SoundPlayer(_kwSettings.AppPath + "/Sounds/BeepScanError.wav");
				this._wedgeStatus = false;
				this._lstScanProfile = new List<ScanProfile>();
				this._defaultIcon = Properties.Resources.RFID;
				this._readingIcon = Properties.Resources.RFID_Reading;

				// A failure while creating the notification is shown but does not stop Init from
				// running.
				try {
					if (Device.IsWM) {
						this._notifyIconWm = new Notification();
						_notifyIconWm.BalloonChanged += OnBalloonChanged;
						_notifyIconWm.ResponseSubmitted += OnResponseSubmitted;
				
						// With MinimizeBox off, closing the window raises Closing, and
						// MainWindowClosing hides the form instead unless _closeThis is set.
						MinimizeBox = false;

						this._notifyIconWm.Caption = "HF Wedge";
						this._notifyIconWm.Critical = false;
						this._notifyIconWm.InitialDuration = 1;
						// _wedgeStatus is still false here, so the notification starts as "Wedge
						// Deactivated" with the default icon.
						UpdateNotification();
						this._notifyIconWm.Visible = true;
					} else {
						InitNotifyIcon("HF Wedge");
					}
				} catch (Exception ex) {
					MessageBox.Show(ex.Message);
				}

				// Runs last because LoadProfiles needs _kwSettings.AppPath and the lists created
				// above.
				Init();
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
				panelOptions.Enabled = false;
			}			
		}
		
		/// <summary>
		/// The order matters. Profiles are loaded first, then the reader is probed, and the probe's
		/// error list decides whether triggers are armed or the errors are listed.
		/// </summary>
		void Init() {			
			LoadProfiles();
            // Opens and then closes the reader through its finally block, so the reader is never
            // left open after startup. Its only lasting effects are bt_Connect and _readerErrMess.
            CheckReaderStatus();
			ActivateErrStatusIndicators();
			if (_readerErrMess.Count == 0) {
				// --- Reader OK --- 
				bt_Connect.Enabled = true;
				// Cleared before arming so each profile gets exactly one entry.
				this._lstConsummerTriggerCpl.Clear();
				foreach (ScanProfile _sp in this._lstScanProfile) ArmTriggers(_sp);
				// AutoConnect simulates a button press; BtConnectClick does not read its sender or
				// args.
				if (_kwSettings.AutoConnect) BtConnectClick(new object(), new EventArgs());
			} else {
				// --- Reader Error ---
				bt_Connect.Enabled = false;
				LoadDetectedErrors();
			}
			// Runs on both branches, so the barcode registry check happens even when the reader
			// failed.
			CheckBarcodeOptions();
		}
		
		/// <summary>
		/// Blocks the calling thread. A real result is shown in colour for ScanResultTime; the
		/// "Scanning ..." text uses the plain overload and a 50 ms pause.
		/// </summary>
		public void Display(string result, DisplayForm dspform) {
			dspform.Show();
			if (result != "Scanning ...") {
				dspform.Display(result, true, Color.LightGreen, Color.Black);
				Thread.Sleep(this._kwSettings.DisplaySetting.ScanResultTime);
			} else {
				dspform.Display(result);
					Thread.Sleep(50);
			}
		}
		
		/// <summary>
		/// Blocks for ScanResultTime, the same as a good result.
		/// </summary>
		public void DisplayNoTag(DisplayForm dspform) {
			dspform.Show();
			dspform.Display("No tag in the field", true, Color.LightBlue, Color.Teal);
			Thread.Sleep(this._kwSettings.DisplaySetting.ScanResultTime);
		}

		/// <summary>
		/// Shows an action's exception message and blocks for a fixed 1000 ms.
		/// </summary>
		public void DisplayNotImplemented(DisplayForm dspform, string message) {
			dspform.Show();
			dspform.Display(message, true, Color.WhiteSmoke, Color.Tomato);		
			Thread.Sleep(1000);
		}
		
		/// <summary>
		/// Close goes through MainWindowClosing, which only hides the form unless _closeThis is
		/// set. Application.Exit is the call that ends the message loop.
		/// </summary>
		void CloseApplication() {
			Close();
			Application.Exit();
		}

		/// <summary>
		/// Any ReadType other than READ_ID and CUSTOM returns an empty string. OnTriggerEvent
		/// treats that as a failed read and plays only the bad-scan beep.
		/// </summary>
		public string DoAction(ScanProfile.Action ac) {
			switch (ac.ReadType) {
				case ReadType.READ_ID:
					return RFID_Read_Functions.ReadTagID(_reader, ac);
				case ReadType.CUSTOM:
					return RFID_Read_Functions.CustomAction(_reader, ac);
			}
			return "";
		}

		/// <summary>
		/// Returns the first profile whose name matches exactly, or null when none does. Of
		/// duplicate names, only the first is ever used.
		/// </summary>
		public ScanProfile GetProfile(string profileName) {
			return _lstScanProfile.FirstOrDefault(sp => sp.ProfileName == profileName);
		}

		/// <summary>
		/// Records which TriggerControl registered which consumer name on which trigger id.
		/// </summary>
		struct TriggerConsummerCpl {
			public string ConsummerName;
			public TriggerControl Tc;
			public uint TriggerID;
		}
		
		/// <summary>
		/// Returns the indices of every entry matching both the name and the id. The result is
		/// empty when nothing matches.
		/// </summary>
		IEnumerable<int> GetCplIndex(string consummer, uint id) {
			List<int> list = new List<int>();
			for (int i = 0; i < this._lstConsummerTriggerCpl.Count; i++) {
				if (this._lstConsummerTriggerCpl[i].ConsummerName ==  consummer && this._lstConsummerTriggerCpl[i].TriggerID == id) {
					list.Add(i);
				}
			}
			return list;
		}
		
		/// <summary>
		/// Triggers are disarmed before the editor opens and rebuilt from the reloaded profiles
		/// after it closes, so mappings follow renamed, added or deleted profiles.
		/// </summary>
		void BtProfileClick(object sender, EventArgs e) {
			DisarmTriggers();
			ProfileEditorForm f = new ProfileEditorForm(_lstScanProfile);
			f.ShowDialog();
			f.Dispose();
			
			LoadProfiles();
			this._lstConsummerTriggerCpl.Clear();
			foreach (ScanProfile sp in this._lstScanProfile) ArmTriggers(sp);
			CheckBarcodeOptions();
		}
		
		/// <summary>
		/// When the registry scan codes disagree with the profiles, barcode triggers are
		/// deactivated for the scan codes taken from the profiles. The user is then offered an
		/// immediate warm boot.
		/// </summary>
		void CheckBarcodeOptions() {
			if (!BarcodeTriggersSupport.CompareRegistryScanCodesAndScanProfiles(_lstScanProfile)) {
				int indepScanCodes = BarcodeTriggersSupport.GetIndepScanCodesFromScanProfiles(_lstScanProfile);
				
				BarcodeTriggersSupport.DeactivateBarcodeTriggers(indepScanCodes);
				
				DialogResult d = MessageBox.Show("Barcode support has been modified on RFID Scan Profile. A reboot is necessary to finalize the operation.\r\nDo you want to proceed now?", 
				                             "Question", 
				                             MessageBoxButtons.YesNo, 
				                             MessageBoxIcon.Question, 
				                             MessageBoxDefaultButton.Button1);
				if (d == DialogResult.Yes)
					PowerManagement.WarmBoot(); // reboot here
			}
		}
					
		void BtSettingsClick(object sender, EventArgs e) {
			GeneralSettings f = new GeneralSettings(_kwSettings);
			f.ShowDialog();
			// ReturnSett is read after the dialog closes and before Dispose. The new settings
			// replace _kwSettings and are then written to KWSettings.xml.
			this._kwSettings = f.ReturnSett();
			SerializeKWSettings();
			f.Dispose();
		}
		
		/// <summary>
		/// _firmwrInfo is the version string from the last successful ActivateReaderDriver. It is
		/// null if the reader never opened.
		/// </summary>
		void BtAboutClick(object sender, EventArgs e) {
			AboutForm f = new AboutForm(_firmwrInfo);
			f.ShowDialog();
			f.Dispose();
		}

			
		#region NotifyIcons

		/// <summary>
		/// Starts with the default icon and reports failures instead of throwing them.
		/// </summary>
		void InitNotifyIcon(string text) {
			try {
				InitNotifyIcon(text, Icons.Default);
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Does nothing when an icon already exists. To change the image, DestroyNotifyIcon must
		/// run first, as RecreateNotifyIcon does. Throws when the required icon resource is null.
		/// </summary>
		void InitNotifyIcon(string text, Icons IconToDisplay) {
			if (this._notifyIconCe == null) {
				if (_defaultIcon == null)
					throw new Exception("Default Icon is not defined");
				
				this._notifyIconCe = new PsionRFIDDemo.Icon.NotifyIcon(); // NotifyIcon for Win CE
				switch (IconToDisplay) {
					case Icons.Default:
						if (_defaultIcon == null)
							throw new Exception("Default Icon is not defined");
						_notifyIconCe.IconHandle = _defaultIcon.Handle;
						break;
					case Icons.Reading:
						if (_readingIcon == null)
							throw new Exception("Reading Icon is not defined");
						_notifyIconCe.IconHandle = _readingIcon.Handle;
						break;
				}
				if (text != null)
					_notifyIconCe.Text = text;
				_notifyIconCe.Visible = true;
				// Clicking the tray icon toggles the form's visibility through NI_Click.
				_notifyIconCe.Click += new EventHandler(NI_Click);
			}
		}
		
		/// <summary>
		/// Setting the field to null lets the next InitNotifyIcon create a new icon.
		/// </summary>
		void DestroyNotifyIcon() {
			if (this._notifyIconCe != null) {
				_notifyIconCe.Dispose();
				_notifyIconCe = null;
			}
		}

		private void RecreateNotifyIcon(string text, Icons IconToDisplay) {
			try {
				DestroyNotifyIcon();
				InitNotifyIcon(text, IconToDisplay);
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
		}

		void NI_Click(object sender, EventArgs e) {
			if (Visible) {
				Hide();
			} else {
				Show();
			}
		}
		
		/// <summary>
		/// When a balloon appears while the form is hidden, the form is shown, unless a hide is
		/// pending. Pending flags are applied once and then cleared. For example, after
		/// StartWedgeService sets _needToBeHidden, the next balloon change hides the form and
		/// resets the flag.
		/// </summary>
		void OnBalloonChanged(object obj, BalloonChangedEventArgs balevent) {
			if (balevent.Visible && !Visible && !_needToBeHidden) {
				Show();
			}
			if (_needToBeHidden) {
				Hide();
				_needToBeHidden = false;
			}
			if (_needToBeShown) {
				Show();
				_needToBeShown = false;
			}
		}

		private void OnResponseSubmitted(object obj, ResponseSubmittedEventArgs resevent) {
			if (Visible) {
				Hide();
			} else {
				Show();
			}
		}

		/// <summary>
		/// On Windows Mobile the existing notification is updated in place. Elsewhere the icon is
		/// destroyed and rebuilt, because InitNotifyIcon leaves an existing icon untouched.
		/// </summary>
		private void UpdateNotification() {
			if (Device.IsWM) {
				if (this._wedgeStatus == true) {
					this._notifyIconWm.Text = "Wedge Active";
					this._notifyIconWm.Icon = _readingIcon;
				} else {
					this._notifyIconWm.Text = "Wedge Deactivated";
					this._notifyIconWm.Icon = _defaultIcon;
				}
			} else {
				if (this._wedgeStatus == true) {
					RecreateNotifyIcon("HF Wedge", Icons.Reading);
				} else {
					RecreateNotifyIcon("HF Wedge", Icons.Default);
				}
			}
		}
		#endregion
				
		#region Handle Event Function
		/// <summary>
		/// The button is disabled while the reader opens or closes and re-enabled at the end
		/// whatever the outcome. The indicators are refreshed on both paths.
		/// </summary>
		void BtConnectClick(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			bt_Connect.Enabled = false;
			
			if (this._wedgeStatus == false) { // Start Reader's Service 
				// On success the notification is updated, the form is hidden and the label flips.
				// On failure the label and status stay as they were.
				bool ok = StartWedgeService(); 
				if (ok) {                                    // Reader's Service well launched 
					UpdateNotification();
					Hide();
					bt_Connect.Text = "STOP SERVICE";
				}
			} else {                  // Stop Reader's Service 
				bool ok = StopWedgeService();
				if (ok) {                                   // Reader's Service well stopped 
					bt_Connect.Text = "START SERVICE";       // > Update View
					UpdateNotification();
				}
			}
			UpdtWdgServiceIndicators();                  // > Update Indicators
			Cursor.Current = Cursors.Default;
			bt_Connect.Enabled = true;
		}
	
		/// <summary>
		/// Runs for every armed TriggerControl. Triggers stay armed while the service is stopped,
		/// so this check is what silences them.
		/// </summary>
		public void OnTriggerEvent(object source, TriggerEvent evt) {
			if (this._wedgeStatus == false) return;
			
			// Only events whose EventFlags equal 1 are handled; other values return before
			// anything is displayed.
			if (evt.EventFlags != 1) return;

			// One display form is shared by every consumer and action of this event and disposed
			// at the end.
			DisplayForm dspform = new DisplayForm();
			if (this._kwSettings.DisplaySetting.ScanIndicator) Display("Scanning ...", dspform); // Display "Scanning ..."
			// Fills the list with the consumer names mapped to the pressed trigger. A failure here
			// ends handling of this event.
			ArrayList al = new ArrayList();
			try {
				((TriggerControl)source).GetAssociatedConsumers(evt.SourceId, al);
			} catch (Exception) {
				return;
			}
			// Empty names and names without a matching profile are skipped.
			foreach (string cons in al) {
				if (cons != "") {
					try {
						ScanProfile _sp = GetProfile(cons);
						if (_sp != null) {
						    // Actions run in list order. NoTagInTheField and NotImplemented
						    // exceptions are handled per action, so later actions still run. Any
						    // other exception reaches the outer catch and stops the rest of that
						    // profile.
						    foreach (ScanProfile.Action ac in _sp.Actions) {                                 // sorted order started ...
							    try {
								    string strResult = DoAction(ac);
								    char prfx = ac.fieldSizeAndChars.PrefixChar;    // ... with prefix 
								    char suffx = ac.fieldSizeAndChars.SuffixChar;   // ... then suffix
								    // An empty result counts as a failed read.
								    if (strResult != "") {  // >>>  Good try >>>
								        bool isprfChar = CommonFunctions.isPrintableChar(prfx);            // check prefix : isPrintableChar ?
								        bool issufChar = CommonFunctions.isPrintableChar(suffx);           // ... same for suffix
								        // --- Format result (Decimal or Reverse Hex ?)  ---
                                        switch (ac.Display) {
                                            // The hex result is parsed as an unsigned 64-bit
                                            // value. For example, "1A2B" becomes "6699". More than
                                            // 16 hex digits overflow and land in the outer catch.
                                            case DisplayType.Decimal:
                                                strResult = Convert.ToUInt64(strResult, 16).ToString(CultureInfo.InvariantCulture);
                                                break;
										// An odd length is padded with a trailing '0', byte pairs
										// are reversed, and the result is parsed as hex. For
										// example, "1A2B3" becomes "1A2B30", then "302B1A", then
										// "3156762".
										case DisplayType.SwitchDecimal:
											if ((strResult.Length % 2) != 0) {
												strResult = strResult.PadRight(strResult.Length + 1, '0');
											}
											string tmpSwitchDecimal = string.Empty;
											for (int i= strResult.Length - 2; i >= 0; i-=2) {
												tmpSwitchDecimal += strResult[i].ToString(CultureInfo.InvariantCulture);
												tmpSwitchDecimal += strResult[i+1].ToString(CultureInfo.InvariantCulture);
											}
											strResult = tmpSwitchDecimal;
											strResult = Convert.ToUInt64(strResult, 16).ToString(CultureInfo.InvariantCulture);
											break;
                                            case DisplayType.Hexadecimal:
                                                break;
                                        }
                                        // strResultAlone is only the on-screen copy, with spaces
                                        // for hex and printable prefix and suffix added.
                                        // strResult, without spaces, is what gets typed.
                                        string strResultAlone = strResult;
										if (ac.Display == DisplayType.Hexadecimal)	
											CommonFunctions.addWhiteSpaceInHexaString(ref strResultAlone);
                                        if (isprfChar)  strResultAlone = prfx + strResultAlone;   // > Add prefix
								        if (issufChar)  strResultAlone = strResultAlone + suffx;                // >                  and suffix
                                        if (_kwSettings.DisplaySetting.ScanResult)
											Display(strResultAlone, dspform); // > Output display
								        if (_kwSettings.SoundSetting.GoodScanBeep)
								            _beepSuccess.Play();                                              // > Play sound success
										// The display is hidden before the DelayBeforeSending
										// pause and the keystrokes.
										dspform.Hide();
										Thread.Sleep(this._kwSettings.DisplaySetting.DelayBeforeSending);
                                    	// The prefix is always sent. A printable one goes through
                                    	// SendKeys; any other is sent as its low byte without
                                    	// conversion. The suffix below follows the same rule.
                                    	if (isprfChar) {
										    KeySender.SendKeys(prfx.ToString(CultureInfo.InvariantCulture));
								        } else {
											KeySender.SendKeyNoConverstion((byte)prfx);
								        }
										
								        KeySender.SendKeys(strResult);
								            
								        if (issufChar) {
										    KeySender.SendKeys(suffx.ToString(CultureInfo.InvariantCulture));
								        } else {
											KeySender.SendKeyNoConverstion((byte)suffx);
								        }
								    } else {
                                        // --- Error Function ---
                                        if (_kwSettings.SoundSetting.BadScanBeep == true)
                                            _beepFail.Play();                                                 // > Play sound fail
								    }
							    } catch (NoTagInTheFieldException) {
								    // A missing tag shows its own message when ScanResult is on
								    // and plays the fail beep if enabled.
								    if (_kwSettings.DisplaySetting.ScanResult) {
                                        DisplayNoTag(dspform);
								    }
								    if (_kwSettings.SoundSetting.BadScanBeep == true)
								        _beepFail.Play();
							    } catch (NotImplementedException ex) {
								    // Shows the exception text from an unsupported action.
								    if (_kwSettings.DisplaySetting.ScanResult) {
                                        DisplayNotImplemented(dspform, ex.Message);
								    }
								    if (_kwSettings.SoundSetting.BadScanBeep == true)
								        _beepFail.Play();
							    }
						    }
						}
					} catch (Exception ex) {
						// Reports any other failure for this consumer and moves on to the next
						// consumer.
						MessageBox.Show(ex.Message);
					}
				}
			}
			dspform.Dispose();
		}
		
		/// <summary>
		/// Closes only after the user confirms. TerminateWedgeApp sets _closeThis so Closing is not
		/// cancelled, and MainWindowClosed then ends the application.
		/// </summary>
		void BtExitClick(object sender, EventArgs e) {
			if (TerminateWedgeApp())
				this.Close();
		}
		
		/// <summary>
		/// Without _closeThis the close is cancelled and the form just hides. The wedge keeps
		/// running with its triggers armed.
		/// </summary>
		void MainWindowClosing(object sender, CancelEventArgs e) {
			if (!_closeThis) {
				e.Cancel = true;
				Hide();
			}
		}
						
		/// <summary>
		/// Answering No changes nothing and returns false. Answering Yes releases the reader,
		/// disarms the triggers, resets the status and removes the tray icon. Cleanup errors are
		/// shown, but true is still returned so the close goes ahead.
		/// </summary>
		bool TerminateWedgeApp() {
			DialogResult d = MessageBox.Show("Are you sure you want to exit program?", 
			                                 "CONFIRM", 
			                                 MessageBoxButtons.YesNo, 
			                                 MessageBoxIcon.Question, 
			                                 MessageBoxDefaultButton.Button1);
			if (d == DialogResult.No) {
				return false;
			}
			
			// Set before cleanup, so a failed cleanup still lets the form close.
			this._closeThis = true;
			
			try {
				if (_reader != null) {
					if (_reader.IsOpen) {
						_reader.Close();
					}
					_reader.Dispose();
				}
				if (_lstConsummerTriggerCpl != null && _lstConsummerTriggerCpl.Count != 0) {
					DisarmTriggers();
				}
				_wedgeStatus = false;
				UpdtWdgServiceIndicators();

				if (Device.IsWM) {
					if (_notifyIconWm != null) {
						_notifyIconWm.Visible = false;
						_notifyIconWm.Dispose();
					}
				} else {
					DestroyNotifyIcon();
				}
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
			return true;
		}
		
		void MainWindowClosed(object sender, EventArgs e) {
            Application.Exit();
		}
		#endregion

		#region Utility function
		/// <summary>
		/// A probe only. Success enables bt_Connect, and a failure's message is recorded for Init.
		/// The finally block always closes the reader and disables the driver again.
		/// </summary>
		void CheckReaderStatus() {
			try {
				ActivateReaderDriver();
				bt_Connect.Enabled = true;
			} catch (Exception ex) {
				bt_Connect.Enabled = false;
				_readerErrMess.Add(ex.Message);
			}
			finally {
				DeactivateReaderDriver();
			}
		}

		/// <summary>
		/// Expects _rfidDriver to have been assigned by ActivateReaderDriver. Exceptions are
		/// reported here and not rethrown, so StopWedgeService sees success even when closing
		/// fails.
		/// </summary>
		void DeactivateReaderDriver() {
			try {
				if (_reader != null) {
					if (_reader.IsOpen) {
						_reader.Close();
					}
					_reader.Dispose();
				}
				// The driver is disabled only when it is both installed and enabled.
				if (_rfidDriver.IsInstalled && _rfidDriver.IsEnabled) {
					_rfidDriver.Disable();
				}
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Throws when the driver is missing, the port fails to open, or the version comes back
		/// empty. Callers catch and then call DeactivateReaderDriver.
		/// </summary>
		void ActivateReaderDriver() {
			// Activate the driver
			_rfidDriver = new RFIDDriver();
			if (!_rfidDriver.IsInstalled) {
				throw new Exception("Please install the RFID driver " +
					"CAB file before to execute the demo");
			} else {
				if (!_rfidDriver.IsEnabled) {
					_rfidDriver.Enable();
				}}

			// A 250 ms pause separates enabling the driver from opening the port.
			Thread.Sleep(250);
			_reader = new SerialReader();
			
			string strPortCom = string.Empty;
			// Ports 1 to 9 are named like "COM3". Port 10 and above use the device form, so port
			// 12 becomes "$device\COM12".
			if (_rfidDriver.ComPort < 10) 
				strPortCom = string.Format("COM{0}", _rfidDriver.ComPort);
			else 
				strPortCom = string.Format("$device\\COM{0}", _rfidDriver.ComPort);
			((SerialReader)_reader).Open(strPortCom, 115200);
			// An empty version string is treated as a communication failure. Otherwise it is kept
			// for the About dialog.
			string ver = _reader.GetVersion();
			if(ver.Length == 0) {
				throw new Exception("Communication error");
			}
			_firmwrInfo = ver;
		}

		/// <summary>
		/// On success the reader stays open while the service runs. With no profiles loaded, the
		/// reader is closed again and false is returned.
		/// </summary>
		bool StartWedgeService() {
			// get Firmware and activate reader driver
			try {
				ActivateReaderDriver();

				if (_lstScanProfile.Count == 0) {
					MessageBox.Show("Create firstly a scan profile ");
                    DeactivateReaderDriver();
					return false;
				}
							
				this._wedgeStatus = true;
				// The form is hidden on the next balloon change through OnBalloonChanged.
				_needToBeHidden = true;
				UpdtWdgServiceIndicators();   
				return true;
			} catch (Exception ex) {
				MessageBox.Show("Err. Opening Reader : " + ex.Message);
                DeactivateReaderDriver();
                return false;
			}
		}
		
		bool StopWedgeService() {
			try {
				DeactivateReaderDriver();    // stop Reader        
				// The form is shown again on the next balloon change through OnBalloonChanged.
				_needToBeShown = true;
				this._wedgeStatus = false;
                return true;
			} catch (Exception ex) {
				MessageBox.Show("Err. Stopping Wedge Service : " + ex.Message);
                return false;
			}
		}
		
		/// <summary>
		/// Lists a header, each distinct error once and a blank line. It also hides the wedge
		/// status row, since the service cannot start.
		/// </summary>
		void LoadDetectedErrors() {
			if (_readerErrMess.Count > 0) {
				lstBx_err.Visible = true;
				lstBx_err.Items.Add("->Reader Error(s):");
				foreach (string _err in _readerErrMess) {
					// Skips messages already in the list box, so repeated probes add no duplicate
					// text.
					if(!lstBx_err.Items.Contains(_err)) 
						lstBx_err.Items.Add(_err);
				}
				lstBx_err.Items.Add("");
				bt_Connect.Enabled = false;
				pictureBox1.Visible = false;
				label2.Visible = false;
			}
		}
		
		void ActivateErrStatusIndicators() {
			if (_readerErrMess.Count == 0) {
				ReaderStatusImage.Image = Properties.Resources.Box_Green;
				ReaderStatusImage.BackColor = Color.LightGreen;
			} else {
				ReaderStatusImage.Image = Properties.Resources.Box_Red;
				ReaderStatusImage.BackColor = Color.LightCoral;
			}
		}

		/// <summary>
		/// Refresh repaints right away, before the click handler returns.
		/// </summary>
		void UpdtWdgServiceIndicators() {
			if (this._wedgeStatus)
				pictureBox1.Image = Properties.Resources.Box_Green;
			else
				pictureBox1.Image = Properties.Resources.Box_Red;
			this.Refresh();
		}
		
		/// <summary>
		/// FileMode.Create replaces any existing KWSettings.xml. The stream is closed in finally
		/// even when serialization throws.
		/// </summary>
		void SerializeKWSettings() {
			try {
				XmlSerializer mySerializer = new XmlSerializer(typeof(KWSettings));
				FileStream myFileStream = new FileStream(this._kwSettings.AppPath + "/KWSettings.xml", FileMode.Create);
				try {
					mySerializer.Serialize(myFileStream, this._kwSettings);
				}catch (SerializationException ex) {
					MessageBox.Show("Serialization Exception" + ex.Message);
				} finally {
					myFileStream.Close();
				}
			} catch (Exception ex) {
				MessageBox.Show("Error while creating stream" + ex.Message);
			}
		}

		/// <summary>
		/// The AppPath of the given settings locates the file, and the whole object is replaced by
		/// the deserialized one. Returns true when the file was read, and false when it is absent
		/// or any read or parse error occurs.
		/// </summary>
		public static bool DeSerializeKWSettings(ref KWSettings settings) {
			try {
				XmlSerializer x = new XmlSerializer(typeof(KWSettings));
				
				try {
					DirectoryInfo dir = new DirectoryInfo(settings.AppPath);
					FileInfo[] files = dir.GetFiles("KWSettings.xml");
					if (files.Length > 0) {
						foreach (FileInfo file in files) {
							using (FileStream fs = new FileStream(file.FullName, FileMode.Open)) {
								settings = (KWSettings)x.Deserialize(fs);
								fs.Close();
							}
						}
						return true;
					}
					return false;
				} catch (Exception) {
					return false;
				}
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
				return false;
			}
		}
			
		void LoadProfiles() {
			this._lstScanProfile.Clear();
			try {
				string profilesFolderPath = this._kwSettings.AppPath + "/Profiles";
		        XmlSerializer x = new XmlSerializer(typeof(ScanProfile));

		        try {
		            // Extract .xml file
					DirectoryInfo dir = new DirectoryInfo(profilesFolderPath);
					FileInfo[] files = dir.GetFiles("*.xml");
					
					foreach (FileInfo file in files) {
						using (FileStream fs = new FileStream(file.FullName, FileMode.Open)) {
		            		this._lstScanProfile.Add((ScanProfile)x.Deserialize(fs));
		           			fs.Close();
						}
			   		}	
		        } catch (Exception ex) {
					if (ex.GetType() == typeof(DirectoryNotFoundException)) {
						try {
							Directory.CreateDirectory(profilesFolderPath);
						} catch (Exception) {}
					}
		        }
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
		    }
		}
					
		/// <summary>
		/// Writes _kwSettings to KWSettings.xml like SerializeKWSettings, but keeps the stream in
		/// _fileStream. The outer finally closes it whether or not the write succeeded.
		/// </summary>
		void SaveAppSettToFile() {
            try {
				this._fileStream = new FileStream(this._kwSettings.AppPath + "/KWSettings.xml", FileMode.Create);
				XmlSerializer mySerializer;
				try {
		            mySerializer = new XmlSerializer(typeof(KWSettings));                                    
                    mySerializer.Serialize(this._fileStream, this._kwSettings);
		        } catch (SerializationException ex) {
		            MessageBox.Show("Serialization Exception" + ex.Message);
		        }
            } catch (Exception ex) {
		        MessageBox.Show("Error while creating stream" + ex.Message);
            } finally {
				if (this._fileStream != null)
					this._fileStream.Close();
            }
		}

		/// <summary>
		/// Each profile gets its own TriggerControl, keyed by its ProfileName as consumer name. If
		/// registering, mapping, event registration or subscription fails, a message is shown and
		/// CloseApplication is called.
		/// </summary>
		void ArmTriggers(ScanProfile sp) {
			TriggerControl tc = new TriggerControl();

			ArrayList registeredConsumers = new ArrayList();
			tc.GetRegisteredConsumers(registeredConsumers);
			// The consumer is registered only if the trigger manager does not already know it.
			var res = registeredConsumers.Cast<string>().Any(s => s.Equals(sp.ProfileName));
			if (!res) {
				try {
					tc.RegisterConsumer(sp.ProfileName);
				} catch (Exception ex) {
					MessageBox.Show("failed with" + ex.Message, "tc.RegisterConsumer()");
					this.CloseApplication();
				}
			}
			// Must run before AddMapping, because it may rewrite sp.TriggerID, which AddMapping
			// uses.
			CheckProfileWithTriggerManager(tc, sp);
			try {
				tc.AddMapping(sp.TriggerID, sp.ProfileName, TriggerMappingFlags | (sp.SupportBarcode ? 0 : NotifyOnlyMappingFlag));
			} catch (Exception ex) {
				MessageBox.Show("AddMapping(Enter ) failed with:" + ex.Message, "*** ERROR **");
				this.CloseApplication();
			}    
			try {
				tc.RegisterForEvents(sp.ProfileName);
			} catch (Exception ex) {
				MessageBox.Show(ex.Message, "RegisterForEvents failed");
				this.CloseApplication();
			}
			try {
				// DisarmTriggers removes this subscription again before disposing the control.
				tc.triggerEvent += OnTriggerEvent;
			} catch (Exception ex) {
				MessageBox.Show("failed with" + ex.Message, "new TriggerEventHandler()");
				tc.Dispose();
				this.CloseApplication();
			}
			TriggerConsummerCpl tmp;
			tmp.Tc = tc;
			tmp.ConsummerName = sp.ProfileName;
			tmp.TriggerID = sp.TriggerID;
			this._lstConsummerTriggerCpl.Add(tmp);
		}
		
		
		/// <summary>
		/// Checks each trigger id from the Key enum for the profile's name among its associated
		/// consumers. One mismatching id is adopted into the profile; two or more mappings are all
		/// removed.
		/// </summary>
		void CheckProfileWithTriggerManager(TriggerControl tc, ScanProfile sp) {
			ArrayList registeredConsumers = new ArrayList();
			tc.GetRegisteredConsumers(registeredConsumers);
			var res = registeredConsumers.Cast<string>().Any(s => s.Equals(sp.ProfileName));
			
			List<uint> tmpResult = new List<uint>();
			
			if (res) {
				ArrayList objetList = new ArrayList();
				foreach (uint id in GetTriggerIDValues()) {
					tc.GetAssociatedConsumers(id, objetList);
					if (objetList.Count > 0 ) {
						foreach(string s in objetList) {
							if (sp.ProfileName.Equals(s)) {
								tmpResult.Add(id);
							}
						}
					}
				}
				
				if (tmpResult.Count > 0) {
					// Operations to fix inconsistency before going further
					
					// #1: Trigger is different 
					if (tmpResult.Count == 1 && tmpResult[0] != sp.TriggerID) {
						sp.TriggerID = tmpResult[0];
						ProfileEditorForm.SerializeScanProfiles(this._lstScanProfile);
					}
					
					// #2: Two triggers or more are set to the same ScanProfile
					else if (tmpResult.Count >= 2) {
						MessageBox.Show(string.Format("A new trigger has been added on '{0}' event.\r\n\r\nOnly one trigger is supported by RFID event.\r\nWe will remove the added triggers", sp.ProfileName), 
											"Information",
											MessageBoxButtons.OK, 
											MessageBoxIcon.Exclamation, 
											MessageBoxDefaultButton.Button1);
						foreach (uint id in tmpResult) {
							tc.RemoveMapping(id, sp.ProfileName);
						}
					}
				} 
			} 
		}
		
		/// <summary>
		/// True only for a non-null list with exactly one element equal to B.
		/// </summary>
		bool AreEquals(List<uint> ArrayA, uint B) {
			if (ArrayA == null) return false;
			if (ArrayA.Count != 1) return false;
			if (ArrayA[0] != B) return false;
			return true;
		}

		/// <summary>
		/// Translates every public static field of Key, which are its enum members, into a trigger
		/// id, in the order GetFields returns them.
		/// </summary>
		static uint[] GetTriggerIDValues() {
			Type enumType = typeof(Key);
			if (enumType.BaseType != typeof(Enum))
				throw new ArgumentException("enumType parameter is not a System.Enum");

			FieldInfo[] fieldInfos = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
			uint[] triggerValues = new uint[fieldInfos.Length];
			for (int i = 0; i < fieldInfos.Length; i++) {
				Key k = (Key) fieldInfos[i].GetValue(null);
				triggerValues[i] = Keyboard.TranslateToTriggerID(k);
			}
			return triggerValues;
		}
	

		/// <summary>
		/// This does not empty the list. Callers clear _lstConsummerTriggerCpl before arming again.
		/// A failing RemoveMapping is ignored, so the remaining pairs are still processed; each
		/// TriggerControl is disposed, as arming again makes new ones.
		/// </summary>
		void DisarmTriggers() {
			// An exception from DeregisterConsumer or DeregisterFromEvents reaches this outer
			// catch and ends the loop, so later pairs are not processed.
			try {
				foreach (TriggerConsummerCpl tmp in this._lstConsummerTriggerCpl) {
					TriggerControl TC = tmp.Tc;
					string consumerName = tmp.ConsummerName;
					uint triggerID = tmp.TriggerID;
					// Unsubscribed first so no event reaches OnTriggerEvent while the consumer is
					// being torn down.
					TC.triggerEvent -= OnTriggerEvent;
					TC.DeregisterConsumer(consumerName);
					TC.DeregisterFromEvents(consumerName);
					try {
						TC.RemoveMapping(triggerID, consumerName);
					} catch (Exception) {}
					TC.Dispose();
				}
			} catch (Exception ex) {
		        MessageBox.Show("Disarm Triggers failed: " + ex.Message);
			}
		}
		#endregion	
	}
}
