/*
 * Lets the user pick one connection type for an RFID reader driver from four check boxes and one
 * carrier frequency from two. A shared click handler keeps each group down to one checked box.
 * Callers preload the choices with Set_PortType and Set_InterfaceType and pass the owning form
 * through SetMainForm, then read Get_PortType and Get_IntType afterwards. OK and Cancel report to
 * that owning form through SetDialogState before closing, so SetMainForm must be given a Form_Main
 * before either button is clicked.
 */
namespace PeriphInt_Settings
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public class Form_Settings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.CheckBox checkBox_BTSPP;
		private System.Windows.Forms.CheckBox checkBox_USB;
		private System.Windows.Forms.CheckBox checkBox_125;
		private System.Windows.Forms.CheckBox checkBox_1356;
		private System.Windows.Forms.CheckBox checkBox_serial;
		private System.Windows.Forms.Label label_Connect;
		private System.Windows.Forms.CheckBox checkBox_CF_direct;

		/// <summary>
		/// Held as object and cast to Form_Main in both button handlers; any other type makes the
		/// cast yield null and the call throw.
		/// </summary>
		private object					MainForm;			// The main form...
        private bool					Result_OK=false;

		public Form_Settings()
		{
			InitializeComponent();		
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.checkBox_BTSPP = new System.Windows.Forms.CheckBox();
			this.checkBox_CF_direct = new System.Windows.Forms.CheckBox();
			this.checkBox_USB = new System.Windows.Forms.CheckBox();
			this.checkBox_125 = new System.Windows.Forms.CheckBox();
			this.checkBox_1356 = new System.Windows.Forms.CheckBox();
			this.checkBox_serial = new System.Windows.Forms.CheckBox();
			this.label_Connect = new System.Windows.Forms.Label();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 96);
			this.label1.Size = new System.Drawing.Size(224, 20);
			this.label1.Text = "_________________________________________";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Size = new System.Drawing.Size(112, 20);
			this.label2.Text = "Peripheral settings:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 116);
			this.label5.Size = new System.Drawing.Size(112, 20);
			this.label5.Text = "Interface type:";
			// 
			// button_OK
			// 
			this.button_OK.Location = new System.Drawing.Point(24, 200);
			this.button_OK.Text = "OK";
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.Location = new System.Drawing.Point(112, 200);
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// checkBox_BTSPP
			// 
			this.checkBox_BTSPP.Location = new System.Drawing.Point(16, 42);
			this.checkBox_BTSPP.Size = new System.Drawing.Size(176, 20);
			this.checkBox_BTSPP.Text = "Bluetooth SPP (online/mem)";
			this.checkBox_BTSPP.Click += new System.EventHandler(this.checkBoxes_Click);
			// 
			// checkBox_CF_direct
			// 
			this.checkBox_CF_direct.Location = new System.Drawing.Point(16, 60);
			this.checkBox_CF_direct.Size = new System.Drawing.Size(200, 20);
			this.checkBox_CF_direct.Text = "CF direct (special mobile devices)";
			this.checkBox_CF_direct.Click += new System.EventHandler(this.checkBoxes_Click);
			// 
			// checkBox_USB
			// 
			this.checkBox_USB.Location = new System.Drawing.Point(16, 80);
			this.checkBox_USB.Text = "USB (PC only)";
			this.checkBox_USB.Click += new System.EventHandler(this.checkBoxes_Click);
			// 
			// checkBox_125
			// 
			this.checkBox_125.Location = new System.Drawing.Point(16, 152);
			this.checkBox_125.Text = "125 kHz";
			this.checkBox_125.Click += new System.EventHandler(this.checkBoxes_Click);
			// 
			// checkBox_1356
			// 
			this.checkBox_1356.Checked = true;
			this.checkBox_1356.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox_1356.Location = new System.Drawing.Point(16, 132);
			this.checkBox_1356.Size = new System.Drawing.Size(144, 20);
			this.checkBox_1356.Text = "13.56 MHz (Standard)";
			this.checkBox_1356.Click += new System.EventHandler(this.checkBoxes_Click);
			// 
			// checkBox_serial
			// 
			this.checkBox_serial.Checked = true;
			this.checkBox_serial.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox_serial.Location = new System.Drawing.Point(16, 24);
			this.checkBox_serial.Size = new System.Drawing.Size(168, 20);
			this.checkBox_serial.Text = "Standard serial (Standard)";
			this.checkBox_serial.Click += new System.EventHandler(this.checkBoxes_Click);
			// 
			// label_Connect
			// 
			this.label_Connect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.label_Connect.ForeColor = System.Drawing.Color.Blue;
			this.label_Connect.Location = new System.Drawing.Point(8, 232);
			this.label_Connect.Size = new System.Drawing.Size(80, 16);
			this.label_Connect.Text = "Connecting...";
			this.label_Connect.Visible = false;
			// 
			// Form_Settings
			//
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.ClientSize = new System.Drawing.Size(216, 254);
			this.Controls.Add(this.label_Connect);
			this.Controls.Add(this.checkBox_serial);
			this.Controls.Add(this.checkBox_1356);
			this.Controls.Add(this.checkBox_125);
			this.Controls.Add(this.checkBox_USB);
			this.Controls.Add(this.checkBox_CF_direct);
			this.Controls.Add(this.checkBox_BTSPP);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.MaximizeBox = false;
			this.Text = "Select settings...";
		
		}

		/// <summary>
		/// Uncheck all checkboxes of peripherals, except this sender...
		/// </summary>
		void CheckCheckBox_Peripheral(object sender)
		{
			// Only the other boxes are cleared; the clicked box keeps the state the click gave it.
			// Clicking the already checked box therefore leaves the group empty, which
			// Get_PortType reads as serial.
			if ((sender as CheckBox)!=checkBox_serial)
				checkBox_serial.Checked=false;
			if ((sender as CheckBox)!=checkBox_BTSPP)
				checkBox_BTSPP.Checked=false;
			if ((sender as CheckBox)!=checkBox_CF_direct)
				checkBox_CF_direct.Checked=false;
			if ((sender as CheckBox)!=checkBox_USB)
				checkBox_USB.Checked=false;
		}

		/// <summary>
		/// Uncheck all checkboxes of the interfaces, except this sender...
		/// </summary>
		void CheckCheckBox_IntType(object sender)
		{
			// As with peripherals, clicking the checked box leaves both unchecked, which
			// Get_IntType reads as 13.56 MHz.
			if ((sender as CheckBox)!=checkBox_125)
				checkBox_125.Checked=false;
			if ((sender as CheckBox)!=checkBox_1356)
				checkBox_1356.Checked=false;
		}

		/// <summary>
		/// Keep one checkbox of the group to which the sender belongs...
		/// </summary>
		void CheckCheckBox(object sender)
		{
			// Peripherals
			if	((sender as CheckBox)==checkBox_BTSPP	||
				(sender as CheckBox)==checkBox_CF_direct||
				(sender as CheckBox)==checkBox_serial	||
				(sender as CheckBox)==checkBox_USB)
				CheckCheckBox_Peripheral(sender);
			
			// Interfaces
			else
				CheckCheckBox_IntType(sender);
		}

		/// <summary>
		/// Checkbox clicked...
		/// </summary>
		void checkBoxes_Click(object sender, System.EventArgs e)
		{
			// All six check boxes share this handler; CheckCheckBox routes by reference, so any
			// sender outside the four peripheral boxes is treated as an interface box.
			CheckCheckBox(sender);
		}

		/// <summary>
		/// Returns the desired interface type.
		/// </summary>
		public CALTATRA.RFIDReader.RFIDClass.DriverInterfaceType Get_IntType()
		{
			// 125 kHz is tested first. With neither box checked, the result falls back to 13.56
			// MHz, matching the box checked at design time.
			if (checkBox_125.Checked==true)
				return CALTATRA.RFIDReader.RFIDClass.DriverInterfaceType.TYPE_125kHz;
			else if (checkBox_1356.Checked==true)
				return CALTATRA.RFIDReader.RFIDClass.DriverInterfaceType.TYPE_1356kHz;
			else
				return CALTATRA.RFIDReader.RFIDClass.DriverInterfaceType.TYPE_1356kHz;
		}

		/// <summary>
		/// Returns the peripheral type selected.
		/// </summary>
		public CALTATRA.RFIDReader.RFIDClass.DriverPortType Get_PortType()
		{
			// Tested in fixed order, so the first checked box wins. With none checked, the result
			// falls back to TYPE_CF_OR_SERIAL, the same as the serial box.
			if (checkBox_serial.Checked==true)
				return CALTATRA.RFIDReader.RFIDClass.DriverPortType.TYPE_CF_OR_SERIAL;
			else if (checkBox_USB.Checked==true)
				return CALTATRA.RFIDReader.RFIDClass.DriverPortType.TYPE_USB;
			else if (checkBox_CF_direct.Checked==true)
				return CALTATRA.RFIDReader.RFIDClass.DriverPortType.TYPE_CF_VIA_ELSERIAL;
			else if (checkBox_BTSPP.Checked==true)
				return CALTATRA.RFIDReader.RFIDClass.DriverPortType.TYPE_BT_SERIAL;
			else
				return CALTATRA.RFIDReader.RFIDClass.DriverPortType.TYPE_CF_OR_SERIAL;
		}

		/// <summary>
		/// Set the peripheral type checkboxes according to the parameter.
		/// </summary>
		public void Set_PortType(CALTATRA.RFIDReader.RFIDClass.DriverPortType PortType)
		{
			// Clearing all four first leaves at most one checked. A value with no case hits
			// default and leaves all cleared, which Get_PortType then reports as
			// TYPE_CF_OR_SERIAL.
			checkBox_serial.Checked=false;
			checkBox_BTSPP.Checked=false;
			checkBox_CF_direct.Checked=false;
			checkBox_USB.Checked=false;
			switch (PortType)
			{
				case CALTATRA.RFIDReader.RFIDClass.DriverPortType.TYPE_CF_OR_SERIAL:
					checkBox_serial.Checked=true;
					break;
				case CALTATRA.RFIDReader.RFIDClass.DriverPortType.TYPE_USB:
					checkBox_USB.Checked=true;
					break;
				case CALTATRA.RFIDReader.RFIDClass.DriverPortType.TYPE_CF_VIA_ELSERIAL:
					checkBox_CF_direct.Checked=true;
					break;
				case CALTATRA.RFIDReader.RFIDClass.DriverPortType.TYPE_BT_SERIAL:
					checkBox_BTSPP.Checked=true;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Set the interface type checkboxes according to the parameter.
		/// </summary>
		public void Set_InterfaceType(CALTATRA.RFIDReader.RFIDClass.DriverInterfaceType InterfaceType)
		{
			// A value other than the two cases leaves both cleared, read back by Get_IntType as
			// 13.56 MHz.
			checkBox_1356.Checked=false;
			checkBox_125.Checked=false;
			switch (InterfaceType)
			{
				case CALTATRA.RFIDReader.RFIDClass.DriverInterfaceType.TYPE_1356kHz:
					checkBox_1356.Checked=true;
					break;
				case CALTATRA.RFIDReader.RFIDClass.DriverInterfaceType.TYPE_125kHz:
					checkBox_125.Checked=true;
					break;
			}
		}

		public bool Is_OK()
		{
			return this.Result_OK;
		}
		public void SetMainForm(object sender)
		{
			MainForm=sender;
		}

		/// <summary>
		/// OK clicked...
		/// </summary>
		void button_OK_Click(object sender, EventArgs e)
		{
			label_Connect.Visible=true;
			// Forces the newly visible label to paint now, before SetDialogState runs on this
			// thread and the form closes.
			this.Refresh();
			(MainForm as CALTATRA.ClassTest.Form_Main).SetDialogState(true);
			this.Close();
		}

		/// <summary>
		/// Cancel clicked...
		/// </summary>
		void button_Cancel_Click(object sender, EventArgs e)
		{
			(MainForm as CALTATRA.ClassTest.Form_Main).SetDialogState(false);
			this.Close();
		}
	}
}
