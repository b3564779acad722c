/*
 * Checks the port settings dialog on its own. In each of its two checkbox groups (peripheral and
 * frequency) a click leaves only the clicked box ticked, and the type getters return what the
 * setters set. Parallel test runs are turned off for the whole assembly, because the tests share
 * stored settings, the READER_FIELD variable and the UI.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using CALTATRA.RFIDReader;
using PeriphInt_Settings;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CALTATRA.Tests
{
	public class SettingsDialogTests
	{
		static CheckBox Box(Form_Settings f, string name)
		{
			// GetField returns null for a wrong name, so a mistyped box name throws here instead
			// of testing nothing.
			return (CheckBox)typeof(Form_Settings).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
		}

		[Fact]
		public void AClickKeepsOnlyThatBoxOfItsGroup()
		{
			using (var f = new Form_Settings())
			{
				// Goes through Control.OnClick, as a real click would, so the dialog's group
				// handling runs.
				MainWindowTests.Press(Box(f, "checkBox_USB"));
				Assert.True(Box(f, "checkBox_USB").Checked);
				Assert.False(Box(f, "checkBox_serial").Checked);
				Assert.Equal(RFIDClass.DriverPortType.TYPE_USB, f.Get_PortType());

				MainWindowTests.Press(Box(f, "checkBox_BTSPP"));
				Assert.False(Box(f, "checkBox_USB").Checked);
				Assert.Equal(RFIDClass.DriverPortType.TYPE_BT_SERIAL, f.Get_PortType());

				// The frequency group is left alone by a peripheral click, and the other way round.
				Assert.True(Box(f, "checkBox_1356").Checked);
				MainWindowTests.Press(Box(f, "checkBox_125"));
				Assert.False(Box(f, "checkBox_1356").Checked);
				Assert.Equal(RFIDClass.DriverInterfaceType.TYPE_125kHz, f.Get_IntType());
				Assert.True(Box(f, "checkBox_BTSPP").Checked);
			}
		}

		[Fact]
		public void TypesThatAreSetAreReadBack()
		{
			using (var f = new Form_Settings())
			{
				// Each port type value in turn must survive a set and get round trip.
				foreach (RFIDClass.DriverPortType type in Enum.GetValues(typeof(RFIDClass.DriverPortType)))
				{
					f.Set_PortType(type);
					Assert.Equal(type, f.Get_PortType());
				}
				f.Set_InterfaceType(RFIDClass.DriverInterfaceType.TYPE_125kHz);
				Assert.Equal(RFIDClass.DriverInterfaceType.TYPE_125kHz, f.Get_IntType());
				f.Set_InterfaceType(RFIDClass.DriverInterfaceType.TYPE_1356kHz);
				Assert.Equal(RFIDClass.DriverInterfaceType.TYPE_1356kHz, f.Get_IntType());
			}
		}
	}
}
