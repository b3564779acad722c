/*
 * Builds one window that drives an RFIDClass reader object. The constructor sizes the tab pages to
 * the device screen. InitSettings_AndReader then loads saved values through CSettings, pushes them
 * into the reader, opens the interface and copies the reader's state back into menus, check boxes
 * and combo boxes. The scan, read and write buttons start reader threads with Start_Thread, and
 * Windows Forms timers on the UI thread poll them through Get_Data and Get_Communication_Info,
 * folding identifiers into a counting DataTable. The temperature and I/O tabs call the reader
 * directly on every timer tick until the shared cancelread flag is set, and Dispose writes the
 * current settings back once before releasing the reader.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CALTATRA.RFIDReader;
using SaveSettings_VB;
using PeriphInt_Settings;

//***************************************************************************
// Class Main Form
//***************************************************************************

namespace CALTATRA.ClassTest
{
    /// <summary>
    /// Example forms for sample application for iID3000 PRO driver module.
    /// </summary>
    /// <remarks>
    /// For that sample application some different threads are started to demonstrate how to use with the iID3000 PRO driver. 
    /// Please use them as kind of an listing for the different cases.<br>
    /// For the TELID64 temperature sensor some additional values has to be considered because of the specific use. An timer
    /// is implemented to support progressbar API to give an idea about the estimated waiting time for the user.</br>
    /// </remarks>
    /// <version>V2.5 - October 16, 2007</version>
    public class Form_Main : System.Windows.Forms.Form
    {
        #region PUBLIC PROPERTIES

        /// <summary>
        /// Returns the error text of the last operation result.
        /// </summary>
        public string ErrorText
        {
            get
            {
                // Formats the last result code held in ergeb as lowercase hex with no padding; for
                // example ergeb 255 gives "ERROR: Operation Result was: 0xff.", and 0 gives "0x0".
                return string.Format("ERROR: Operation Result was: 0x{0:x}.", ergeb);
            }
        }

        #endregion

        #region PRIVATE DATA

        /// <summary>
        /// Returns the possible error code in case of an error.
        /// </summary>
        private int ergeb = 0;

        /// <summary>
        /// AppTitle and NameSettings are the first two keys of every GetSetting and SaveSetting
        /// call, so renaming either one hides all previously saved values and the fallbacks apply
        /// on the next start.
        /// </summary>
        private const string AppTitle = "Settings";
        private const string NameSettings = "HardwareSettings";

        /// <summary>
        /// Created in InitSettings_AndReader and used again in Dispose, so the save path in Dispose
        /// depends on that initialisation having run.
        /// </summary>
        private SaveSettings_VB.CSettings ClassSettings;

        // Reader object
        private RFIDClass Reader;

        // Read array
        private byte[] Read_Array = new byte[128 + 1];

        // Write array
        private byte[] Write_Array = new byte[128];

        // State declarations
        private bool startup_status = true;
        /// <summary>
        /// Set through SetDialogState; InitializeInterface reads it after ShowDialog returns to
        /// decide whether to reopen the interface with the dialog's choices.
        /// </summary>
        private bool SettingsDlgState = false;
        /// <summary>
        /// Guards the save block in Dispose so settings are written only on the first call; inside
        /// this class the name refers to this field, not to the inherited Control.Disposing
        /// property.
        /// </summary>
        private bool Disposing = false;
        /// <summary>
        /// Shared stop flag for the temperature and I/O timers, which stop on their next tick once
        /// it is true; because both tabs use the same flag, cancelling one also ends the other's
        /// loop, and a successful temperature read sets it as well.
        /// </summary>
        private bool cancelread;

        // Old transponder communication information
        private RFIDClass.DriverCommunicationInfo OldCommInfo = RFIDClass.DriverCommunicationInfo.INFO_NO_OPERATION_STARTED;

        // Caltatra TELID64 uid management variables
        private const int MAX_UID_COUNT = 30;
        /// <summary>
        /// The table name has to stay "Table", because InitDataGrid maps its DataGridTableStyle by
        /// that name; with any other name the grid ignores those column styles.
        /// </summary>
        System.Data.DataTable Table = new DataTable("Table");

        #endregion

        #region WINDOW CONTROLS

        private System.Windows.Forms.StatusBar StatusBar_Main;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem_COM1;
        private System.Windows.Forms.MenuItem menuItem_COM2;
        private System.Windows.Forms.MenuItem menuItem_COM3;
        private System.Windows.Forms.MenuItem menuItem_COM4;
        private System.Windows.Forms.MenuItem menuItem_COM5;
        private System.Windows.Forms.MenuItem menuItem_COM6;
        private System.Windows.Forms.TabPage tabPage_Identify;
        private System.Windows.Forms.Button button_ReadTag;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.TabControl tabControl_Main;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.MenuItem menuItem_About;
        private System.Windows.Forms.MenuItem menuItem_COM7;
        private System.Windows.Forms.MenuItem menuItem_COM8;
        private System.Windows.Forms.Button button_CancelText;
        private System.Windows.Forms.Button button_ReadText;
        private System.Windows.Forms.Button button_WriteText;
        private System.Windows.Forms.TextBox Edit_TextDemo;
        private System.Windows.Forms.TabPage tabPage_TextDemo;
        private System.Windows.Forms.Panel panel_ReadWrite;
        private System.Windows.Forms.MenuItem menuItem_COM9;
        private System.Windows.Forms.MenuItem menuItem_COM10;
        private System.Windows.Forms.MenuItem menuItem_COM11;
        private System.Windows.Forms.MenuItem menuItem_COM12;
        private System.Windows.Forms.MenuItem menuItem_COM13;
        private System.Windows.Forms.MenuItem menuItem_COM14;
        private System.Windows.Forms.TabPage tabPage_Settings;
        private System.Windows.Forms.Panel panel_System;
        private System.Windows.Forms.CheckBox checkBox_ISO15693_Enable;
        private System.Windows.Forms.CheckBox checkBox_ICode1_Enable;
        private System.Windows.Forms.CheckBox checkBox_ARIO_Enable;
        private System.Windows.Forms.CheckBox checkBox_iIDG_Enable;
        private System.Windows.Forms.CheckBox checkBox_iIDD_Enable;
        private System.Windows.Forms.Label label_Timeout;
        private System.Windows.Forms.CheckBox checkBox_ICodeUID_Enable;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem_Anticol;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
        private System.Windows.Forms.DataGrid dataGrid_UID;
        private System.Windows.Forms.Timer timer_Progress;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem_PrHighest;
        private System.Windows.Forms.MenuItem menuItem_PrNorm;
        private System.Windows.Forms.MenuItem menuItem_PrAboveNorm;
        private System.Windows.Forms.MenuItem menuItem_PrBelowNorm;
        private System.Windows.Forms.MenuItem menuItem_PrLowest;
        private System.Windows.Forms.Label label_SelUID;
        private System.Windows.Forms.Label label_SelUIDTitle;
        private System.Windows.Forms.Label label_SelUIDTitle2;
        private System.Windows.Forms.Label label_SelUID2;
        private System.Windows.Forms.Timer timer_CheckReaderConnection;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDown_GridRefresh;
        private System.Windows.Forms.ComboBox comboBox_timeOut;
        private System.Windows.Forms.Label label_From;
        private System.Windows.Forms.ComboBox comboBox_From;
        private System.Windows.Forms.Timer timer_ShowUID;
        private System.Windows.Forms.Timer timer_ShowData;
        private System.Windows.Forms.Label label_Length;
        private System.Windows.Forms.ComboBox comboBox_Length;
        private System.Windows.Forms.Timer timer_WriteProgress;
        private System.Windows.Forms.CheckBox checkBox_iIDL_Enable;
        private System.Windows.Forms.CheckBox checkBox_LegicUID_Enable;
        private System.Windows.Forms.CheckBox checkBox_MifareUL_Enable;
        private System.Windows.Forms.Label label_Logistic;
        private System.Windows.Forms.Panel panel_Temp;
        private System.Windows.Forms.Label label_Temp;
        private System.Windows.Forms.ListBox listBox_TELID;
        private System.Windows.Forms.Button button_CancelTemp;
        private System.Windows.Forms.Button button_GetTemp;
        private System.Windows.Forms.Timer Timer_GetTemp;
        private System.Windows.Forms.TabPage tabPage_Temp;
        private System.Windows.Forms.TabPage tabPage_IO;
        private System.Windows.Forms.Label Label_IOResult;
        private System.Windows.Forms.Panel panel_IO;
        private System.Windows.Forms.CheckBox checkBox_3;
        private System.Windows.Forms.CheckBox checkBox_2;
        private System.Windows.Forms.CheckBox checkBox_1;
        private System.Windows.Forms.CheckBox checkBox_0;
        private System.Windows.Forms.ListBox listBox_IOCommands;
        private System.Windows.Forms.Button button_CancelIO;
        private System.Windows.Forms.Button button_ExecuteIO;
        private System.Windows.Forms.Timer Timer_IO;

        #endregion

        //***************************************************************************
        #region MAIN WINDOW FUNCTIONS

        /// <summary>
        /// Main form constructor function with the initial values for several objects as labels etc.
        /// </summary>
        public Form_Main()
        {
            #region INITIALISATION OF THE WINDOW ITEMS

            // Must run first, since every statement below reads or writes controls that
            // InitializeComponent creates.
            InitializeComponent();

            // Refresh of all necessary items
            button_Cancel.BackColor = Color.Red;
            button_CancelText.BackColor = Color.Red;
            button_CancelTemp.BackColor = Color.Red;
            button_CancelIO.BackColor = Color.Red;
            button_ReadTag.BackColor = Color.LightYellow;
            button_ReadText.BackColor = Color.LightYellow;
            button_WriteText.BackColor = Color.LightYellow;
            button_GetTemp.BackColor = Color.LightYellow;
            button_ExecuteIO.BackColor = Color.LightYellow;
            progressBar.ForeColor = Color.Green;
            tabPage_Identify.BackColor = Color.LightGray;
            tabPage_TextDemo.BackColor = Color.LightGray;

            // Due to different Windows Mobile OS versions
            tabControl_Main.Left = 10;
            // Widths come from the screen working area rather than from InitializeComponent sizes;
            // a 240 pixel wide area gives a 220 pixel tab control and 200 pixel list boxes.
            tabControl_Main.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - 20;
            listBox_IOCommands.SelectedIndex = 0;
            listBox_IOCommands.Left = 10;
            listBox_IOCommands.Width = tabControl_Main.Width - 20;
            listBox_TELID.Left = 10;
            listBox_TELID.Width = tabControl_Main.Width - 20;
            // Runs before the tab control height is recomputed below, so it uses the height of 240
            // set in InitializeComponent and yields 85.
            listBox_TELID.Height = tabControl_Main.Height - 155;

            // Leaves room below the tabs for the progress bar and the status bar; for example a
            // 320 pixel working area with a 24 pixel status bar and an 8 pixel progress bar gives
            // 320 - 72 - 16 = 232.
            tabControl_Main.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height
                                    - (StatusBar_Main.Height * 3)
                                    - (progressBar.Height * 2);
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            progressBar.Left = 0;
            // Places the progress bar directly under the tab control, so this line has to follow
            // the height calculation above.
            progressBar.Top = tabControl_Main.Top + tabControl_Main.Height;
            progressBar.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            dataGrid_UID.Left = tabPage_Identify.Left + 5;
            // The grid width is the tab width minus the grid's own left offset and a 20 pixel
            // margin; the grid and text box heights below follow the new tab height.
            dataGrid_UID.Width = tabControl_Main.Width - (dataGrid_UID.Left + 20);
            dataGrid_UID.Height = tabControl_Main.Height - 100;
            // The four selected-UID labels sit 50 pixels above the bottom edge of the resized tab
            // control.
            label_SelUIDTitle.Top = tabControl_Main.Height - 50;
            label_SelUIDTitle2.Top = tabControl_Main.Height - 50;
            label_SelUID.Top = tabControl_Main.Height - 50;
            label_SelUID2.Top = tabControl_Main.Height - 50;
            Edit_TextDemo.Left = tabPage_TextDemo.Left + 5;
            Edit_TextDemo.Width = tabControl_Main.Width - (Edit_TextDemo.Left + 20);
            Edit_TextDemo.Height = tabControl_Main.Height - 160;
            // Right-aligns the Cancel buttons and the Length combo box with the right edge of the
            // text box or grid next to them, so these lines depend on the widths set just above.
            button_CancelText.Left = Edit_TextDemo.Width + Edit_TextDemo.Left - button_CancelText.Width;
            button_Cancel.Left = dataGrid_UID.Width + dataGrid_UID.Left - button_Cancel.Width;
            comboBox_Length.Left = Edit_TextDemo.Width + Edit_TextDemo.Left - comboBox_Length.Width;
            label_Length.Left = tabControl_Main.Left + tabControl_Main.Width - (tabControl_Main.Left + dataGrid_UID.Left) - label_Length.Width;
            label_From.Left = comboBox_From.Left + 2;

            // Runs after every control has its final size, because InitDataGrid sizes the
            // identifier column from the grid width.
            InitSettings_AndReader();

            #endregion
        }

        /// <summary>
        /// Init all settings once window has been started.
        /// </summary>
        private void InitSettings_AndReader()
        {
            #region DEMONSTRATION CREATION OF THE HANDHELD READER OBJECT

            // Refresh paints the status text before the setup below runs on the UI thread.
            StatusBar_Main.Text = "Loading...";
            Refresh();

            // Create object for reader communication
            Reader = new RFIDClass();
            // The reader object must exist before any setting is applied to it, and every handler
            // in this form uses this one instance.
            ClassSettings = new SaveSettings_VB.CSettings(true);

            #endregion

            #region DEMONSTRATION INITIALIZATION OF THE SERIAL PORT

            // Due to backward compatibility read first system again
            if (ClassSettings.GetSetting(AppTitle, NameSettings, "DriverSystemMask", 0) == 0)
            {
                // A stored system mask of 0, which is also the fallback passed to GetSetting,
                // selects the DEFAULT system set; so a session that ends with every system check
                // box cleared saves 0 and the next start uses DEFAULT.
                Reader.Set_DriverParameters(RFIDClass.DriverRFIDSystems.DEFAULT, (RFIDClass.DriverTimeOut)(ClassSettings.GetSetting(AppTitle, NameSettings, "DriverTimeOut", 0)));
            }
            else
            {
                Reader.Set_DriverParameters((RFIDClass.DriverRFIDSystems)(ClassSettings.GetSetting(AppTitle, NameSettings, "DriverSystemMask", 0)), (RFIDClass.DriverTimeOut)(ClassSettings.GetSetting(AppTitle, NameSettings, "DriverTimeOut", 0)));
            }
            // The timeout above is cast straight from the stored int to DriverTimeOut, matching
            // the int cast Dispose uses to save it; the anticollision flag is stored as a bool
            // with false as fallback.
            Reader.Set_AnticollisionMode(ClassSettings.GetSetting(AppTitle, NameSettings, "DriverAnticollisionMode", false));

            // Then port driver type 
            Reader.Set_PortName_PortType(ClassSettings.GetSetting(AppTitle, NameSettings, "PortName", ""), (RFIDClass.DriverPortType)(Convert.ToByte(ClassSettings.GetSetting(AppTitle, NameSettings, "PortType", 0))), true);

            // Get interface type 
            if (ClassSettings.GetSetting(AppTitle, NameSettings, "InterfaceType", 0) == 0)
            {
                // A stored interface type of 0 selects TYPE_1356kHz; any other value is cast to
                // DriverInterfaceType unchanged.
                Reader.Set_InterfaceType(RFIDClass.DriverInterfaceType.TYPE_1356kHz, true);
            }
            else
            {
                Reader.Set_InterfaceType((RFIDClass.DriverInterfaceType)(ClassSettings.GetSetting(AppTitle, NameSettings, "InterfaceType", 0)), true);
            }

            int i;
            // Max_Length and Max_From set how many entries the two byte-range combo boxes get;
            // Dispose saves them from the item counts so they survive a restart.
            int _Length = ClassSettings.GetSetting(AppTitle, NameSettings, "Max_Length", 0);
            int _From = ClassSettings.GetSetting(AppTitle, NameSettings, "Max_From", 0);
            int _GridRefresh = ClassSettings.GetSetting(AppTitle, NameSettings, "GridRefresh", 0);

            comboBox_Length.Items.Clear();
            comboBox_From.Items.Clear();
            try
            {
                // Assigning a value outside the control's 100 to 10000 range throws, so a missing
                // setting read back as 0 lands in the catch; a successful assignment fires
                // numericUpDown_GridRefresh_ValueChanged, which copies the value into
                // timer_ShowUID.Interval.
                numericUpDown_GridRefresh.Value = _GridRefresh;
            }
            catch
            {
                // 800 equals the control's starting value, and timer_ShowUID also starts at 800;
                // if the value does not change, no ValueChanged event fires and the two still
                // agree.
                numericUpDown_GridRefresh.Value = 800;
            }

            // Falls back to 112 entries when Max_Length is 0 or 1; with that fallback the Length
            // list runs from "1" to "112".
            if (_Length <= 1)
            {
                _Length = 112;
            }
            // From has its own bound: 0 falls back to 112, giving the list "0" to "112", which is
            // 113 entries.
            if (_From <= 0)
            {
                _From = 112;
            }

            // Length entries start at 1, so index k holds the text k + 1; index 4 therefore means
            // 5 bytes.
            for (i = 1; i <= _Length; i++)
            {
                comboBox_Length.Items.Add(Convert.ToString(i));
            }
            // From entries start at 0, so each index equals its text.
            for (i = 0; i <= _From; i++)
            {
                comboBox_From.Items.Add(Convert.ToString(i));
            }
            try
            {
                // Both assignments fire comboBox_From_SelectedIndexChanged, which both boxes
                // share; while Length has no selection its text may not parse and that handler's
                // empty catch drops the call, so the second assignment is the one that sends both
                // values to the reader.
                comboBox_From.SelectedIndex = ClassSettings.GetSetting(AppTitle, NameSettings, "From", 0);
                comboBox_Length.SelectedIndex = ClassSettings.GetSetting(AppTitle, NameSettings, "Length", 0); 
            }
            catch
            {
                // A stored index beyond the current list throws, so both boxes are reset together
                // even if From itself was valid; Length index 4 selects "5".
                comboBox_From.SelectedIndex = 0;
                comboBox_Length.SelectedIndex = 4;
            }
            try
            {
                // The text box limit follows the selected Length, so with "5" selected at most
                // five characters can be typed and written.
                Edit_TextDemo.MaxLength = Convert.ToInt32(comboBox_Length.Text);
            }
            catch (Exception)
            {
                // Reached only when the Length box has no text that parses as an integer.
                Edit_TextDemo.MaxLength = 112;
            }

            // Check box physical communication
            InitializeInterface(null);

            // Start timer to check connection
            timer_CheckReaderConnection.Enabled = true;

            #endregion

            #region DEMONSTRATION INITIALIZATION LOADING SETTINGS

            // Uncheck all possible menu entries
            UncheckMenues_COMSel();

            // GUI menuitem checkboxes for COM port select
            switch (Reader.Get_DriverPortName())
            {
                case "COM1:":
                    {
                        menuItem_COM1.Checked = true;
                        break;
                    }
                case "COM2:":
                    {
                        menuItem_COM2.Checked = true;
                        break;
                    }
                case "COM3:":
                    {
                        menuItem_COM3.Checked = true;
                        break;
                    }
                case "COM4:":
                    {
                        menuItem_COM4.Checked = true;
                        break;
                    }
                case "COM5:":
                    {
                        menuItem_COM5.Checked = true;
                        break;
                    }
                case "COM6:":
                    {
                        menuItem_COM6.Checked = true;
                        break;
                    }
                case "COM7:":
                    {
                        menuItem_COM7.Checked = true;
                        break;
                    }
                case "COM8:":
                    {
                        menuItem_COM8.Checked = true;
                        break;
                    }
                case "COM9:":
                    {
                        menuItem_COM9.Checked = true;
                        break;
                    }
                case "COM10:":
                    {
                        menuItem_COM10.Checked = true;
                        break;
                    }
                case "COM11:":
                    {
                        menuItem_COM11.Checked = true;
                        break;
                    }
                case "COM12:":
                    {
                        menuItem_COM12.Checked = true;
                        break;
                    }
                case "COM13:":
                    {
                        menuItem_COM13.Checked = true;
                        break;
                    }
                case "COM14:":
                    {
                        menuItem_COM14.Checked = true;
                        break;
                    }
            }

            // Maps the driver timeout back to its position among the items "10" to "500"; index 4
            // is the "50" entry paired with TIMEOUT_DEFAULT. Setting SelectedIndex raises
            // SelectedValueChanged, whose handler re-applies the same timeout with the current
            // mask, and a timeout with no case here leaves the selection as it was.
            switch (Reader.Get_DriverTimeout())
            {
                    #region SWITCH CASES TIMEOUT

                case RFIDClass.DriverTimeOut.TIMEOUT_10:
                    {
                        comboBox_timeOut.SelectedIndex = 0;
                        break;
                    }
                case RFIDClass.DriverTimeOut.TIMEOUT_20:
                    {
                        comboBox_timeOut.SelectedIndex = 1;
                        break;
                    }
                case RFIDClass.DriverTimeOut.TIMEOUT_30:
                    {
                        comboBox_timeOut.SelectedIndex = 2;
                        break;
                    }
                case RFIDClass.DriverTimeOut.TIMEOUT_40:
                    {
                        comboBox_timeOut.SelectedIndex = 3;
                        break;
                    }
                case RFIDClass.DriverTimeOut.TIMEOUT_DEFAULT:
                    {
                        comboBox_timeOut.SelectedIndex = 4;
                        break;
                    }
                case RFIDClass.DriverTimeOut.TIMEOUT_100:
                    {
                        comboBox_timeOut.SelectedIndex = 5;
                        break;
                    }
                case RFIDClass.DriverTimeOut.TIMEOUT_150:
                    {
                        comboBox_timeOut.SelectedIndex = 6;
                        break;
                    }
                case RFIDClass.DriverTimeOut.TIMEOUT_200:
                    {
                        comboBox_timeOut.SelectedIndex = 7;
                        break;
                    }
                case RFIDClass.DriverTimeOut.TIMEOUT_250:
                    {
                        comboBox_timeOut.SelectedIndex = 8;
                        break;
                    }
                case RFIDClass.DriverTimeOut.TIMEOUT_300:
                    {
                        comboBox_timeOut.SelectedIndex = 9;
                        break;
                    }
                case RFIDClass.DriverTimeOut.TIMEOUT_350:
                    {
                        comboBox_timeOut.SelectedIndex = 10;
                        break;
                    }
                case RFIDClass.DriverTimeOut.TIMEOUT_400:
                    {
                        comboBox_timeOut.SelectedIndex = 11;
                        break;
                    }
                case RFIDClass.DriverTimeOut.TIMEOUT_450:
                    {
                        comboBox_timeOut.SelectedIndex = 12;
                        break;
                    }
                case RFIDClass.DriverTimeOut.TIMEOUT_500:
                    {
                        comboBox_timeOut.SelectedIndex = 13;
                        break;
                    }

                    #endregion
            }

            // Each block copies one bit group of the system mask into its check box; every box
            // starts checked, so only groups missing from the mask change a box, and that change
            // fires a handler that clears a bit already clear, leaving the mask as it was.
            if ((Reader.Get_DriverSystemMask() & (RFIDClass.DriverRFIDSystems.GROUP_ISO15693)) != 0)
            {
                checkBox_ISO15693_Enable.Checked = true;
            }
            else
            {
                checkBox_ISO15693_Enable.Checked = false;
            }

            if ((Reader.Get_DriverSystemMask() & (RFIDClass.DriverRFIDSystems.GROUP_IIDL)) != 0)
            {
                checkBox_iIDL_Enable.Checked = true;
            }
            else
            {
                checkBox_iIDL_Enable.Checked = false;
            }

            if ((Reader.Get_DriverSystemMask() & (RFIDClass.DriverRFIDSystems.GROUP_IIDD)) != 0)
            {
                checkBox_iIDD_Enable.Checked = true;
            }
            else
            {
                checkBox_iIDD_Enable.Checked = false;
            }

            if ((Reader.Get_DriverSystemMask() & (RFIDClass.DriverRFIDSystems.GROUP_IIDG)) != 0)
            {
                checkBox_iIDG_Enable.Checked = true;
            }
            else
            {
                checkBox_iIDG_Enable.Checked = false;
            }

            if ((Reader.Get_DriverSystemMask() & (RFIDClass.DriverRFIDSystems.GROUP_64BITRO)) != 0)
            {
                checkBox_ARIO_Enable.Checked = true;
            }
            else
            {
                checkBox_ARIO_Enable.Checked = false;
            }

            if ((Reader.Get_DriverSystemMask() & (RFIDClass.DriverRFIDSystems.GROUP_ICODEUID)) != 0)
            {
                checkBox_ICodeUID_Enable.Checked = true;
            }
            else
            {
                checkBox_ICodeUID_Enable.Checked = false;
            }

            if ((Reader.Get_DriverSystemMask() & (RFIDClass.DriverRFIDSystems.GROUP_LEGICUID)) != 0)
            {
                checkBox_LegicUID_Enable.Checked = true;
            }
            else
            {
                checkBox_LegicUID_Enable.Checked = false;
            }

            if ((Reader.Get_DriverSystemMask() & (RFIDClass.DriverRFIDSystems.GROUP_ICODE1)) != 0)
            {
                checkBox_ICode1_Enable.Checked = true;
            }
            else
            {
                checkBox_ICode1_Enable.Checked = false;
            }

            if ((Reader.Get_DriverSystemMask() & (RFIDClass.DriverRFIDSystems.GROUP_MIFAREUL)) != 0)
            {
                checkBox_MifareUL_Enable.Checked = true;
            }
            else
            {
                checkBox_MifareUL_Enable.Checked = false;
            }

            #endregion

            #region DEMONSTRATION INITIALIZATION AFTER LOADING SETTINGS

            // Re-selects by text, matching the timeout's integer value against the item strings,
            // rather than by position as the switch above does.
            try
            {
                comboBox_timeOut.SelectedItem = Convert.ToString((int)Reader.Get_DriverTimeout());
            }
            catch (Exception)
            {
                // Default reset
                comboBox_timeOut.SelectedItem = RFIDClass.DriverTimeOut.TIMEOUT_DEFAULT;
            }

            // Brings the menu check mark in line with the anticollision flag loaded above.
            menuItem_Anticol.Checked = Reader.Get_AnticollisionMode();

            // InitDataGrid adds the columns to Table, so it runs exactly once; a second call would
            // try to add columns with the same names again.
            InitDataGrid();

            // Init priority menue
            CheckMenuThreadPriority();

            #endregion
        }

        #endregion

        //***************************************************************************
        #region SETTINGS FUNCTIONS

        /// <summary>
        /// Reads the priority of the running thread.
        /// </summary>
        /// <value>Priority of thread in case operation is not finished.</value>
        protected System.Threading.ThreadPriority CheckMenuThreadPriority()
        {
            #region SELECT FUNCTION TO SWITCH TO ANOTHER THREAD PRIORITY

            // Clearing first leaves exactly one priority item checked, because the five
            // comparisons below cover all five ThreadPriority values.
            UncheckMenues_Priority();

            if (Reader.Get_ThreadPriority() == System.Threading.ThreadPriority.Lowest)
            {
                menuItem_PrLowest.Checked = true;
            }
            if (Reader.Get_ThreadPriority() == System.Threading.ThreadPriority.BelowNormal)
            {
                menuItem_PrBelowNorm.Checked = true;
            }
            if (Reader.Get_ThreadPriority() == System.Threading.ThreadPriority.Normal)
            {
                menuItem_PrNorm.Checked = true;
            }
            if (Reader.Get_ThreadPriority() == System.Threading.ThreadPriority.AboveNormal)
            {
                menuItem_PrAboveNorm.Checked = true;
            }
            if (Reader.Get_ThreadPriority() == System.Threading.ThreadPriority.Highest)
            {
                menuItem_PrHighest.Checked = true;
            }

            #endregion

            // The call in InitSettings_AndReader ignores this return value; there the method only
            // serves to sync the menu with the reader.
            return Reader.Get_ThreadPriority();
        }

        /// <summary>
        /// Dispose whole window an all object and software running on the hand held Windows device.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Set at the start so IsCanceled reports true and the temperature and I/O loops stop
            // from here on.
            cancelread = true;

            // Reset progressbar timer and UID timer
            timer_Progress.Enabled = false;
            timer_ShowUID.Enabled = false;
            timer_CheckReaderConnection.Enabled = false;
            // The interface is closed on every call, including a later call where the save block
            // below is skipped.
            Reader.Reader_CloseInterface();

            // Only the first call saves; Form_Main_Closing calls Dispose(true) directly, and any
            // later call on the same form finds Disposing true and goes straight to releasing the
            // reader.
            if (Disposing == false)
            {
                // Save actual value...

                StatusBar_Main.Text = "Saving actual settings...";
                ClassSettings.SaveSetting(AppTitle, NameSettings, "PortName", Reader.Get_DriverPortName());
                ClassSettings.SaveSetting(AppTitle, NameSettings, "PortType", (int)Reader.Get_DriverPortType());
                ClassSettings.SaveSetting(AppTitle, NameSettings, "InterfaceType", (int)Reader.Get_DriverInterfaceType());
                ClassSettings.SaveSetting(AppTitle, NameSettings, "DriverTimeOut", (int)Reader.Get_DriverTimeout());
                ClassSettings.SaveSetting(AppTitle, NameSettings, "DriverSystemMask", (int)Reader.Get_DriverSystemMask());
                ClassSettings.SaveSetting(AppTitle, NameSettings, "DriverAnticollisionMode", Reader.Get_AnticollisionMode());
                // Indexes are saved, not texts; since a Length index is one less than its text,
                // index 4 stores a length of 5.
                ClassSettings.SaveSetting(AppTitle, NameSettings, "From", comboBox_From.SelectedIndex);
                ClassSettings.SaveSetting(AppTitle, NameSettings, "Length", comboBox_Length.SelectedIndex);
                ClassSettings.SaveSetting(AppTitle, NameSettings, "Max_Length", comboBox_Length.Items.Count);
                // From items start at 0 and Length items at 1, so Count - 1 and Count give back
                // exactly the _From and _Length bounds that InitSettings_AndReader used to build
                // the lists.
                ClassSettings.SaveSetting(AppTitle, NameSettings, "Max_From", comboBox_From.Items.Count - 1);
                ClassSettings.SaveSetting(AppTitle, NameSettings, "GridRefresh", Convert.ToInt32(numericUpDown_GridRefresh.Value));
                
                Class_CommonFunc.SuccessBeep();
                Refresh();
            }

            // Runs after the save block, because every saved reader value is read through the
            // reader's Get_ methods.
            Reader.Dispose();

            // Used for asynchronous dispose calls
            Disposing = true;

            // Lets the base Form release the controls created in InitializeComponent.
            base.Dispose(disposing);
        }
        
        #endregion

        //***************************************************************************
        #region WINDOWS FORM DESIGNER GENERATED CODE

        private void InitializeComponent()
        {
            StatusBar_Main = new System.Windows.Forms.StatusBar();
            mainMenu = new System.Windows.Forms.MainMenu();
            menuItem1 = new System.Windows.Forms.MenuItem();
            menuItem_About = new System.Windows.Forms.MenuItem();
            menuItem3 = new System.Windows.Forms.MenuItem();
            menuItem_COM1 = new System.Windows.Forms.MenuItem();
            menuItem_COM2 = new System.Windows.Forms.MenuItem();
            menuItem_COM3 = new System.Windows.Forms.MenuItem();
            menuItem_COM4 = new System.Windows.Forms.MenuItem();
            menuItem_COM5 = new System.Windows.Forms.MenuItem();
            menuItem_COM6 = new System.Windows.Forms.MenuItem();
            menuItem_COM7 = new System.Windows.Forms.MenuItem();
            menuItem_COM8 = new System.Windows.Forms.MenuItem();
            menuItem_COM9 = new System.Windows.Forms.MenuItem();
            menuItem_COM10 = new System.Windows.Forms.MenuItem();
            menuItem_COM11 = new System.Windows.Forms.MenuItem();
            menuItem_COM12 = new System.Windows.Forms.MenuItem();
            menuItem_COM13 = new System.Windows.Forms.MenuItem();
            menuItem_COM14 = new System.Windows.Forms.MenuItem();
            menuItem2 = new System.Windows.Forms.MenuItem();
            menuItem_Anticol = new System.Windows.Forms.MenuItem();
            menuItem4 = new System.Windows.Forms.MenuItem();
            menuItem_PrHighest = new System.Windows.Forms.MenuItem();
            menuItem_PrAboveNorm = new System.Windows.Forms.MenuItem();
            menuItem_PrNorm = new System.Windows.Forms.MenuItem();
            menuItem_PrBelowNorm = new System.Windows.Forms.MenuItem();
            menuItem_PrLowest = new System.Windows.Forms.MenuItem();
            tabControl_Main = new System.Windows.Forms.TabControl();
            tabPage_Identify = new System.Windows.Forms.TabPage();
            label_SelUID = new System.Windows.Forms.Label();
            button_Cancel = new System.Windows.Forms.Button();
            button_ReadTag = new System.Windows.Forms.Button();
            dataGrid_UID = new System.Windows.Forms.DataGrid();
            label_SelUIDTitle = new System.Windows.Forms.Label();
            tabPage_TextDemo = new System.Windows.Forms.TabPage();
            label_SelUID2 = new System.Windows.Forms.Label();
            label_SelUIDTitle2 = new System.Windows.Forms.Label();
            comboBox_Length = new System.Windows.Forms.ComboBox();
            comboBox_From = new System.Windows.Forms.ComboBox();
            label_Length = new System.Windows.Forms.Label();
            label_From = new System.Windows.Forms.Label();
            panel_ReadWrite = new System.Windows.Forms.Panel();
            Edit_TextDemo = new System.Windows.Forms.TextBox();
            button_WriteText = new System.Windows.Forms.Button();
            button_ReadText = new System.Windows.Forms.Button();
            button_CancelText = new System.Windows.Forms.Button();
            tabPage_Settings = new System.Windows.Forms.TabPage();
            label1 = new System.Windows.Forms.Label();
            numericUpDown_GridRefresh = new System.Windows.Forms.NumericUpDown();
            label_Timeout = new System.Windows.Forms.Label();
            panel_System = new System.Windows.Forms.Panel();
            checkBox_MifareUL_Enable = new System.Windows.Forms.CheckBox();
            checkBox_LegicUID_Enable = new System.Windows.Forms.CheckBox();
            checkBox_iIDL_Enable = new System.Windows.Forms.CheckBox();
            checkBox_ICodeUID_Enable = new System.Windows.Forms.CheckBox();
            checkBox_ARIO_Enable = new System.Windows.Forms.CheckBox();
            checkBox_iIDG_Enable = new System.Windows.Forms.CheckBox();
            checkBox_iIDD_Enable = new System.Windows.Forms.CheckBox();
            checkBox_ICode1_Enable = new System.Windows.Forms.CheckBox();
            checkBox_ISO15693_Enable = new System.Windows.Forms.CheckBox();
            comboBox_timeOut = new System.Windows.Forms.ComboBox();
            dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            progressBar = new System.Windows.Forms.ProgressBar();
            dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
            timer_Progress = new System.Windows.Forms.Timer();
            timer_CheckReaderConnection = new System.Windows.Forms.Timer();
            timer_ShowUID = new System.Windows.Forms.Timer();
            timer_ShowData = new System.Windows.Forms.Timer();
            timer_WriteProgress = new System.Windows.Forms.Timer();
            tabPage_Temp = new System.Windows.Forms.TabPage();
            label_Logistic = new System.Windows.Forms.Label();
            panel_Temp = new System.Windows.Forms.Panel();
            label_Temp = new System.Windows.Forms.Label();
            listBox_TELID = new System.Windows.Forms.ListBox();
            button_CancelTemp = new System.Windows.Forms.Button();
            button_GetTemp = new System.Windows.Forms.Button();
            Timer_GetTemp = new System.Windows.Forms.Timer();
            tabPage_IO = new System.Windows.Forms.TabPage();
            Label_IOResult = new System.Windows.Forms.Label();
            panel_IO = new System.Windows.Forms.Panel();
            checkBox_3 = new System.Windows.Forms.CheckBox();
            checkBox_2 = new System.Windows.Forms.CheckBox();
            checkBox_1 = new System.Windows.Forms.CheckBox();
            checkBox_0 = new System.Windows.Forms.CheckBox();
            listBox_IOCommands = new System.Windows.Forms.ListBox();
            button_CancelIO = new System.Windows.Forms.Button();
            button_ExecuteIO = new System.Windows.Forms.Button();
            Timer_IO = new System.Windows.Forms.Timer();

            // 
            // StatusBar_Main
            // 
            StatusBar_Main.Location = new System.Drawing.Point(0, 689);
            StatusBar_Main.Size = new System.Drawing.Size(234, 24);
            StatusBar_Main.Text = "Reader not initialized...";
            // 
            // mainMenu
            // 
            mainMenu.MenuItems.Add(menuItem1);
            mainMenu.MenuItems.Add(menuItem3);
            mainMenu.MenuItems.Add(menuItem2);
            // 
            // menuItem1
            // 
            menuItem1.MenuItems.Add(menuItem_About);
            menuItem1.Text = "Program";
            // 
            // menuItem_About
            // 
            menuItem_About.Text = "About";
            menuItem_About.Click += new System.EventHandler(menuItem_About_Click);
            // 
            // menuItem3
            // 
            menuItem3.MenuItems.Add(menuItem_COM1);
            menuItem3.MenuItems.Add(menuItem_COM2);
            menuItem3.MenuItems.Add(menuItem_COM3);
            menuItem3.MenuItems.Add(menuItem_COM4);
            menuItem3.MenuItems.Add(menuItem_COM5);
            menuItem3.MenuItems.Add(menuItem_COM6);
            menuItem3.MenuItems.Add(menuItem_COM7);
            menuItem3.MenuItems.Add(menuItem_COM8);
            menuItem3.MenuItems.Add(menuItem_COM9);
            menuItem3.MenuItems.Add(menuItem_COM10);
            menuItem3.MenuItems.Add(menuItem_COM11);
            menuItem3.MenuItems.Add(menuItem_COM12);
            menuItem3.MenuItems.Add(menuItem_COM13);
            menuItem3.MenuItems.Add(menuItem_COM14);
            menuItem3.Text = "Initialize Reader";
            // 
            // menuItem_COM1
            // 
            menuItem_COM1.Text = "COM1:";
            menuItem_COM1.Click += new System.EventHandler(menuItem_COMx_Click);
            // 
            // menuItem_COM2
            // 
            menuItem_COM2.Text = "COM2:";
            menuItem_COM2.Click += new System.EventHandler(menuItem_COMx_Click);
            // 
            // menuItem_COM3
            // 
            menuItem_COM3.Text = "COM3:";
            menuItem_COM3.Click += new System.EventHandler(menuItem_COMx_Click);
            // 
            // menuItem_COM4
            // 
            menuItem_COM4.Text = "COM4:";
            menuItem_COM4.Click += new System.EventHandler(menuItem_COMx_Click);
            // 
            // menuItem_COM5
            // 
            menuItem_COM5.Text = "COM5:";
            menuItem_COM5.Click += new System.EventHandler(menuItem_COMx_Click);
            // 
            // menuItem_COM6
            // 
            menuItem_COM6.Text = "COM6:";
            menuItem_COM6.Click += new System.EventHandler(menuItem_COMx_Click);
            // 
            // menuItem_COM7
            // 
            menuItem_COM7.Text = "COM7:";
            menuItem_COM7.Click += new System.EventHandler(menuItem_COMx_Click);
            // 
            // menuItem_COM8
            // 
            menuItem_COM8.Text = "COM8:";
            menuItem_COM8.Click += new System.EventHandler(menuItem_COMx_Click);
            // 
            // menuItem_COM9
            // 
            menuItem_COM9.Text = "COM9:";
            menuItem_COM9.Click += new System.EventHandler(menuItem_COMx_Click);
            // 
            // menuItem_COM10
            // 
            menuItem_COM10.Text = "COM10:";
            menuItem_COM10.Click += new System.EventHandler(menuItem_COMx_Click);
            // 
            // menuItem_COM11
            // 
            menuItem_COM11.Text = "COM11:";
            menuItem_COM11.Click += new System.EventHandler(menuItem_COMx_Click);
            // 
            // menuItem_COM12
            // 
            menuItem_COM12.Text = "COM12:";
            menuItem_COM12.Click += new System.EventHandler(menuItem_COMx_Click);
            // 
            // menuItem_COM13
            // 
            menuItem_COM13.Text = "COM13:";
            menuItem_COM13.Click += new System.EventHandler(menuItem_COMx_Click);
            // 
            // menuItem_COM14
            // 
            menuItem_COM14.Text = "COM14:";
            menuItem_COM14.Click += new System.EventHandler(menuItem_COMx_Click);
            // 
            // menuItem2
            // 
            menuItem2.MenuItems.Add(menuItem_Anticol);
            menuItem2.MenuItems.Add(menuItem4);
            menuItem2.Text = "Options";
            // 
            // menuItem_Anticol
            // 
            menuItem_Anticol.Text = "Enable Anticollision";
            menuItem_Anticol.Click += new System.EventHandler(menuItem_Anticol_Click);
            // 
            // menuItem4
            // 
            menuItem4.MenuItems.Add(menuItem_PrHighest);
            menuItem4.MenuItems.Add(menuItem_PrAboveNorm);
            menuItem4.MenuItems.Add(menuItem_PrNorm);
            menuItem4.MenuItems.Add(menuItem_PrBelowNorm);
            menuItem4.MenuItems.Add(menuItem_PrLowest);
            menuItem4.Text = "Set Thread Priority";
            // 
            // menuItem_PrHighest
            // 
            menuItem_PrHighest.Text = "Highest (Critical)";
            menuItem_PrHighest.Click += new System.EventHandler(menuItem_Priority_Click);
            // 
            // menuItem_PrAboveNorm
            // 
            menuItem_PrAboveNorm.Text = "Above Normal";
            menuItem_PrAboveNorm.Click += new System.EventHandler(menuItem_Priority_Click);
            // 
            // menuItem_PrNorm
            // 
            menuItem_PrNorm.Text = "Normal";
            menuItem_PrNorm.Click += new System.EventHandler(menuItem_Priority_Click);
            // 
            // menuItem_PrBelowNorm
            // 
            menuItem_PrBelowNorm.Text = "Below Normal";
            menuItem_PrBelowNorm.Click += new System.EventHandler(menuItem_Priority_Click);
            // 
            // menuItem_PrLowest
            // 
            menuItem_PrLowest.Text = "Lowest";
            menuItem_PrLowest.Click += new System.EventHandler(menuItem_Priority_Click);
            // 
            // tabControl_Main
            // 
            tabControl_Main.Controls.Add(tabPage_Identify);
            tabControl_Main.Controls.Add(tabPage_TextDemo);
            tabControl_Main.Controls.Add(tabPage_Temp);
            tabControl_Main.Controls.Add(tabPage_IO);
            tabControl_Main.Controls.Add(tabPage_Settings);
            tabControl_Main.Location = new System.Drawing.Point(0, 32);
            tabControl_Main.SelectedIndex = 0;
            tabControl_Main.Size = new System.Drawing.Size(232, 240);
            tabControl_Main.SelectedIndexChanged += new System.EventHandler(tabControl_Main_SelectedIndexChanged);
            // 
            // tabPage_Identify
            // 
            tabPage_Identify.Controls.Add(label_SelUID);
            tabPage_Identify.Controls.Add(button_Cancel);
            tabPage_Identify.Controls.Add(button_ReadTag);
            tabPage_Identify.Controls.Add(dataGrid_UID);
            tabPage_Identify.Controls.Add(label_SelUIDTitle);
            tabPage_Identify.Location = new System.Drawing.Point(4, 22);
            tabPage_Identify.Size = new System.Drawing.Size(224, 214);
            tabPage_Identify.Text = "Identify";
            // 
            // label_SelUID
            // 
            label_SelUID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular);
            label_SelUID.ForeColor = System.Drawing.Color.Blue;
            label_SelUID.Location = new System.Drawing.Point(88, 136);
            label_SelUID.Size = new System.Drawing.Size(152, 16);
            label_SelUID.Text = "none";
            // 
            // button_Cancel
            // 
            button_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            button_Cancel.Location = new System.Drawing.Point(144, 8);
            button_Cancel.Size = new System.Drawing.Size(56, 32);
            button_Cancel.Text = "Cancel";
            button_Cancel.Click += new System.EventHandler(button_Cancel_Click);
            // 
            // button_ReadTag
            // 
            button_ReadTag.Location = new System.Drawing.Point(8, 8);
            button_ReadTag.Size = new System.Drawing.Size(128, 32);
            button_ReadTag.Text = "Read Identifier";
            button_ReadTag.Click += new System.EventHandler(button_ReadTag_Click);
            // 
            // dataGrid_UID
            // 
            dataGrid_UID.HeaderForeColor = System.Drawing.Color.Blue;
            dataGrid_UID.Location = new System.Drawing.Point(8, 48);
            dataGrid_UID.SelectionBackColor = System.Drawing.SystemColors.Desktop;
            dataGrid_UID.Size = new System.Drawing.Size(192, 72);
            dataGrid_UID.Click += new System.EventHandler(dataGrid_UID_Click);
            // 
            // label_SelUIDTitle
            // 
            label_SelUIDTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular);
            label_SelUIDTitle.Location = new System.Drawing.Point(8, 136);
            label_SelUIDTitle.Size = new System.Drawing.Size(84, 20);
            label_SelUIDTitle.Text = "Selected UID:";
            // 
            // tabPage_TextDemo
            // 
            tabPage_TextDemo.Controls.Add(label_SelUID2);
            tabPage_TextDemo.Controls.Add(label_SelUIDTitle2);
            tabPage_TextDemo.Controls.Add(comboBox_Length);
            tabPage_TextDemo.Controls.Add(comboBox_From);
            tabPage_TextDemo.Controls.Add(label_Length);
            tabPage_TextDemo.Controls.Add(label_From);
            tabPage_TextDemo.Controls.Add(panel_ReadWrite);
            tabPage_TextDemo.Controls.Add(Edit_TextDemo);
            tabPage_TextDemo.Controls.Add(button_WriteText);
            tabPage_TextDemo.Controls.Add(button_ReadText);
            tabPage_TextDemo.Controls.Add(button_CancelText);
            tabPage_TextDemo.Location = new System.Drawing.Point(4, 22);
            tabPage_TextDemo.Size = new System.Drawing.Size(224, 214);
            tabPage_TextDemo.Text = "Textdemo";
            // 
            // label_SelUID2
            // 
            label_SelUID2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular);
            label_SelUID2.ForeColor = System.Drawing.Color.Blue;
            label_SelUID2.Location = new System.Drawing.Point(88, 168);
            label_SelUID2.Size = new System.Drawing.Size(152, 16);
            label_SelUID2.Text = "none";
            // 
            // label_SelUIDTitle2
            // 
            label_SelUIDTitle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular);
            label_SelUIDTitle2.Location = new System.Drawing.Point(8, 168);
            label_SelUIDTitle2.Size = new System.Drawing.Size(84, 20);
            label_SelUIDTitle2.Text = "Selected UID:";
            // 
            // comboBox_Length
            // 
            comboBox_Length.Items.Add("0");
            comboBox_Length.Items.Add("4");
            comboBox_Length.Items.Add("8");
            comboBox_Length.Items.Add("12");
            comboBox_Length.Items.Add("16");
            comboBox_Length.Items.Add("20");
            comboBox_Length.Items.Add("24");
            comboBox_Length.Items.Add("28");
            comboBox_Length.Items.Add("32");
            comboBox_Length.Items.Add("36");
            comboBox_Length.Items.Add("40");
            comboBox_Length.Items.Add("44");
            comboBox_Length.Items.Add("48");
            comboBox_Length.Items.Add("52");
            comboBox_Length.Items.Add("56");
            comboBox_Length.Items.Add("60");
            comboBox_Length.Items.Add("64");
            comboBox_Length.Items.Add("68");
            comboBox_Length.Items.Add("72");
            comboBox_Length.Items.Add("76");
            comboBox_Length.Items.Add("80");
            comboBox_Length.Items.Add("84");
            comboBox_Length.Items.Add("88");
            comboBox_Length.Items.Add("92");
            comboBox_Length.Items.Add("96");
            comboBox_Length.Items.Add("100");
            comboBox_Length.Items.Add("104");
            comboBox_Length.Items.Add("108");
            comboBox_Length.Items.Add("112");
            comboBox_Length.Items.Add("116");
            comboBox_Length.Items.Add("120");
            comboBox_Length.Items.Add("124");
            comboBox_Length.Items.Add("128");
            comboBox_Length.Items.Add("132");
            comboBox_Length.Items.Add("136");
            comboBox_Length.Items.Add("140");
            comboBox_Length.Items.Add("144");
            comboBox_Length.Items.Add("148");
            comboBox_Length.Items.Add("152");
            comboBox_Length.Items.Add("156");
            comboBox_Length.Items.Add("160");
            comboBox_Length.Location = new System.Drawing.Point(112, 80);
            comboBox_Length.Size = new System.Drawing.Size(88, 21);
            comboBox_Length.SelectedIndexChanged += new System.EventHandler(comboBox_From_SelectedIndexChanged);
            // 
            // comboBox_From
            // 
            comboBox_From.Items.Add("0");
            comboBox_From.Items.Add("4");
            comboBox_From.Items.Add("8");
            comboBox_From.Items.Add("12");
            comboBox_From.Items.Add("16");
            comboBox_From.Items.Add("20");
            comboBox_From.Items.Add("24");
            comboBox_From.Items.Add("28");
            comboBox_From.Items.Add("32");
            comboBox_From.Items.Add("36");
            comboBox_From.Items.Add("40");
            comboBox_From.Items.Add("44");
            comboBox_From.Items.Add("48");
            comboBox_From.Items.Add("52");
            comboBox_From.Items.Add("56");
            comboBox_From.Items.Add("60");
            comboBox_From.Items.Add("64");
            comboBox_From.Items.Add("68");
            comboBox_From.Items.Add("72");
            comboBox_From.Items.Add("76");
            comboBox_From.Items.Add("80");
            comboBox_From.Items.Add("84");
            comboBox_From.Items.Add("88");
            comboBox_From.Items.Add("92");
            comboBox_From.Items.Add("96");
            comboBox_From.Items.Add("100");
            comboBox_From.Items.Add("104");
            comboBox_From.Items.Add("108");
            comboBox_From.Items.Add("112");
            comboBox_From.Items.Add("116");
            comboBox_From.Items.Add("120");
            comboBox_From.Items.Add("124");
            comboBox_From.Items.Add("128");
            comboBox_From.Items.Add("132");
            comboBox_From.Items.Add("136");
            comboBox_From.Items.Add("140");
            comboBox_From.Items.Add("144");
            comboBox_From.Items.Add("148");
            comboBox_From.Items.Add("152");
            comboBox_From.Items.Add("156");
            comboBox_From.Items.Add("160");
            comboBox_From.Location = new System.Drawing.Point(9, 80);
            comboBox_From.Size = new System.Drawing.Size(88, 21);
            comboBox_From.SelectedIndexChanged += new System.EventHandler(comboBox_From_SelectedIndexChanged);
            // 
            // label_Length
            // 
            label_Length.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular);
            label_Length.Location = new System.Drawing.Point(112, 64);
            label_Length.Size = new System.Drawing.Size(88, 20);
            label_Length.Text = "Length (byte):";
            // 
            // label_From
            // 
            label_From.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular);
            label_From.Location = new System.Drawing.Point(9, 64);
            label_From.Size = new System.Drawing.Size(80, 20);
            label_From.Text = "From (byte):";
            // 
            // panel_ReadWrite
            // 
            panel_ReadWrite.Location = new System.Drawing.Point(115, 8);
            panel_ReadWrite.Size = new System.Drawing.Size(23, 48);
            // 
            // Edit_TextDemo
            // 
            Edit_TextDemo.AcceptsReturn = true;
            Edit_TextDemo.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            Edit_TextDemo.Location = new System.Drawing.Point(8, 104);
            Edit_TextDemo.MaxLength = 64;
            Edit_TextDemo.Multiline = true;
            Edit_TextDemo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            Edit_TextDemo.Size = new System.Drawing.Size(192, 56);
            Edit_TextDemo.Text = "";
            // 
            // button_WriteText
            // 
            button_WriteText.Location = new System.Drawing.Point(8, 8);
            button_WriteText.Size = new System.Drawing.Size(101, 24);
            button_WriteText.Text = "Write Text";
            button_WriteText.Click += new System.EventHandler(button_WriteText_Click);
            // 
            // button_ReadText
            // 
            button_ReadText.Location = new System.Drawing.Point(8, 32);
            button_ReadText.Size = new System.Drawing.Size(101, 24);
            button_ReadText.Text = "Read Text";
            button_ReadText.Click += new System.EventHandler(button_ReadText_Click);
            // 
            // button_CancelText
            // 
            button_CancelText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            button_CancelText.Location = new System.Drawing.Point(144, 8);
            button_CancelText.Size = new System.Drawing.Size(56, 48);
            button_CancelText.Text = "Cancel";
            button_CancelText.Click += new System.EventHandler(button_CancelText_Click);
            // 
            // tabPage_Settings
            // 
            tabPage_Settings.Controls.Add(label1);
            tabPage_Settings.Controls.Add(numericUpDown_GridRefresh);
            tabPage_Settings.Controls.Add(label_Timeout);
            tabPage_Settings.Controls.Add(panel_System);
            tabPage_Settings.Controls.Add(comboBox_timeOut);
            tabPage_Settings.Location = new System.Drawing.Point(4, 22);
            tabPage_Settings.Size = new System.Drawing.Size(224, 214);
            tabPage_Settings.Text = "Settings";
            tabPage_Settings.EnabledChanged += new System.EventHandler(tabPage_Settings_EnabledChanged);
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(8, 192);
            label1.Size = new System.Drawing.Size(104, 16);
            label1.Text = "Grid Refresh (ms):";
            // 
            // numericUpDown_GridRefresh
            // 
            numericUpDown_GridRefresh.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            numericUpDown_GridRefresh.Location = new System.Drawing.Point(112, 192);
            numericUpDown_GridRefresh.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            numericUpDown_GridRefresh.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            numericUpDown_GridRefresh.ReadOnly = true;
            numericUpDown_GridRefresh.Size = new System.Drawing.Size(80, 20);
            numericUpDown_GridRefresh.Value = new decimal(new int[] { 800, 0, 0, 0 });
            numericUpDown_GridRefresh.ValueChanged += new System.EventHandler(numericUpDown_GridRefresh_ValueChanged);
            // 
            // label_Timeout
            // 
            label_Timeout.Location = new System.Drawing.Point(8, 168);
            label_Timeout.Size = new System.Drawing.Size(96, 16);
            label_Timeout.Text = "RF-Timeout (ms):";
            // 
            // panel_System
            // 
            panel_System.Controls.Add(checkBox_MifareUL_Enable);
            panel_System.Controls.Add(checkBox_LegicUID_Enable);
            panel_System.Controls.Add(checkBox_iIDL_Enable);
            panel_System.Controls.Add(checkBox_ICodeUID_Enable);
            panel_System.Controls.Add(checkBox_ARIO_Enable);
            panel_System.Controls.Add(checkBox_iIDG_Enable);
            panel_System.Controls.Add(checkBox_iIDD_Enable);
            panel_System.Controls.Add(checkBox_ICode1_Enable);
            panel_System.Controls.Add(checkBox_ISO15693_Enable);
            panel_System.Location = new System.Drawing.Point(8, 8);
            panel_System.Size = new System.Drawing.Size(192, 152);
            // 
            // checkBox_MifareUL_Enable
            // 
            checkBox_MifareUL_Enable.Checked = true;
            checkBox_MifareUL_Enable.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBox_MifareUL_Enable.Location = new System.Drawing.Point(8, 136);
            checkBox_MifareUL_Enable.Size = new System.Drawing.Size(176, 16);
            checkBox_MifareUL_Enable.Text = "Mifare Ultralight";
            checkBox_MifareUL_Enable.CheckStateChanged += new System.EventHandler(checkBox_MifareUL_Enable_CheckStateChanged);
            // 
            // checkBox_LegicUID_Enable
            // 
            checkBox_LegicUID_Enable.Checked = true;
            checkBox_LegicUID_Enable.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBox_LegicUID_Enable.Location = new System.Drawing.Point(8, 104);
            checkBox_LegicUID_Enable.Size = new System.Drawing.Size(176, 16);
            checkBox_LegicUID_Enable.Text = "Legic Prime UID";
            checkBox_LegicUID_Enable.CheckStateChanged += new System.EventHandler(checkBox_LegicUID_Enable_CheckStateChanged);
            // 
            // checkBox_iIDL_Enable
            // 
            checkBox_iIDL_Enable.Checked = true;
            checkBox_iIDL_Enable.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBox_iIDL_Enable.Location = new System.Drawing.Point(8, 24);
            checkBox_iIDL_Enable.Size = new System.Drawing.Size(176, 16);
            checkBox_iIDL_Enable.Text = "iID-L / TITAN system";
            checkBox_iIDL_Enable.CheckStateChanged += new System.EventHandler(checkBox_iIDL_Enable_CheckStateChanged);
            // 
            // checkBox_ICodeUID_Enable
            // 
            checkBox_ICodeUID_Enable.Checked = true;
            checkBox_ICodeUID_Enable.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBox_ICodeUID_Enable.Location = new System.Drawing.Point(8, 88);
            checkBox_ICodeUID_Enable.Size = new System.Drawing.Size(176, 16);
            checkBox_ICodeUID_Enable.Text = "I-Code UID";
            checkBox_ICodeUID_Enable.CheckStateChanged += new System.EventHandler(checkBox_ICodeUID_Enable_CheckStateChanged);
            // 
            // checkBox_ARIO_Enable
            // 
            checkBox_ARIO_Enable.Checked = true;
            checkBox_ARIO_Enable.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBox_ARIO_Enable.Location = new System.Drawing.Point(8, 72);
            checkBox_ARIO_Enable.Size = new System.Drawing.Size(176, 16);
            checkBox_ARIO_Enable.Text = "ARIO ReadOnly / FDX-B";
            checkBox_ARIO_Enable.CheckStateChanged += new System.EventHandler(checkBox_ARIO_Enabled_CheckStateChanged);
            // 
            // checkBox_iIDG_Enable
            // 
            checkBox_iIDG_Enable.Checked = true;
            checkBox_iIDG_Enable.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBox_iIDG_Enable.Location = new System.Drawing.Point(8, 56);
            checkBox_iIDG_Enable.Size = new System.Drawing.Size(176, 16);
            checkBox_iIDG_Enable.Text = "iID-G system";
            checkBox_iIDG_Enable.CheckStateChanged += new System.EventHandler(checkBox_iIDG_Enabled_CheckStateChanged);
            // 
            // checkBox_iIDD_Enable
            // 
            checkBox_iIDD_Enable.Checked = true;
            checkBox_iIDD_Enable.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBox_iIDD_Enable.Location = new System.Drawing.Point(8, 40);
            checkBox_iIDD_Enable.Size = new System.Drawing.Size(176, 16);
            checkBox_iIDD_Enable.Text = "iID-D / PSK1,2 system";
            checkBox_iIDD_Enable.CheckStateChanged += new System.EventHandler(checkBox_iIDD_Enabled_CheckStateChanged);
            // 
            // checkBox_ICode1_Enable
            // 
            checkBox_ICode1_Enable.Checked = true;
            checkBox_ICode1_Enable.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBox_ICode1_Enable.Location = new System.Drawing.Point(8, 120);
            checkBox_ICode1_Enable.Size = new System.Drawing.Size(176, 16);
            checkBox_ICode1_Enable.Text = "I-Code 1";
            checkBox_ICode1_Enable.CheckStateChanged += new System.EventHandler(checkBox_ICode1_Enable_CheckStateChanged);
            // 
            // checkBox_ISO15693_Enable
            // 
            checkBox_ISO15693_Enable.Checked = true;
            checkBox_ISO15693_Enable.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBox_ISO15693_Enable.Location = new System.Drawing.Point(8, 8);
            checkBox_ISO15693_Enable.Size = new System.Drawing.Size(176, 16);
            checkBox_ISO15693_Enable.Text = "ISO15693 / UNIQUE system";
            checkBox_ISO15693_Enable.CheckStateChanged += new System.EventHandler(checkBox_ISO15693_Enable_CheckStateChanged);
            // 
            // comboBox_timeOut
            // 
            comboBox_timeOut.Items.Add("10");
            comboBox_timeOut.Items.Add("20");
            comboBox_timeOut.Items.Add("30");
            comboBox_timeOut.Items.Add("40");
            comboBox_timeOut.Items.Add("50");
            comboBox_timeOut.Items.Add("100");
            comboBox_timeOut.Items.Add("150");
            comboBox_timeOut.Items.Add("200");
            comboBox_timeOut.Items.Add("250");
            comboBox_timeOut.Items.Add("300");
            comboBox_timeOut.Items.Add("350");
            comboBox_timeOut.Items.Add("400");
            comboBox_timeOut.Items.Add("450");
            comboBox_timeOut.Items.Add("500");
            comboBox_timeOut.Location = new System.Drawing.Point(112, 168);
            comboBox_timeOut.Size = new System.Drawing.Size(80, 21);
            comboBox_timeOut.SelectedValueChanged += new System.EventHandler(comboBox_timeOut_SelectedValueChanged);
            // 
            // dataGridTextBoxColumn4
            // 
            dataGridTextBoxColumn4.NullText = "(null)";
            // 
            // progressBar
            // 
            progressBar.Location = new System.Drawing.Point(0, 296);
            progressBar.Maximum = 10;
            progressBar.Size = new System.Drawing.Size(232, 8);
            // 
            // dataGridTextBoxColumn1
            // 
            dataGridTextBoxColumn1.NullText = "(null)";
            // 
            // dataGridTextBoxColumn2
            // 
            dataGridTextBoxColumn2.NullText = "(null)";
            // 
            // dataGridTextBoxColumn3
            // 
            dataGridTextBoxColumn3.NullText = "(null)";
            // 
            // dataGridTextBoxColumn5
            // 
            dataGridTextBoxColumn5.NullText = "(null)";
            // 
            // dataGridTextBoxColumn6
            // 
            dataGridTextBoxColumn6.NullText = "(null)";
            // 
            // timer_Progress
            // 
            timer_Progress.Interval = 500;
            timer_Progress.Tick += new System.EventHandler(timer_Progress_Tick);
            // 
            // timer_CheckReaderConnection
            // 
            timer_CheckReaderConnection.Interval = 1000;
            timer_CheckReaderConnection.Tick += new System.EventHandler(timer_CheckReaderConnection_Tick);
            // 
            // timer_ShowUID
            // 
            timer_ShowUID.Interval = 800;
            timer_ShowUID.Tick += new System.EventHandler(timer_ShowUID_Tick);
            // 
            // timer_ShowData
            // 
            timer_ShowData.Interval = 150;
            timer_ShowData.Tick += new System.EventHandler(timer_ShowData_Tick);
            // 
            // timer_WriteProgress
            // 
            timer_WriteProgress.Tick += new System.EventHandler(timer_WriteProgress_Tick);
            // 
            // tabPage_Temp
            // 
            tabPage_Temp.Controls.Add(label_Logistic);
            tabPage_Temp.Controls.Add(panel_Temp);
            tabPage_Temp.Controls.Add(listBox_TELID);
            tabPage_Temp.Controls.Add(button_CancelTemp);
            tabPage_Temp.Controls.Add(button_GetTemp);
            tabPage_Temp.Location = new System.Drawing.Point(4, 22);
            tabPage_Temp.Size = new System.Drawing.Size(224, 214);
            tabPage_Temp.Text = "TELID Temperature";
            // 
            // label_Logistic
            // 
            label_Logistic.Location = new System.Drawing.Point(16, 120);
            label_Logistic.Size = new System.Drawing.Size(80, 16);
            label_Logistic.Text = "Protocol:";
            // 
            // panel_Temp
            // 
            panel_Temp.Controls.Add(label_Temp);
            panel_Temp.Location = new System.Drawing.Point(16, 64);
            panel_Temp.Size = new System.Drawing.Size(176, 48);
            // 
            // label_Temp
            // 
            label_Temp.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular);
            label_Temp.Location = new System.Drawing.Point(8, 8);
            label_Temp.Size = new System.Drawing.Size(160, 32);
            label_Temp.Text = "--- °C";
            label_Temp.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // listBox_TELID
            // 
            listBox_TELID.Location = new System.Drawing.Point(16, 136);
            listBox_TELID.Size = new System.Drawing.Size(192, 41);
            // 
            // button_CancelTemp
            // 
            button_CancelTemp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            button_CancelTemp.Location = new System.Drawing.Point(152, 16);
            button_CancelTemp.Size = new System.Drawing.Size(56, 32);
            button_CancelTemp.Text = "Cancel";
            button_CancelTemp.Click += new System.EventHandler(button_CancelTemp_Click_1);
            // 
            // button_GetTemp
            // 
            button_GetTemp.Location = new System.Drawing.Point(16, 16);
            button_GetTemp.Size = new System.Drawing.Size(128, 32);
            button_GetTemp.Text = "Read Temperature";
            button_GetTemp.Click += new System.EventHandler(button_GetTemp_Click_1);
            // 
            // Timer_GetTemp
            // 
            Timer_GetTemp.Interval = 500;
            Timer_GetTemp.Tick += new System.EventHandler(Timer_GetTemp_Tick_1);
            // 
            // tabPage_IO
            // 
            tabPage_IO.Controls.Add(Label_IOResult);
            tabPage_IO.Controls.Add(panel_IO);
            tabPage_IO.Controls.Add(checkBox_3);
            tabPage_IO.Controls.Add(checkBox_2);
            tabPage_IO.Controls.Add(checkBox_1);
            tabPage_IO.Controls.Add(checkBox_0);
            tabPage_IO.Controls.Add(listBox_IOCommands);
            tabPage_IO.Controls.Add(button_CancelIO);
            tabPage_IO.Controls.Add(button_ExecuteIO);
            tabPage_IO.Location = new System.Drawing.Point(4, 22);
            tabPage_IO.Size = new System.Drawing.Size(224, 214);
            tabPage_IO.Text = "I/O";
            // 
            // Label_IOResult
            // 
            Label_IOResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular);
            Label_IOResult.Location = new System.Drawing.Point(16, 182);
            Label_IOResult.Size = new System.Drawing.Size(192, 16);
            Label_IOResult.Text = "Result of I/O operation:";
            // 
            // panel_IO
            // 
            panel_IO.Location = new System.Drawing.Point(107, 96);
            panel_IO.Size = new System.Drawing.Size(16, 16);
            // 
            // checkBox_3
            // 
            checkBox_3.Location = new System.Drawing.Point(120, 152);
            checkBox_3.Size = new System.Drawing.Size(72, 24);
            checkBox_3.Text = "IN 3";
            // 
            // checkBox_2
            // 
            checkBox_2.Location = new System.Drawing.Point(120, 128);
            checkBox_2.Size = new System.Drawing.Size(72, 24);
            checkBox_2.Text = "IN 2";
            // 
            // checkBox_1
            // 
            checkBox_1.Location = new System.Drawing.Point(16, 152);
            checkBox_1.Size = new System.Drawing.Size(80, 24);
            checkBox_1.Text = "IN/OUT 1";
            // 
            // checkBox_0
            // 
            checkBox_0.Location = new System.Drawing.Point(16, 128);
            checkBox_0.Size = new System.Drawing.Size(80, 24);
            checkBox_0.Text = "IN/OUT 0";
            // 
            // listBox_IOCommands
            // 
            listBox_IOCommands.Items.Add("TELID2IO_READ_IN4");
            listBox_IOCommands.Items.Add("iID-L_READ_IN2");
            listBox_IOCommands.Items.Add("TELID2IO_SET_OUT2");
            listBox_IOCommands.Items.Add("iID-L_SET_OUT2");
            listBox_IOCommands.Location = new System.Drawing.Point(16, 16);
            listBox_IOCommands.Size = new System.Drawing.Size(192, 67);
            // 
            // button_CancelIO
            // 
            button_CancelIO.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            button_CancelIO.Location = new System.Drawing.Point(136, 88);
            button_CancelIO.Size = new System.Drawing.Size(64, 32);
            button_CancelIO.Text = "Cancel";
            button_CancelIO.Click += new System.EventHandler(button_CancelIO_Click);
            // 
            // button_ExecuteIO
            // 
            button_ExecuteIO.Location = new System.Drawing.Point(16, 88);
            button_ExecuteIO.Size = new System.Drawing.Size(80, 32);
            button_ExecuteIO.Text = "Execute";
            button_ExecuteIO.Click += new System.EventHandler(button_ExecuteIO_Click);
            // 
            // Timer_IO
            // 
            Timer_IO.Interval = 50;
            Timer_IO.Tick += new System.EventHandler(Timer_IO_Tick);
            // 
            // Sample_iIDdriver
            // 
            ClientSize = new System.Drawing.Size(234, 713);
            Controls.Add(progressBar);
            Controls.Add(StatusBar_Main);
            Controls.Add(tabControl_Main);
            Menu = mainMenu;
            MinimizeBox = false;
            Text = "Sample application iID(R)3000 PRO driver engine";
            Closing += new System.ComponentModel.CancelEventHandler(Form_Main_Closing);
        }

        #endregion

        //***************************************************************************
        #region MAIN ENTRY JUST FOR .EXE SAMPLE APPLICATION DEBUG PURPOSES

        // Main entry point for "CALTATRA iID(R)3000 PRO demo sample application" application
        static void Main()
        {
            // Runs the message loop until the form closes; all reader polling in this form happens
            // on this UI thread through Windows Forms timers.
            System.Windows.Forms.Application.Run(new Form_Main());
        }

        #endregion

        //***************************************************************************
        #region PRIVATE FUNCTIONS

        /// <summary>
        /// Initialize COM bus.
        /// </summary>
        /// <param name="sender">Sender for initialization (menuitem or null).</param>
        private void InitializeInterface(object sender)
        {
            // The first call, made from InitSettings_AndReader with a null sender, opens the
            // interface with the stored settings and shows no dialog; every later call comes from
            // a COM menu item and goes through Form_Settings.
            if (startup_status == true)
            {
                // Init reader interface
                Reader.Reader_OpenInterface(Reader.Get_DriverInterfaceType(), Reader.Get_DriverPortType(), Reader.Get_DriverPortName());
                // From now on every call takes the dialog path below.
                startup_status = false;
            }
            else
            {
                // The dialog gets this form through SetMainForm and starts from the reader's
                // current port and interface types.
                Form_Settings f_settings = new Form_Settings();
                f_settings.SetMainForm(this);
                f_settings.Set_PortType(Reader.Get_DriverPortType());
                f_settings.Set_InterfaceType(Reader.Get_DriverInterfaceType());
                f_settings.WindowState = System.Windows.Forms.FormWindowState.Maximized;

                // ShowDialog blocks until the dialog closes, so SettingsDlgState is read only
                // after the user has finished with it.
                f_settings.ShowDialog();

                // Only a confirmed dialog changes the connection: the running thread is stopped
                // and the interface closed before it is reopened with the dialog's types and the
                // clicked item's text, such as "COM3:", as port name.
                if (SettingsDlgState == true)
                {
                    // Uncheck all possible menu entries
                    UncheckMenues_COMSel();

                    // First stop reader
                    Reader.Stop_Running_Thread();
                    Reader.Reader_CloseInterface();

                    #region INIT PHYSICAL COMMUNICATION LINK

                    // The dialog is disposed only after its Get_IntType and Get_PortType values
                    // have been read.
                    Reader.Reader_OpenInterface(f_settings.Get_IntType(), f_settings.Get_PortType(), (sender as MenuItem).Text);
                    f_settings.Dispose();

                    // Refresh window information
                    Refresh();

                    #endregion
                }
                else
                {
                    // A cancelled dialog changes nothing: the COM check marks stay as they were
                    // and the return skips the check below.
                    f_settings.Dispose();
                    Refresh();
                    return;
                }
            }

            // The sender is null only on the start-up call; there the check marks are set
            // afterwards from Get_DriverPortName instead.
            if (sender != null)
            {
                (sender as MenuItem).Checked = true;
            }
        }

        /// <summary>
        /// Cancel all reading and stop progress bars.
        /// </summary>
        private void button_Cancel_Click(object sender, System.EventArgs e)
        {
            // Stops the scan thread and the two timers that button_ReadTag_Click started, then
            // resets the bar.
            Reader.Stop_Running_Thread();

            timer_Progress.Enabled = false;
            timer_ShowUID.Enabled = false;

            progressBar.Value = 0;
            // A last FillDataTable call moves identifiers gathered since the previous
            // timer_ShowUID tick into the grid, because that timer no longer runs.
            FillDataTable(Reader.Get_Data());
        }

        /// <summary>
        /// Stop all communication when switch from tab to tab page.
        /// </summary>
        private void tabControl_Main_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A tab change stops the reader thread and six timers, leaving only the connection
            // timer running; cancelread is not touched, but the temperature and I/O loops stop
            // anyway because their timers are disabled here.
            Reader.Stop_Running_Thread();
            timer_Progress.Enabled = false;
            timer_ShowUID.Enabled = false;
            timer_WriteProgress.Enabled = false;
            timer_ShowData.Enabled = false;
            Timer_GetTemp.Enabled = false;
            Timer_IO.Enabled = false;

            // The next operation on any tab starts the bar from 0.
            progressBar.Value = 0;

            // Clears the read/write blink indicator on the text tab, which the stopped timers
            // would otherwise leave red or green.
            panel_ReadWrite.BackColor = tabPage_TextDemo.BackColor;
        }

        /// <summary>
        /// Close window.
        /// </summary>
        private void Form_Main_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            cancelread = true;
            // Disposes from within the Closing event; the Disposing guard keeps any later Dispose
            // call from saving the settings a second time.
            Dispose(true);
        }

        #endregion

        //***************************************************************************
        // Tag identifier demonstration
        #region CASE TAG IDENTIFIER

        /// <summary>
        /// Read TELID tag data area.
        /// </summary>
        private void button_ReadTag_Click(object sender, System.EventArgs e)
        {
            // The labels and the table are reset only when the scan thread really started; the
            // timers are enabled either way, and timer_Progress turns itself off on its first tick
            // once Get_Active_Thread reports TYPE_NONE.
            if (Reader.Start_Thread(RFIDClass.DriverThreadType.TYPE_SCAN_TAG, Reader.Get_ThreadPriority()) == true)
            {
                label_SelUID.Text = "none";
                label_SelUID2.Text = "none";

                Table.Rows.Clear();
            }

            timer_ShowUID.Enabled = true;
            timer_Progress.Enabled = true;
        }

        #endregion

        //***************************************************************************
        // TELID64 temperature sensor demonstration
        #region CASE TELID64 TEMPERATURE SENSOR

        /// <summary>
        /// Read TELID64 Temperature Sensor.
        /// </summary>
        private void button_GetTemp_Click(object sender, System.EventArgs e)
        {
        }

        private void Timer_GetTemp_Tick(object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Cancel all reading and stop progress bars.
        /// </summary>
        private void button_CancelTemp_Click(object sender, System.EventArgs e)
        {
        }
        
        #endregion

        //***************************************************************************
        // Data area demonstration
        #region CASE DATA AREA

        /// <summary>
        /// Read data area of transponder.
        /// </summary>
        private void button_ReadText_Click(object sender, System.EventArgs e)
        {
            // Clears and repaints the text box before the read starts, so old text is not shown
            // while the read runs.
            Edit_TextDemo.Text = "";
            Edit_TextDemo.Refresh();

            // If the thread cannot be started, the method returns before the polling timer is
            // enabled, so nothing further happens.
            if (!(Reader.Start_Thread(RFIDClass.DriverThreadType.TYPE_READ_TAG, Reader.Get_ThreadPriority())))
            {
                return;
            }
            // Resetting the last seen status makes the first status of the new read count as a
            // change in timer_ShowData_Tick, even if it equals the final status of the previous
            // operation.
            OldCommInfo = RFIDClass.DriverCommunicationInfo.INFO_NO_OPERATION_STARTED;
            timer_ShowData.Enabled = true;
        }

        /// <summary>
        /// Cancel all data area operations.
        /// </summary>
        private void button_CancelText_Click(object sender, System.EventArgs e)
        {
            // Both text-tab timers are stopped before the reader thread, and the indicator goes
            // back to the page colour.
            timer_ShowData.Enabled = false;
            timer_WriteProgress.Enabled = false;
            panel_ReadWrite.BackColor = tabPage_TextDemo.BackColor;
            panel_ReadWrite.Refresh();
            Reader.Stop_Running_Thread();
        }

        /// <summary>
        /// Write data area of transponder.
        /// </summary>
        private void button_WriteText_Click(object sender, System.EventArgs e)
        {
            // Store information in stared class text array
            string TempText = Edit_TextDemo.Text;
            // The bytes reach the reader through Set_Data before the write thread starts; the From
            // and Length area set earlier through Set_ReadWrite_Area stays as it is.
            ArrayList PassText = new ArrayList();

            for (int i = 0; i < TempText.Length; i++)
            {
                // The cast keeps only the low eight bits of each character: "Hi" becomes 72 and
                // 105, while a character above U+00FF loses its high byte.
                PassText.Add((byte)TempText[i]);
            }

            // Set global text write parameters
            Reader.Set_Data(PassText);

            // As with a read, a refused thread start returns before the write timer is enabled.
            if (!(Reader.Start_Thread(RFIDClass.DriverThreadType.TYPE_WRITE_TAG, Reader.Get_ThreadPriority())))
            {
                return;
            }
            // Same reset as for a read, although timer_WriteProgress_Tick itself does not compare
            // against OldCommInfo.
            OldCommInfo = RFIDClass.DriverCommunicationInfo.INFO_NO_OPERATION_STARTED;

            // Start timer to show active data background on left side on display
            timer_WriteProgress.Enabled = true;
        }

        #endregion

        //***************************************************************************
        #region COM PORT SELECTION

        #region MENUITEM COM 1

        private void menuItem_COMx_Click(object sender, System.EventArgs e)
        {
            // All fourteen COM items share this handler; InitializeInterface takes the port name
            // from the clicked item's text.
            InitializeInterface(sender);
        }

        /// <summary>
        /// Clears every COM check mark so that afterwards exactly one can be set.
        /// </summary>
        private void UncheckMenues_COMSel()
        {
            menuItem_COM1.Checked = false;
            menuItem_COM2.Checked = false;
            menuItem_COM3.Checked = false;
            menuItem_COM4.Checked = false;
            menuItem_COM5.Checked = false;
            menuItem_COM6.Checked = false;
            menuItem_COM7.Checked = false;
            menuItem_COM8.Checked = false;
            menuItem_COM9.Checked = false;
            menuItem_COM10.Checked = false;
            menuItem_COM11.Checked = false;
            menuItem_COM12.Checked = false;
            menuItem_COM13.Checked = false;
            menuItem_COM14.Checked = false;
        }

        #endregion

        #endregion

        //***************************************************************************
        #region MENUITEM THREAD PRIORITY

        // Switch thread priority between Lowest - Highest
        private void menuItem_Priority_Click(object sender, System.EventArgs e)
        {
            // Set menu item state
            UncheckMenues_Priority();
            (sender as MenuItem).Checked = true;

            // After UncheckMenues_Priority only the clicked item is still checked, so exactly one
            // of these five calls runs.
            if (menuItem_PrHighest.Checked == true)
            {
                Reader.Set_ThreadPriority(System.Threading.ThreadPriority.Highest);
            }
            if (menuItem_PrAboveNorm.Checked == true)
            {
                Reader.Set_ThreadPriority(System.Threading.ThreadPriority.AboveNormal);
            }
            if (menuItem_PrNorm.Checked == true)
            {
                Reader.Set_ThreadPriority(System.Threading.ThreadPriority.Normal);
            }
            if (menuItem_PrBelowNorm.Checked == true)
            {
                Reader.Set_ThreadPriority(System.Threading.ThreadPriority.BelowNormal);
            }
            if (menuItem_PrLowest.Checked == true)
            {
                Reader.Set_ThreadPriority(System.Threading.ThreadPriority.Lowest);
            }
        }

        /// <summary>
        /// Uncheck all priorities because only one priority is available.
        /// </summary>
        private void UncheckMenues_Priority()
        {
            // Called by both the menu handler and CheckMenuThreadPriority before each checks a
            // single item.
            menuItem_PrHighest.Checked = false;
            menuItem_PrAboveNorm.Checked = false;
            menuItem_PrNorm.Checked = false;
            menuItem_PrBelowNorm.Checked = false;
            menuItem_PrLowest.Checked = false;
        }

        #endregion

        //***************************************************************************
        #region MENUITEM HELP

        /// <summary>
        /// Display "About" window.
        /// </summary>
        private void menuItem_About_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("CALTATRA iID(R)3000 PRO .Net based RFID demo application V2007-July", "Demonstration Software");
        }
        #endregion

        //***************************************************************************
        #region MENUITEM SETTINGS FUNCTION

        #region CANCEL SELECTED ISO15693 COMMUNICATION SYSTEM

        // Should be checked all the time, except if transponder are not in same range
        // Driver communicates ALWAYS either with this transmission or none of them...
        private void checkBox_ISO15693_Enable_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Checking ORs the group bits into the current mask and unchecking removes them with
            // AND NOT, passing the current timeout back unchanged; for example a mask of 0b0110
            // with the group 0b0100 removed becomes 0b0010. The other system check boxes follow
            // the same pattern with their own groups.
            if (checkBox_ISO15693_Enable.Checked)
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() | RFIDClass.DriverRFIDSystems.GROUP_ISO15693, Reader.Get_DriverTimeout());
            }
            else
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() & ~(RFIDClass.DriverRFIDSystems.GROUP_ISO15693), Reader.Get_DriverTimeout());
            }
        }

        #endregion

        #region CANCEL SELECTED I-CODE 1 COMMUNICATION SYSTEM

        // Should be checked all the time, except if transponder are not in same range
        // Driver communicates ALWAYS either with this transmission or none of them...
        private void checkBox_ICode1_Enable_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (checkBox_ICode1_Enable.Checked)
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() | RFIDClass.DriverRFIDSystems.GROUP_ICODE1,
                    Reader.Get_DriverTimeout());
            }
            else
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() & ~(RFIDClass.DriverRFIDSystems.GROUP_ICODE1),
                    Reader.Get_DriverTimeout());
            }
        }

        #endregion

        #region CANCEL SELECTED IIDD/IIDS COMMUNICATION SYSTEM

        // Should be checked all the time, except if transponder are not in same range
        // Driver communicates ALWAYS either with this transmission or none of them...
        private void checkBox_iIDD_Enabled_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (checkBox_iIDD_Enable.Checked)
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() | RFIDClass.DriverRFIDSystems.GROUP_IIDD,
                    Reader.Get_DriverTimeout());
            }
            else
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() & ~(RFIDClass.DriverRFIDSystems.GROUP_IIDD),
                    Reader.Get_DriverTimeout());
            }
        }

        #endregion

        #region CANCEL SELECTED IIDG COMMUNICATION SYSTEM

        // Should be checked all the time, except if transponder are not in same range
        // Driver communicates ALWAYS either with this transmission or none of them...
        private void checkBox_iIDG_Enabled_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (checkBox_iIDG_Enable.Checked)
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() | RFIDClass.DriverRFIDSystems.GROUP_IIDG,
                    Reader.Get_DriverTimeout());
            }
            else
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() & ~(RFIDClass.DriverRFIDSystems.GROUP_IIDG),
                    Reader.Get_DriverTimeout());
            }
        }

        #endregion

        #region CANCEL SELECTED ARIORO / FDDX-B COMMUNICATION SYSTEM

        // Should be checked all the time, except if transponder are not in same range
        // Driver communicates ALWAYS either with this transmission or none of them...
        private void checkBox_ARIO_Enabled_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (checkBox_ARIO_Enable.Checked)
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() | RFIDClass.DriverRFIDSystems.GROUP_64BITRO,
                    Reader.Get_DriverTimeout());
            }
            else
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() & ~(RFIDClass.DriverRFIDSystems.GROUP_64BITRO),
                    Reader.Get_DriverTimeout());
            }
        }

        #endregion

        #region CANCEL SELECTED I-CODE UID COMMUNICATION SYSTEM

        // Should be checked all the time, except if transponder are not in same range
        // Driver communicates ALWAYS either with this transmission or none of them...
        private void checkBox_ICodeUID_Enable_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (checkBox_ICodeUID_Enable.Checked)
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() | RFIDClass.DriverRFIDSystems.GROUP_ICODEUID,
                    Reader.Get_DriverTimeout());
            }
            else
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() & ~(RFIDClass.DriverRFIDSystems.GROUP_ICODEUID),
                    Reader.Get_DriverTimeout());
            }
        }

        #endregion

        #region FORM FUNCTIONS

        /// <summary>
        /// Sets the state of the setting dialog.
        /// </summary>
        /// <param name="State">True dialog is visible.</param>
        public void SetDialogState(bool State)
        {
            // Stores the flag that InitializeInterface checks after ShowDialog returns; true makes
            // it reopen the interface with the dialog's choices.
            SettingsDlgState = State;
        }

        #endregion

        #region CLASS FUNCTIONS

        /// <summary>
        /// Check if operation has been canceled.
        /// </summary>
        /// <returns>True if operation has been canceled.</returns>
        public bool IsCanceled()
        {
            // Reports cancelread, which the temperature and I/O cancel buttons, a finished
            // temperature read, Form_Main_Closing and Dispose set to true.
            return cancelread;
        }

        #endregion

        #region PROGRESSBAR FUNCTIONS

        /// <summary>
        /// Gets the progressbar value directly.
        /// </summary>
        /// <value>Progressbar value.</value>
        public int GetProgressbarValue()
        {
            return progressBar.Value;
        }

        /// <summary>
        /// Sets the progressbar value directly.
        /// </summary>
        /// <param name="p_iValue">Pvalue which should be reset.</param>
        public void SetProgressbarValue(int p_iValue)
        {
            // The value must lie between the bar's Minimum and Maximum; with a Maximum of 10, an
            // out-of-range value throws from the ProgressBar setter.
            progressBar.Value = p_iValue;
        }

        /// <summary>
        /// Gets the progressbar maximum value.
        /// </summary>
        /// <value>Progressbar maximum value.</value>
        public int GetProgressbarMaximum()
        {
            // Maximum is 10, so callers should scale against this value rather than a fixed
            // number.
            return progressBar.Maximum;
        }

        #endregion

        #endregion

        //***************************************************************************
        #region MENUITEMS OPTIONS

        #region REDUCED ANTICOLLISION MODE WITH LESS PRECISONS

        private void menuItem_Anticol_Click(object sender, System.EventArgs e)
        {
            // Toggles from the reader's flag rather than from the menu's Checked state, so the
            // check mark always follows the reader.
            if (Reader.Get_AnticollisionMode() == true)
            {
                Reader.Set_AnticollisionMode(false);
                (sender as MenuItem).Checked = false;
            }
            else
            {
                Reader.Set_AnticollisionMode(true);
                (sender as MenuItem).Checked = true;
            }
        }

        #endregion

        #endregion

        //***************************************************************************
        #region DATAGRID EXAMPLE

        /// <summary>
        /// Data grid shows how to collect different UIDs out of a collection automatically.
        /// </summary>
        private void InitDataGrid()
        {
            // Set up a DataTable and create Columns and Rows for it
            System.Data.DataColumn[] pk = new DataColumn[1];
            // This column becomes the table's primary key below, which lets FillDataTable look
            // rows up with Rows.Find.
            pk[0] = new DataColumn("Identifier", typeof(System.String));
            DataColumn dc2 = new DataColumn("Count", typeof(System.Int32));

            // Set up a DataGridTableStyle and a DataGridColumnStyle objects
            DataGridTableStyle ts1 = new DataGridTableStyle();
            // Each column style's MappingName must match its DataColumn name exactly, and the
            // table style's MappingName must match Table's name, or the grid ignores these styles.
            DataGridColumnStyle TextBoxColumn1 = new DataGridTextBoxColumn();
            DataGridColumnStyle TextBoxColumn2 = new DataGridTextBoxColumn();
            // Menuitem: Identifier
            TextBoxColumn1.MappingName = "Identifier"; // Note that this property is case sensitive
            TextBoxColumn1.HeaderText = "Identifier";
            // Menuitem: counter for found UIDs
            TextBoxColumn2.MappingName = "Count"; // Note that this property is case sensitive
            TextBoxColumn2.HeaderText = "Count";
            // The Identifier column gets the grid width minus this 40 pixel Count column and
            // another 40 pixels; a 200 pixel grid gives it 120 pixels, so this relies on the
            // constructor having already set the grid width.
            TextBoxColumn2.Width = 40;
            // Resize first item to get all data in to the grid
            TextBoxColumn1.Width = dataGrid_UID.Width - TextBoxColumn2.Width - 40;

            // Assume you created a DataTable, say dataTable1, which we will use for binding
            ts1.MappingName = "Table";
            ts1.GridColumnStyles.Add(TextBoxColumn1);
            ts1.GridColumnStyles.Add(TextBoxColumn2);

            // Add the collection of DataGridTableStyls to the DataGrid
            dataGrid_UID.TableStyles.Clear();
            dataGrid_UID.TableStyles.Add(ts1);
            // Unbinds the grid while the columns are added, then binds it again once the table has
            // its columns and key.
            dataGrid_UID.DataSource = null;

            // Add Columns to DataTable
            Table.Columns.Add(pk[0]);
            Table.Columns.Add(dc2);
            // The key requires unique identifiers; FillDataTable keeps them unique by raising
            // Count instead of adding a second row for an identifier already present.
            Table.PrimaryKey = pk;
            dataGrid_UID.DataSource = Table;

            label_SelUID.Text = "none";
            label_SelUID2.Text = "none";
        }

        // This function selects which UID should be in use
        private void dataGrid_UID_Click(object sender, System.EventArgs e)
        {
            // An empty table has no row to read, so the click is ignored.
            if (Table.Rows.Count < 1)
            {
                return;
            }
            // Unselect UID if same as last line clicked
            if (label_SelUID.Text == (string)dataGrid_UID[dataGrid_UID.CurrentCell.RowNumber, 0])
            {
                // Clicking the row that is already selected clears the selection: both labels
                // return to "none" and the reader gets an empty string in place of a UID.
                label_SelUID.Text = "none";
                label_SelUID2.Text = "none";
                Reader.Set_SelectedUID("");
            }
            else
            {
                // Reading the cell throws IndexOutOfRangeException when the current cell points
                // past the rows; that case leaves the previous selection in place.
                try
                {
                    // Select UID otherwise
                    label_SelUID.Text = (string)dataGrid_UID[dataGrid_UID.CurrentCell.RowNumber, 0];
                    label_SelUID2.Text = (string)dataGrid_UID[dataGrid_UID.CurrentCell.RowNumber, 0];
                    // Both labels and the reader receive the same identifier string taken from the
                    // first column of the clicked row.
                    Reader.Set_SelectedUID(label_SelUID.Text);
                }
                catch (IndexOutOfRangeException)
                {
                }
            }
        }

        /// <summary>
        /// Based on the found tag identifier (UID) the grid line should be filled.
        /// </summary>
        /// <param name="Data">Data to be filled into table.</param>
        private void FillDataTable(System.Collections.ArrayList Data)
        {
            DataRow dr;
            object[] zeile = new object[2];

            // The table is cleared once it holds more than 30 rows, that is at the 31st; rows
            // added in the same call can take it past 30 again until the next call.
            if (Table.Rows.Count > MAX_UID_COUNT)
            {
                // This function is for our needs sufficient
                Table.Clear();
            }

            // Only the entries present at this point are processed; the loop bound does not change
            // as entries are removed.
            int size = Data.Count;

            // Set concurrency lock because asynchronous variables
            lock (Reader.lockobj)
            {
                // Runs while holding Reader.lockobj; each pass handles the first entry and then
                // removes it, so the list is drained from the front; for "A", "B", "A" on an empty
                // table the rows end as A with Count 2 and B with Count 1, and the list passed in
                // is left empty.
                for (int z = 0; z < size && z < Data.Capacity; z++)
                {
                    // Find matches against the Identifier primary key set in InitDataGrid.
                    dr = Table.Rows.Find(Data[0]);
                    if (dr != null)
                    {
                        dr["Count"] = (int)dr["Count"] + 1;
                    }
                    else
                    {
                        // zeile is reused across passes; Rows.Add copies its values into a new
                        // row, so reusing it does not link the rows.
                        zeile[0] = Data[0];
                        zeile[1] = 1;
                        Table.Rows.Add(zeile);
                    }

                    Data.RemoveAt(0);
                }
            }
        }

        #endregion

        //***************************************************************************
        #region EVENTS OPTIONS

        private void numericUpDown_GridRefresh_ValueChanged(object sender, EventArgs e)
        {
            // The control steps by 100 between 100 and 10000 ms, so the grid refresh interval
            // cannot reach zero.
            timer_ShowUID.Interval = (int)numericUpDown_GridRefresh.Value;
        }

        /// <summary>
        /// Handles SelectedIndexChanged for both the From and the Length box, so a change in either
        /// one sends both values to the reader and resets the text limit.
        /// </summary>
        private void comboBox_From_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Edit_TextDemo.MaxLength = Convert.ToInt32(comboBox_Length.Text);

                // The From and Length texts are parsed and passed on, for example 8 and 5; any
                // parse failure, such as a box with no selection, is swallowed and the previous
                // area stays in place.
                Reader.Set_ReadWrite_Area(Convert.ToInt32(comboBox_From.Text), Convert.ToInt32(comboBox_Length.Text));
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Progress interval of progressbar.
        /// </summary>
        private void timer_Progress_Tick(object sender, System.EventArgs e)
        {
            #region CLASS TO SHOW A PROGRESSBAR FOR SEVERAL TIME SPANS

            // Stops as soon as the reader reports no active thread, so the bar moves only while a
            // reader thread is working.
            if (RFIDClass.DriverThreadType.TYPE_NONE == Reader.Get_Active_Thread())
            {
                // Processing finished, reset progress border battery status
                timer_Progress.Enabled = false;
                progressBar.Value = 0;
                return;
            }
            // Cycles the bar: at the Maximum of 10 it drops to 0 and the increment below makes it
            // 1, so it counts 1 to 10 over and over, one step every 500 ms.
            if (progressBar.Value >= progressBar.Maximum)
            {
                // Reset value
                progressBar.Value = 0;
            }
            // Update progress bar value
            progressBar.Value += 1;

            #endregion
        }

        /// <summary>
        /// Display battery status for connection.
        /// </summary>
        private void timer_CheckReaderConnection_Tick(object sender, System.EventArgs e)
        {
            // Polled every second from start-up until Dispose; tab changes leave this timer
            // running.
            StatusBar_Main.Text = Reader.Get_ConnectionInformationAsText();
            StatusBar_Main.Refresh();
        }
        #endregion

        //***************************************************************************
        #region EVENTS IDENTIFY TAG

        /// <summary>
        /// Update DataGrid with new data.
        /// </summary>
        private void timer_ShowUID_Tick(object sender, System.EventArgs e)
        {
            // Runs at the Grid Refresh interval and moves whatever identifiers the reader has
            // gathered into the grid.
            FillDataTable(Reader.Get_Data());
        }
        #endregion

        //***************************************************************************
        #region TEXT DEMO FUNCTIONS

        /// <summary>
        /// Update transponder data.
        /// </summary>
        private void timer_ShowData_Tick(object sender, System.EventArgs e)
        {
            System.Collections.ArrayList result = new ArrayList();
            string text = "";
            int readenc_nr = 0;
            int to_case = 0;
            RFIDClass.DriverCommunicationInfo info = RFIDClass.DriverCommunicationInfo.INFO_NO_OPERATION_STARTED;

            #region SHOW READING BYTE SEQUENCES

            // Alternates the indicator between red and green on every 150 ms tick, before the
            // status is checked.
            if (panel_ReadWrite.BackColor == Color.Red)
            {
                panel_ReadWrite.BackColor = Color.Green;
            }
            else
            {
                panel_ReadWrite.BackColor = Color.Red;
            }
            panel_ReadWrite.Refresh();

            #endregion

            #region CASES

            info = Reader.Get_Communication_Info();

            // An unchanged status means nothing new happened since the last tick, so the handler
            // returns after the blink and each status is acted on only once.
            if (OldCommInfo == info)
            {
                // If the timer has already been switched off when this tick runs, the reader
                // thread is stopped as well.
                if (timer_ShowData.Enabled == false)
                {
                    // To prevent dirty mess
                    Reader.Stop_Running_Thread();
                }
                return;
            }

            switch (info)
            {
                // On success the received bytes become the text, the timer stops and the indicator
                // stays green.
                case RFIDClass.DriverCommunicationInfo.INFO_READING_SUCCESSFUL:
                    // Get data
                    result = Reader.Get_Data();

                    // Read out all array data
                    to_case = result.Count;

                    // Takes the first byte on every pass and removes it, so the list is drained
                    // from the front; zero bytes are dropped, so 72, 105, 0, 0 shows as "Hi".
                    for (readenc_nr = 0; readenc_nr < result.Capacity && readenc_nr < to_case; readenc_nr++)
                    {
                        // Is valid character
                        if ((byte)(result[0]) > 0)
                        {
                            // Convert.ToChar on a byte gives the character with the same code, 0
                            // to 255.
                            text += System.Convert.ToChar((byte)result[0]);
                        }

                        result.RemoveAt(0);
                    }

                    // Show read text
                    Edit_TextDemo.Text = text;
                    Edit_TextDemo.Refresh();

                    // Finished
                    timer_ShowData.Enabled = false;

                    // Set read color visual border indication
                    panel_ReadWrite.BackColor = Color.Green;
                    panel_ReadWrite.Refresh();

                    break;

                // No tag and a failed read only update the message and keep the timer running, so
                // a later status change is still handled.
                case RFIDClass.DriverCommunicationInfo.INFO_NO_TAG_FOUND:

                    // Show error text
                    Edit_TextDemo.Text = "Info: no tag...";
                    Edit_TextDemo.Refresh();
                    break;

                case RFIDClass.DriverCommunicationInfo.INFO_READING_FAILS:

                    // Show error text
                    Edit_TextDemo.Text = "Info: cannot read...";
                    Edit_TextDemo.Refresh();
                    break;

                // Without a selected identifier in anticollision mode the read stops: the timer is
                // disabled, the indicator turns red and the reader thread is stopped.
                case RFIDClass.DriverCommunicationInfo.INFO_NO_ANTICOL_UID:

                    // Show error text
                    Edit_TextDemo.Text = "Info: no selected identifier (anticollision)...";
                    Edit_TextDemo.Refresh();

                    // Finished
                    timer_ShowData.Enabled = false;

                    // Set read color visual border indication
                    panel_ReadWrite.BackColor = Color.Red;
                    panel_ReadWrite.Refresh();

                    Reader.Stop_Running_Thread();
                    break;
            }
            // Recorded after handling so the same status is skipped on the following ticks.
            OldCommInfo = info;

            #endregion
        }

        // While writing new value, illustrate state change from read case
        private void timer_WriteProgress_Tick(object sender, System.EventArgs e)
        {
            RFIDClass.DriverCommunicationInfo info = RFIDClass.DriverCommunicationInfo.INFO_NO_OPERATION_STARTED;

            #region SHOW READING BYTE SEQUENCES

            // Same blink as the read timer, at this timer's default interval because
            // InitializeComponent sets none.
            if (panel_ReadWrite.BackColor == Color.Red)
            {
                panel_ReadWrite.BackColor = Color.Green;
            }
            else
            {
                panel_ReadWrite.BackColor = Color.Red;
            }
            panel_ReadWrite.Refresh();

            #endregion

            #region CASES

            // Unlike the read timer there is no comparison with OldCommInfo; only the two statuses
            // below act, and any other status just keeps the blink going.
            info = Reader.Get_Communication_Info();

            switch (info)
            {
                // Success stops the timer, enables the text box and leaves the indicator green.
                case RFIDClass.DriverCommunicationInfo.INFO_WRITING_SUCCESSFUL:

                    #region SHOW SUCCESSFULLY WRITTEN DATA

                    // Show read text
                    Edit_TextDemo.Enabled = true;

                    // Finished writing
                    timer_WriteProgress.Enabled = false;

                    // Set read color visual border indication
                    panel_ReadWrite.BackColor = Color.Green;
                    panel_ReadWrite.Refresh();

                    #endregion
                    break;

                // A missing anticollision selection stops the timer and the reader thread; the
                // indicator keeps whatever colour the last blink left.
                case RFIDClass.DriverCommunicationInfo.INFO_NO_ANTICOL_UID:

                    #region NO UID SELECTED DATA

                    // Finished writing
                    timer_WriteProgress.Enabled = false;

                    // Stop thread because it's in a procedure
                    Reader.Stop_Running_Thread();

                    #endregion
                    break;
            }

            #endregion
        }

        private void comboBox_timeOut_SelectedValueChanged(object sender, EventArgs e)
        {
            // Positions map to the item texts "10" to "500"; position 4 is "50" and maps to
            // TIMEOUT_DEFAULT. The system mask is passed back unchanged, and a SelectedIndex of -1
            // matches no case and changes nothing.
            switch (comboBox_timeOut.SelectedIndex)
            {
                case 0:
                    Reader.Set_DriverParameters(Reader.Get_DriverSystemMask(), RFIDClass.DriverTimeOut.TIMEOUT_10);
                    break;
                case 1:
                    Reader.Set_DriverParameters(Reader.Get_DriverSystemMask(), RFIDClass.DriverTimeOut.TIMEOUT_20);
                    break;
                case 2:
                    Reader.Set_DriverParameters(Reader.Get_DriverSystemMask(), RFIDClass.DriverTimeOut.TIMEOUT_30);
                    break;
                case 3:
                    Reader.Set_DriverParameters(Reader.Get_DriverSystemMask(), RFIDClass.DriverTimeOut.TIMEOUT_40);
                    break;
                case 4:
                    Reader.Set_DriverParameters(Reader.Get_DriverSystemMask(), RFIDClass.DriverTimeOut.TIMEOUT_DEFAULT);
                    break;
                case 5:
                    Reader.Set_DriverParameters(Reader.Get_DriverSystemMask(), RFIDClass.DriverTimeOut.TIMEOUT_100);
                    break;
                case 6:
                    Reader.Set_DriverParameters(Reader.Get_DriverSystemMask(), RFIDClass.DriverTimeOut.TIMEOUT_150);
                    break;
                case 7:
                    Reader.Set_DriverParameters(Reader.Get_DriverSystemMask(), RFIDClass.DriverTimeOut.TIMEOUT_200);
                    break;
                case 8:
                    Reader.Set_DriverParameters(Reader.Get_DriverSystemMask(), RFIDClass.DriverTimeOut.TIMEOUT_250);
                    break;
                case 9:
                    Reader.Set_DriverParameters(Reader.Get_DriverSystemMask(), RFIDClass.DriverTimeOut.TIMEOUT_300);
                    break;
                case 10:
                    Reader.Set_DriverParameters(Reader.Get_DriverSystemMask(), RFIDClass.DriverTimeOut.TIMEOUT_350);
                    break;
                case 11:
                    Reader.Set_DriverParameters(Reader.Get_DriverSystemMask(), RFIDClass.DriverTimeOut.TIMEOUT_400);
                    break;
                case 12:
                    Reader.Set_DriverParameters(Reader.Get_DriverSystemMask(), RFIDClass.DriverTimeOut.TIMEOUT_450);
                    break;
                case 13:
                    Reader.Set_DriverParameters(Reader.Get_DriverSystemMask(), RFIDClass.DriverTimeOut.TIMEOUT_500);
                    break;
            }
        }

        /// <summary>
        /// Enable iID-L communication.
        /// </summary>
        private void checkBox_iIDL_Enable_CheckStateChanged(object sender, EventArgs e)
        {
            // Same set and clear pattern as the other system boxes; it also fires while
            // InitSettings_AndReader copies the loaded mask into the boxes.
            if (checkBox_iIDL_Enable.Checked)
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() | RFIDClass.DriverRFIDSystems.GROUP_IIDL,
                    Reader.Get_DriverTimeout());
            }
            else
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() & ~(RFIDClass.DriverRFIDSystems.GROUP_IIDL),
                    Reader.Get_DriverTimeout());
            }
        }

        /// <summary>
        /// Enable Legic communicationt.
        /// </summary>
        private void checkBox_LegicUID_Enable_CheckStateChanged(object sender, EventArgs e)
        {
            if (checkBox_LegicUID_Enable.Checked)
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() | RFIDClass.DriverRFIDSystems.GROUP_LEGICUID,
                    Reader.Get_DriverTimeout());
            }
            else
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() & ~(RFIDClass.DriverRFIDSystems.GROUP_LEGICUID),
                    Reader.Get_DriverTimeout());
            }
        }

        private void tabPage_Settings_EnabledChanged(object sender, EventArgs e)
        {
        }

        private void checkBox_MifareUL_Enable_CheckStateChanged(object sender, EventArgs e)
        {
            if (checkBox_MifareUL_Enable.Checked)
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() | RFIDClass.DriverRFIDSystems.GROUP_MIFAREUL,
                    Reader.Get_DriverTimeout());
            }
            else
            {
                Reader.Set_DriverParameters(Reader.Get_DriverSystemMask() & ~(RFIDClass.DriverRFIDSystems.GROUP_MIFAREUL),
                    Reader.Get_DriverTimeout());
            }
        }

        #endregion

        //***************************************************************************
        // Temperature demonstration
        #region CASE TELID64 TEMPERATURE

        // Read TELID64 Temp Sensor
        private void button_CancelTemp_Click_1(object sender, System.EventArgs e)
        {
            // Sets the shared flag so Timer_GetTemp_Tick_1 stops on its next tick, and clears the
            // log and the display right away.
            cancelread = true;
            listBox_TELID.Items.Clear();

            label_Temp.Text = "--- °C";

            panel_Temp.BackColor = tabPage_Temp.BackColor;

        }

        /// <summary>
        /// Enables a timer that retries the temperature read every 500 ms until a read succeeds or
        /// cancelread is set.
        /// </summary>
        private void button_GetTemp_Click_1(object sender, System.EventArgs e)
        {
            panel_Temp.BackColor = Color.LightGray;

            label_Temp.Text = "--- °C";

            Timer_GetTemp.Enabled = true;
            // Must be cleared, since a previous success or a cancel on this tab or the I/O tab
            // leaves it true and the first tick would stop at once.
            cancelread = false;

        }

        private void Timer_GetTemp_Tick_1(object sender, System.EventArgs e)
        {
            // Wraps the shared progress bar: at the Maximum of 10 it drops to Minimum and then
            // rises to 1, so it keeps cycling while the read is retried.
            if (progressBar.Value == progressBar.Maximum)
            {
                progressBar.Value = progressBar.Minimum;
            }

            progressBar.Value += 1;

            // Repaints the whole form on every tick so the bar and labels update around the
            // synchronous reader call below, which holds the UI thread while it runs.
            Refresh();

            // Call the reset function of the cancel button event
            if (cancelread == true)
            {
                // The cancel check comes after the increment, so the last tick still moves the bar
                // once before it resets to 0.
                progressBar.Value = 0;
                Timer_GetTemp.Enabled = false;
                return;
            }

            // ergeb keeps the result so ErrorText can report it; a non-zero value changes nothing
            // on screen and the next tick tries again.
            ergeb = Reader.ReadTELIDTemperature();

            // Handles the error code
            if (ergeb != 0)
            {
                return;
            }
            else
            {
                // Reads Get_Temperature after the successful call and shows it with two decimals,
                // for example "T=21.50°C".
                label_Temp.Text = "T=" + Reader.Get_Temperature().ToString("F2") + "°C";

                // Add information to list box
                listBox_TELID.Items.Insert(0, "");
                listBox_TELID.Items.Insert(0, "<<<<<>>>>>");
                listBox_TELID.Items.Insert(0, "T=" + Reader.Get_Temperature().ToString("F2") + "°C");
                // Each insert goes to the top, so the newest entry reads from the top as date and
                // time, temperature, separator and blank line, above older entries; string.Format
                // gets a string with no placeholders and returns it unchanged.
                listBox_TELID.Items.Insert(0, string.Format(DateTime.Now.ToShortDateString() + ", " + DateTime.Now.ToShortTimeString()));

                Class_CommonFunc.SuccessBeep();

                // Marks the read as done; the next tick sees the flag, resets the bar and disables
                // the timer.
                cancelread = true;
            }
        }

        #endregion

        #region CASE TELID64 I/O

        private void button_CancelIO_Click(object sender, System.EventArgs e)
        {
            // The I/O timer stops on its next tick; the check boxes and panel colour are reset
            // here at once.
            cancelread = true;
            panel_IO.BackColor = tabPage_IO.BackColor;
            checkBox_0.Checked = false;
            checkBox_1.Checked = false;
            checkBox_2.Checked = false;
            checkBox_3.Checked = false;
        }

        private void button_ExecuteIO_Click(object sender, EventArgs e)
        {
            // Cleared for the same reason as for the temperature read; the timer then repeats the
            // selected command every 50 ms until cancelled.
            cancelread = false;
            Timer_IO.Enabled = true;
        }

        private void Timer_IO_Tick(object sender, EventArgs e)
        {
            if (progressBar.Value == progressBar.Maximum)
            {
                progressBar.Value = progressBar.Minimum;
            }

            progressBar.Value += 1;

            Refresh();

            // Call the reset function of the cancel button event
            if (cancelread == true)
            {
                // Along with the bar, the result label goes back to its plain text when the loop
                // ends.
                progressBar.Value = 0;
                Label_IOResult.Text = "Result of I/O operation: ";
                Timer_IO.Enabled = false;
                return;
            }

            // The command is read from the list on every tick, so changing the selection while
            // running switches the command from the next tick on; with no selection no case runs
            // and the checks below use ergeb from the previous operation.
            switch (listBox_IOCommands.SelectedIndex)
            {
                #region IN ACTIONS

                case 0:
                    ergeb = Reader.TELID2IO_ReadIn_4();

                    // Handles the error code
                    if (ergeb != 0)
                    {
                        panel_IO.BackColor = Color.Red;
                    }
                    else
                    {
                        // Bits 32, 16, 8 and 4 map to boxes 0 to 3; for Get_IO of 36, which sets
                        // 32 and 4, boxes 0 and 3 are checked and boxes 1 and 2 cleared.
                        if ((Reader.Get_IO() & 32) == 0)
                        {
                            checkBox_0.Checked = false;
                        }
                        else
                        {
                            checkBox_0.Checked = true;
                        }
                        if ((Reader.Get_IO() & 16) == 0)
                        {
                            checkBox_1.Checked = false;
                        }
                        else
                        {
                            checkBox_1.Checked = true;
                        }
                        if ((Reader.Get_IO() & 8) == 0)
                        {
                            checkBox_2.Checked = false;
                        }
                        else
                        {
                            checkBox_2.Checked = true;
                        }
                        if ((Reader.Get_IO() & 4) == 0)
                        {
                            checkBox_3.Checked = false;
                        }
                        else
                        {
                            checkBox_3.Checked = true;
                        }
                    }
                    break;
                // This read uses bits 1 and 2 for boxes 0 and 1 and always clears boxes 2 and 3; a
                // value of 2 checks only box 1.
                case 1:
                    ergeb = Reader.iIDL_ReadIn_2();

                    // Handles the error code
                    if (ergeb != 0)
                    {
                        panel_IO.BackColor = Color.Red;
                    }
                    else
                    {
                        if ((Reader.Get_IO() & 1) == 0)
                        {
                            checkBox_0.Checked = false;
                        }
                        else
                        {
                            checkBox_0.Checked = true;
                        }
                        if ((Reader.Get_IO() & 2) == 0)
                        {
                            checkBox_1.Checked = false;
                        }
                        else
                        {
                            checkBox_1.Checked = true;
                        }
                        checkBox_2.Checked = false;
                        checkBox_3.Checked = false;
                    }
                    break;

                #endregion

                #region OUT ACTIONS

                case 2:
                    // Starts from 0 and ORs in one bit per checked box, 64 for box 0 and 128 for
                    // box 1, so both checked sends 192 and neither sends 0.
                    Reader.Set_IO(0);
                    if (checkBox_0.Checked)
                    {
                        Reader.Set_IO(Convert.ToByte(Reader.Get_IO() | 64));
                    }
                    if (checkBox_1.Checked)
                    {
                        Reader.Set_IO(Convert.ToByte(Reader.Get_IO() | 128));
                    }
                    ergeb = Reader.TELID2IO_SetOut_2();

                    // Handles the error code
                    if (ergeb != 0)
                    {
                        panel_IO.BackColor = Color.Red;
                    }
                    break;
                case 3:

                    // Same build with bits 1 and 2, so both boxes checked sends 3.
                    Reader.Set_IO(0);
                    if (checkBox_0.Checked)
                    {
                        Reader.Set_IO(Convert.ToByte(Reader.Get_IO() | 1));
                    }
                    if (checkBox_1.Checked)
                    {
                        Reader.Set_IO(Convert.ToByte(Reader.Get_IO() | 2));
                    }
                    ergeb = Reader.iIDL_SetOut_2();
                    // Handles the error code
                    if (ergeb != 0)
                    {
                        panel_IO.BackColor = Color.Red;
                    }
                    break;
                #endregion
            }

            // The label is reset on every tick and then filled from ergeb, so it shows the outcome
            // of this tick's command.
            Label_IOResult.Text = "Result of I/O operation: ";

            if (ergeb != 0)
            {
                Label_IOResult.Text = string.Format("Error in I/O operation: 0x{0:x}", ergeb);
            }

            // Success turns the panel green and beeps on every 50 ms tick for as long as the
            // command keeps succeeding, since the loop ends only on cancel.
            if (ergeb == 0)
            {
                panel_IO.BackColor = Color.Green;
                Class_CommonFunc.SuccessBeep();
                panel_IO.Refresh();
                // Only the two read commands, at positions 0 and 1, show the I/O value, in
                // lowercase hex such as 0x24 for 36.
                if (listBox_IOCommands.SelectedIndex < 2)
                {
                    Label_IOResult.Text = string.Format("Result of IN operation: 0x{0:x}", Reader.Get_IO());
                }
            }
            Label_IOResult.Refresh();
        }

        #endregion
    }
}
