/*
 * Drives the main window through its own controls, as a user would. Each Run writes a field file
 * and stored hardware settings, then builds and shows Form_Main so it starts from them, and always
 * closes the form afterwards. Private controls are reached by reflection, and the Windows message
 * loop is pumped until a timer, worker or dialog has produced its result. Modal windows opened by
 * a click are answered from a WinForms timer. The timer finds the window in Application.OpenForms
 * and acts on it while the click is still blocked inside the window's modal loop.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CALTATRA.ClassTest;
using CALTATRA.RFIDReader;
using PeriphInt_Settings;
using SaveSettings_VB;
using Xunit;

namespace CALTATRA.Tests
{
	/// <summary>
	/// The main window's jobs, with Form_Main created as Main creates it, on a field and stored
	/// settings written here.
	/// </summary>
	public class MainWindowTests
	{
		/// <summary>
		/// Reaches private instance members. Field names passed to Get must match Form_Main's
		/// declarations exactly, because GetField returns null for an unknown name and GetValue
		/// then throws.
		/// </summary>
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		Form_Main form;

		T Get<T>(string name)
		{
			return (T)typeof(Form_Main).GetField(name, Private).GetValue(form);
		}

		/// <summary>
		/// Read anew on each access, so it returns whatever object the form's field holds at that
		/// moment.
		/// </summary>
		RFIDClass Reader { get { return Get<RFIDClass>("Reader"); } }

		static void Pump(Func<bool> done)
		{
			// At most 500 rounds of 10 ms, about 5 s. DoEvents lets the form's timers and
			// BeginInvoke calls run on this thread while waiting. The final Assert fails the test
			// if the condition never came true.
			for (int i = 0; i < 500 && !done(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Assert.True(done());
		}

		static void Pump(int milliseconds)
		{
			// Waits a fixed time but keeps handling messages, so form timers still tick instead of
			// the thread sitting blocked.
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		static void Store(string port, bool anticollision)
		{
			// Writes under app "Settings", section "HardwareSettings", the place
			// Interaction.SaveSetting uses, so a form created afterwards starts with these values.
			var settings = new CSettings(true);
			Action<string, int> store = (key, value) => settings.SaveSetting("Settings", "HardwareSettings", key, value);
			settings.SaveSetting("Settings", "HardwareSettings", "PortName", port);
			settings.SaveSetting("Settings", "HardwareSettings", "DriverAnticollisionMode", anticollision);
			store("PortType", 0);
			store("InterfaceType", 1356);
			store("DriverTimeOut", 50);
			store("DriverSystemMask", 0x1ff);
			store("From", 0);
			store("Length", 15);
			store("Max_Length", 112);
			store("Max_From", 112);
			// At 10000 ms the grid timer does not fire during a short test;
			// IdentifyListsTheIdentifiersAndSelectsOne relies on the grid staying empty until
			// Cancel.
			store("GridRefresh", 10000);
		}

		void Start()
		{
			form = new Form_Main();
			form.Show();
		}

		void Start(string port, bool anticollision = false)
		{
			// The field comes first, so the reader the form opens on COM2: finds reader ID 4711
			// and the tags.
			ReaderTests.WriteField();
			Store(port, anticollision);
			Start();
		}

		void Close()
		{
			form.Close();
			// Waiting for disposal lets the form's closing work, including saving its settings,
			// finish before the next Run builds a new form.
			Pump(() => form.IsDisposed);
		}

		void Run(string port, Action test, bool anticollision = false)
		{
			Start(port, anticollision);
			try
			{
				test();
			}
			finally
			{
				// Runs even when an assertion throws, so a failed test does not leave a form open
				// for the next one.
				Close();
			}
		}

		void Click(string button)
		{
			// PerformClick runs the Click handlers synchronously. If a handler shows a modal
			// window, this call returns only after that window closes, which is why Answer exists.
			Get<Button>(button).PerformClick();
		}

		void ShowTab(string page)
		{
			Get<TabControl>("tabControl_Main").SelectedTab = Get<TabPage>(page);
		}

		/// <summary>
		/// Clicks, then answers the first window of that type that opens (a modal one while the
		/// click runs) on its own thread.
		/// </summary>
		static void Answer(string windowType, Action click, Action<Form> answer)
		{
			bool answered = false;
			// A WinForms timer ticks on the UI thread, and that includes ticks inside the modal
			// loop of a ShowDialog, so it can find the window while click() has not returned.
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.GetType().Name == windowType && !answered)
					{
						answered = true;
						timer.Stop();
						// BeginInvoke queues the answer to run after the tick returns, on the
						// window's thread, so closing the window does not happen inside the timer
						// handler.
						f.BeginInvoke(new MethodInvoker(() => answer(f)));
						return;
					}
				}
			};
			timer.Start();
			click();
			// The first pump waits until the window was found. The extra 300 ms lets the queued
			// answer run and the modal loop unwind before the timer is disposed.
			Pump(() => answered);
			Pump(300);
			timer.Dispose();
		}

		static string MessageBoxText(Action click)
		{
			string text = null;
			Answer("MessageBoxForm", click, box =>
			{
				// Title, ": ", then the private msgbox_text field. An empty title gives ": Please
				// select an Identifier!" as in ReadTextWithoutATagOrASelectedIdentifier.
				text = box.Text + ": " + box.GetType().GetField("msgbox_text", Private).GetValue(box);
				box.Close();
			});
			return text;
		}

		/// <summary>
		/// Opens a port menu item's dialog, clicks its boxes and then its button; returns the
		/// port type and frequency that it showed on opening.
		/// </summary>
		string Settings(string portMenu, string button, params string[] boxes)
		{
			string shown = null;
			Answer("Form_Settings", () => Get<MenuItem>(portMenu).PerformClick(), f =>
			{
				var dialog = (Form_Settings)f;
				Func<string, Control> control = name => (Control)typeof(Form_Settings).GetField(name, Private).GetValue(dialog);
				// Taken before any box is pressed, so it shows the dialog's state on opening, not
				// the choice being made.
				shown = dialog.Get_PortType() + " " + dialog.Get_IntType();
				foreach (string box in boxes)
					Press(control(box));
				((Button)control(button)).PerformClick();
			});
			return shown;
		}

		/// <summary>
		/// A click on a control that has no PerformClick.
		/// </summary>
		internal static void Press(Control control)
		{
			// OnClick is protected, so it is called by reflection. Invoke dispatches to the
			// control's own override, so for example a CheckBox runs its own click handling before
			// the Click handlers.
			typeof(Control).GetMethod("OnClick", Private).Invoke(control, new object[] { EventArgs.Empty });
		}

		string StatusAfterATick()
		{
			// Gives the form's own update 1.5 s to write the connection state to the status bar.
			Pump(1500);
			return Get<StatusBar>("StatusBar_Main").Text;
		}

		[Fact]
		public void StartShowsTheConnectionState()
		{
			Run("COM2:", () =>
			{
				// 4711 is the ID on the field's "reader COM2:" line.
				Assert.Equal("READER ID 4711, driver ver 0x1.0x0 present.", StatusAfterATick());
				Assert.True(Get<MenuItem>("menuItem_COM2").Checked);
			});
			// COM3: has no reader line in the field, and the empty port name below is refused
			// outright.
			Run("COM3:", () => Assert.Equal("No READER connected, driver ver 0x1.0x0 ready.", StatusAfterATick()));
			Run("", () => Assert.Equal("Port NOT valid!", StatusAfterATick()));
		}

		[Fact]
		public void PortMenuReopensTheReaderWithTheDialogsChoice()
		{
			Run("", () =>
			{
				// The dialog opened with serial and 13.56 kHz. Pressing USB and 125 and then OK
				// reopens the reader on COM2: with those two types.
				Assert.Equal("TYPE_CF_OR_SERIAL TYPE_1356kHz", Settings("menuItem_COM2", "button_OK", "checkBox_USB", "checkBox_125"));
				Assert.Equal("READER ID 4711, driver ver 0x1.0x0 present.", StatusAfterATick());
				Assert.True(Get<MenuItem>("menuItem_COM2").Checked);
				Assert.Equal(RFIDClass.DriverPortType.TYPE_USB, Reader.Get_DriverPortType());
				Assert.Equal(RFIDClass.DriverInterfaceType.TYPE_125kHz, Reader.Get_DriverInterfaceType());

				// Cancel changes nothing; the dialog opens with the current choice.
				Assert.Equal("TYPE_USB TYPE_125kHz", Settings("menuItem_COM3", "button_Cancel"));
				Assert.Equal("COM2:", Reader.Get_DriverPortName());
				Assert.True(Get<MenuItem>("menuItem_COM2").Checked);
				Assert.False(Get<MenuItem>("menuItem_COM3").Checked);
			});
		}

		[Fact]
		public void IdentifyListsTheIdentifiersAndSelectsOne()
		{
			Run("COM2:", () =>
			{
				var grid = Get<DataGrid>("dataGrid_UID");
				var table = (DataTable)grid.DataSource;
				Click("button_ReadTag");
				// Waits until the scan worker has gathered more than four entries, so both tags
				// have been seen.
				Pump(() => Reader.Get_Data().Count > 4);
				// The grid refreshes every 10 s here, so what it shows comes from Cancel's flush.
				Assert.Equal(0, table.Rows.Count);
				Click("button_Cancel");
				// Cancel moves what the scan gathered into the table: one row per tag, Tag1 first.
				Assert.Equal(2, table.Rows.Count);
				Assert.Equal(ReaderTests.Tag1, grid[0, 0]);
				Assert.Equal(ReaderTests.Tag2, grid[1, 0]);
				Assert.True((int)grid[1, 1] > 1);

				grid.CurrentCell = new DataGridCell(1, 0);
				// Pressing the grid on row 1 selects Tag2 for both labels; pressing the same row
				// again clears the selection to "none".
				Press(grid);
				Assert.Equal(ReaderTests.Tag2, Get<Label>("label_SelUID").Text);
				Assert.Equal(ReaderTests.Tag2, Get<Label>("label_SelUID2").Text);
				Press(grid);
				Assert.Equal("none", Get<Label>("label_SelUID").Text);
			}, true);
			Run("COM3:", () => Assert.Equal("Info: No reader connected!", MessageBoxText(() => Click("button_ReadTag"))));
		}

		void WriteText(string text)
		{
			Get<TextBox>("Edit_TextDemo").Text = text;
			Click("button_WriteText");
			Pump(() => !Get<System.Windows.Forms.Timer>("timer_WriteProgress").Enabled);
			Assert.Equal(Color.Green, Get<Panel>("panel_ReadWrite").BackColor);
		}

		string ReadText()
		{
			Click("button_ReadText");
			Pump(() => !Get<System.Windows.Forms.Timer>("timer_ShowData").Enabled);
			return Get<TextBox>("Edit_TextDemo").Text;
		}

		[Fact]
		public void WrittenTextIsReadFromTheChosenArea()
		{
			Run("COM2:", () =>
			{
				ShowTab("tabPage_TextDemo");
				// Indices 4 and 9 show "4" and "10" (see ClosingSavesWhatTheNextStartRestores), so
				// writes cover 10 bytes from byte 4.
				Get<ComboBox>("comboBox_From").SelectedIndex = 4;
				Get<ComboBox>("comboBox_Length").SelectedIndex = 9;
				WriteText("Hello tag");
				// Only the area's remaining bytes are written as zeros, so the read gives "Hi" and
				// not "Hillo tag".
				WriteText("Hi");
				// The rest of the area was written with zeros.
				Assert.Equal("Hi", ReadText());

				Get<ComboBox>("comboBox_From").SelectedIndex = 5;
				// Moving the start one entry later drops the "H" and reads only "i".
				Assert.Equal("i", ReadText());
			});
		}

		[Fact]
		public void ReadTextWithoutATagOrASelectedIdentifier()
		{
			Run("COM2:", () =>
			{
				ShowTab("tabPage_TextDemo");
				// With anticollision on and no identifier picked, reading shows a message box and
				// leaves an info text.
				Assert.Equal(": Please select an Identifier!", MessageBoxText(() => Click("button_ReadText")));
				Pump(() => !Get<System.Windows.Forms.Timer>("timer_ShowData").Enabled);
				Assert.Equal("Info: no selected identifier (anticollision)...", Get<TextBox>("Edit_TextDemo").Text);

				// The menu click toggles anticollision off. Unticking ISO15693 then leaves no
				// system that finds a tag, so the read reports "no tag".
				Get<MenuItem>("menuItem_Anticol").PerformClick();
				ShowTab("tabPage_Settings");
				Press(Get<CheckBox>("checkBox_ISO15693_Enable"));
				ShowTab("tabPage_TextDemo");
				Click("button_ReadText");
				Pump(() => Get<TextBox>("Edit_TextDemo").Text == "Info: no tag...");
				Click("button_CancelText");
			}, true);
		}

		[Fact]
		public void AnticollisionReadsAndWritesTheSelectedIdentifier()
		{
			Run("COM2:", () =>
			{
				Click("button_ReadTag");
				// Two entries are enough to put Tag1 in row 0 and Tag2 in row 1 after Cancel.
				Pump(() => Reader.Get_Data().Count > 2);
				Click("button_Cancel");
				var grid = Get<DataGrid>("dataGrid_UID");

				ShowTab("tabPage_TextDemo");
				grid.CurrentCell = new DataGridCell(1, 0);
				Press(grid);
				WriteText("second");
				grid.CurrentCell = new DataGridCell(0, 0);
				Press(grid);
				Assert.Equal(ReaderTests.Tag1, Get<Label>("label_SelUID2").Text);
				// Tag1 was never written, so its area reads back empty. Each identifier has its
				// own memory.
				Assert.Equal("", ReadText());
				grid.CurrentCell = new DataGridCell(1, 0);
				Press(grid);
				Assert.Equal("second", ReadText());
			}, true);
		}

		[Fact]
		public void TemperatureIsShownAndLogged()
		{
			Run("COM2:", () =>
			{
				ShowTab("tabPage_Temp");
				Click("button_GetTemp");
				// The 23.50 on Tag2's field line, formatted with the current culture's decimal
				// separator, as the form shows it.
				string shown = "T=" + 23.50m.ToString("F2") + "°C";
				Pump(() => Get<Label>("label_Temp").Text == shown);
				var log = Get<ListBox>("listBox_TELID").Items;
				Assert.Equal(new object[] { shown, "<<<<<>>>>>", "" }, new[] { log[1], log[2], log[3] });
				Click("button_CancelTemp");
				// Cancel empties the log and resets the label.
				Assert.Empty(log);
				Assert.Equal("--- °C", Get<Label>("label_Temp").Text);
			});
		}

		void ExecuteIO(int command, string result)
		{
			Get<ListBox>("listBox_IOCommands").SelectedIndex = command;
			Click("button_ExecuteIO");
			Pump(() => Get<Label>("Label_IOResult").Text == result);
		}

		void CancelIO()
		{
			Click("button_CancelIO");
			Pump(() => !Get<System.Windows.Forms.Timer>("Timer_IO").Enabled);
		}

		[Fact]
		public void IOCommandsSetAndReadTheLines()
		{
			Run("COM2:", () =>
			{
				ShowTab("tabPage_IO");
				// 0x28 is the field's first inputs value, binary 0010 1000, and it leaves boxes 0
				// and 2 checked.
				ExecuteIO(0, "Result of IN operation: 0x28");
				Assert.Equal(new[] { true, false, true, false }, new[] { Get<CheckBox>("checkBox_0").Checked,
					Get<CheckBox>("checkBox_1").Checked, Get<CheckBox>("checkBox_2").Checked, Get<CheckBox>("checkBox_3").Checked });
				Assert.Equal(Color.Green, Get<Panel>("panel_IO").BackColor);
				CancelIO();

				// Outputs are set from boxes 0 and 1; the lines read back with the inputs.
				Get<CheckBox>("checkBox_0").Checked = true;
				ExecuteIO(2, "Result of I/O operation: ");
				Pump(() => Get<Panel>("panel_IO").BackColor == Color.Green);
				CancelIO();
				// 0x68 is 0x28 plus 0x40, the output that box 0 set through command 2.
				ExecuteIO(0, "Result of IN operation: 0x68");
				CancelIO();
				Get<CheckBox>("checkBox_1").Checked = true;
				ExecuteIO(3, "Result of I/O operation: ");
				Pump(() => Get<Panel>("panel_IO").BackColor == Color.Green);
				CancelIO();
				// 0x3 is the field's second inputs value 0x01 plus 0x02, the output that box 1 set
				// through command 3.
				ExecuteIO(1, "Result of IN operation: 0x3");
				CancelIO();
			});
			Run("", () =>
			{
				ShowTab("tabPage_IO");
				// With no valid port the command fails with 0x1 and the panel turns red.
				ExecuteIO(0, "Error in I/O operation: 0x1");
				Assert.Equal(Color.Red, Get<Panel>("panel_IO").BackColor);
				CancelIO();
			});
		}

		[Fact]
		public void SettingsTabAndOptionsSetTheReader()
		{
			Run("COM2:", () =>
			{
				ShowTab("tabPage_Settings");
				Press(Get<CheckBox>("checkBox_iIDL_Enable"));
				// Unticking the iIDL box removes GROUP_IIDL from the reader's system mask at once.
				Assert.Equal(RFIDClass.DriverRFIDSystems.DEFAULT & ~RFIDClass.DriverRFIDSystems.GROUP_IIDL, Reader.Get_DriverSystemMask());
				Get<ComboBox>("comboBox_timeOut").SelectedIndex = 7;
				Assert.Equal(RFIDClass.DriverTimeOut.TIMEOUT_200, Reader.Get_DriverTimeout());
				Get<NumericUpDown>("numericUpDown_GridRefresh").Value = 300;
				// The refresh value is used directly as the grid timer's interval in milliseconds.
				Assert.Equal(300, Get<System.Windows.Forms.Timer>("timer_ShowUID").Interval);

				// Stored as false by Store, so one click turns anticollision on.
				Get<MenuItem>("menuItem_Anticol").PerformClick();
				Assert.True(Get<MenuItem>("menuItem_Anticol").Checked);
				Assert.True(Reader.Get_AnticollisionMode());
				Get<MenuItem>("menuItem_PrLowest").PerformClick();
				Assert.True(Get<MenuItem>("menuItem_PrLowest").Checked);
				Assert.False(Get<MenuItem>("menuItem_PrNorm").Checked);
				Assert.Equal(ThreadPriority.Lowest, Reader.Get_ThreadPriority());

				Assert.Equal("Demonstration Software: CALTATRA iID(R)3000 PRO .Net based RFID demo application V2007-July",
					MessageBoxText(() => Get<MenuItem>("menuItem_About").PerformClick()));
			});
		}

		[Fact]
		public void ClosingSavesWhatTheNextStartRestores()
		{
			Run("COM2:", () =>
			{
				// Switches to COM3:, where no reader answers, so the restored start below can be
				// told from the stored COM2:.
				Settings("menuItem_COM3", "button_OK");
				Get<ComboBox>("comboBox_timeOut").SelectedIndex = 7;
				Get<ComboBox>("comboBox_From").SelectedIndex = 4;
				Get<ComboBox>("comboBox_Length").SelectedIndex = 9;
				Get<MenuItem>("menuItem_Anticol").PerformClick();
			});
			// No new settings are stored here, so the form starts from what Close saved.
			// READER_FIELD still names the field written by the first Run.
			Start();
			try
			{
				Assert.True(Get<MenuItem>("menuItem_COM3").Checked);
				Assert.Equal("No READER connected, driver ver 0x1.0x0 ready.", StatusAfterATick());
				Assert.Equal("200", Get<ComboBox>("comboBox_timeOut").Text);
				Assert.Equal("4", Get<ComboBox>("comboBox_From").Text);
				Assert.Equal("10", Get<ComboBox>("comboBox_Length").Text);
				Assert.True(Get<MenuItem>("menuItem_Anticol").Checked);
			}
			finally
			{
				Close();
			}
		}
	}
}
