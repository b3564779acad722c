/*
 * Exercises RFIDClass directly, without a window. WriteField describes a reader on COM2:, three
 * tags and the input lines in a temp file, and points the READER_FIELD environment variable at it.
 * WithReader writes a field, opens COM2: as a 13.56 kHz serial reader, and afterwards always stops
 * the worker thread, closes and disposes. Worker operations are started with Start_Thread, and the
 * tests wait on a flag exposed by a small subclass before reading the results.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using CALTATRA.RFIDReader;
using Xunit;

namespace CALTATRA.Tests
{
	/// <summary>
	/// RFIDClass against the stand-in driver in stubs/, on a field written here.
	/// </summary>
	public class ReaderTests
	{
		/// <summary>
		/// The field's 16-digit UIDs written as spaced hex pairs, the form in which Get_Data and
		/// the grid give them back.
		/// </summary>
		internal const string Tag1 = "E0 04 01 00 A1 B2 C3 D4";
		internal const string Tag2 = "E0 04 01 50 12 34 56 78";

		internal static void WriteField()
		{
			// A new name on each call, so a test never reads a field left by another.
			string path = Path.Combine(Path.GetTempPath(), "field-" + Guid.NewGuid().ToString("N") + ".txt");
			// Tag2's "1 112" come back below as type 1, system 1 and max length 112, and its 23.50
			// as the temperature. The inputs 0x28 and 0x01 are read back by the two IO commands.
			File.WriteAllText(path,
				"reader COM2: 4711\n" +
				"tag ISO15693 E0040100A1B2C3D4 1 112\n" +
				"tag ISO15693 E004015012345678 1 112 23.50\n" +
				"tag IIDL 00000000CAFE0042 2 0\n" +
				"inputs 0x28 0x01\n");
			Environment.SetEnvironmentVariable("READER_FIELD", path);
		}

		internal static void WaitFor(Func<bool> done)
		{
			// About 5 s at most; no message pumping is needed because no window is involved.
			for (int i = 0; i < 500 && !done(); i++)
				Thread.Sleep(10);
			Assert.True(done());
		}

		class Reader : RFIDClass
		{
			/// <summary>
			/// Exposes the protected running flag, so a test can wait until a worker thread has
			/// ended.
			/// </summary>
			public bool Running { get { return m_bThread_Is_Running; } }
		}

		static void WithReader(Action<Reader> test)
		{
			WriteField();
			var reader = new Reader();
			try
			{
				Assert.True(reader.Reader_OpenInterface(RFIDClass.DriverInterfaceType.TYPE_1356kHz,
					RFIDClass.DriverPortType.TYPE_CF_OR_SERIAL, "COM2:"));
				test(reader);
			}
			finally
			{
				// The worker is stopped before the interface it uses is closed.
				reader.Stop_Running_Thread();
				reader.Reader_CloseInterface();
				reader.Dispose();
			}
		}

		[Fact]
		public void OpeningAPortTellsWhetherAReaderAnswers()
		{
			WithReader(reader =>
			{
				Assert.Equal(RFIDClass.DriverReaderState.STATE_READER_CONNECTED, reader.Get_ReaderState());
				Assert.Equal(4711, reader.Get_ReaderID());
				Assert.Equal("READER ID 4711, driver ver 0x1.0x0 present.", reader.Get_ConnectionInformationAsText());

				// Reopening on a port without a reader returns false and changes the reported
				// state.
				Assert.False(reader.Reader_OpenInterface(RFIDClass.DriverInterfaceType.TYPE_1356kHz,
					RFIDClass.DriverPortType.TYPE_CF_OR_SERIAL, "COM3:"));
				Assert.Equal(RFIDClass.DriverReaderState.STATE_NO_READER_CONNECTED, reader.Get_ReaderState());
				Assert.StartsWith("No READER connected", reader.Get_ConnectionInformationAsText());

				Assert.False(reader.Reader_OpenInterface(RFIDClass.DriverInterfaceType.TYPE_1356kHz,
					RFIDClass.DriverPortType.TYPE_CF_OR_SERIAL, ""));
				Assert.Equal("Port NOT valid!", reader.Get_ConnectionInformationAsText());
				Assert.False(reader.Reader_IsInitialized());
			});
		}

		[Fact]
		public void ScanListsTheTagsInTheField()
		{
			WithReader(reader =>
			{
				reader.Set_AnticollisionMode(true);
				Assert.True(reader.Start_Thread(RFIDClass.DriverThreadType.TYPE_SCAN_TAG));
				WaitFor(() => reader.Get_Data().Count >= 2);
				reader.Stop_Running_Thread();
				WaitFor(() => !reader.Running);
				Assert.Contains(Tag1, reader.Get_Data().ToArray());
				Assert.Contains(Tag2, reader.Get_Data().ToArray());

				// With hold, only the tag compared with answers; its parameters follow.
				byte count = 0;
				string[] uids = new string[10];
				// With 1 and Tag2 only that tag answers; the length, type and system asked for
				// next refer to it.
				Assert.True(reader.Get_TransponderUID(ref count, uids, 1, Tag2));
				Assert.Equal(1, count);
				Assert.Equal(Tag2, uids[0]);
				int size = 0, type = 0, system = 0;
				Assert.True(reader.Get_TransponderMaxLength(ref size));
				Assert.True(reader.Get_TransponderTagType(ref type));
				Assert.True(reader.Get_TransponderTagSystem(ref system));
				Assert.Equal(new[] { 112, 1, 1 }, new[] { size, type, system });

				// Without anticollision a single identifier is given.
				reader.Set_AnticollisionMode(false);
				// Without anticollision a single identifier is given: Tag1, the first tag in the
				// field.
				Assert.True(reader.Get_TransponderUID(ref count, uids));
				Assert.Equal(1, count);
				Assert.Equal(Tag1, uids[0]);
			});
		}

		[Fact]
		public void WrittenTextIsReadBack()
		{
			WithReader(reader =>
			{
				// 8 bytes from byte 4: "Hello" fills five, and the write pads the remaining three
				// with zeros, as the read below shows.
				reader.Set_ReadWrite_Area(4, 8);
				// A list taken with Get_Data, added to and handed back is kept.
				reader.Set_Data("Hel");
				var data = reader.Get_Data();
				data.Add((byte)'l');
				data.Add((byte)'o');
				reader.Set_Data(data);
				Assert.True(reader.Start_Thread(RFIDClass.DriverThreadType.TYPE_WRITE_TAG));
				WaitFor(() => !reader.Running);
				Assert.Equal(RFIDClass.DriverCommunicationInfo.INFO_WRITING_SUCCESSFUL, reader.Get_Communication_Info());

				Assert.True(reader.Start_Thread(RFIDClass.DriverThreadType.TYPE_READ_TAG));
				WaitFor(() => !reader.Running);
				Assert.Equal(RFIDClass.DriverCommunicationInfo.INFO_READING_SUCCESSFUL, reader.Get_Communication_Info());
				// Get_Data returns a list that ToArray(typeof(byte)) turns into a byte array.
				Assert.Equal(Encoding.ASCII.GetBytes("Hello\0\0\0"), reader.Get_Data().ToArray(typeof(byte)));
			});
		}

		[Fact]
		public void ReadsAreBoundedByBufferAndMemory()
		{
			WithReader(reader =>
			{
				byte[] read = new byte[17];
				Assert.True(reader.Reader_ReadBytes(new byte[8], 0, 40, read));
				// A 17-byte buffer gives 16 in its first byte, so the 40 bytes asked for are cut
				// to what fits.
				Assert.Equal(16, read[0]);

				// The length is clamped to the memory, but a range past its end fails.
				Assert.True(reader.Reader_ReadBytes(new byte[8], 0, 500, new byte[200]));
				Assert.False(reader.Reader_ReadBytes(new byte[8], 100, 40, new byte[41]));
				Assert.False(reader.Reader_WriteBytes(new byte[8], 100, 40, new byte[40], false));
			});
		}

		[Fact]
		public void ASystemSwitchedOffFindsNoTag()
		{
			WithReader(reader =>
			{
				reader.Set_DriverParameters(RFIDClass.DriverRFIDSystems.DEFAULT & ~RFIDClass.DriverRFIDSystems.GROUP_ISO15693,
					RFIDClass.DriverTimeOut.TIMEOUT_DEFAULT);
				byte count = 0;
				Assert.False(reader.Get_TransponderUID(ref count, new string[10]));
				// A nonzero result is a failure: with ISO15693 off, the temperature tag is not
				// found.
				Assert.NotEqual(0, reader.ReadTELIDTemperature());
			});
		}

		[Fact]
		public void TemperatureOfTheSensorTag()
		{
			WithReader(reader =>
			{
				Assert.Equal(0, reader.ReadTELIDTemperature());
				Assert.Equal(23.50m, reader.Get_Temperature());
			});
		}

		[Fact]
		public void OutputsThatAreSetAreReadBackWithTheInputs()
		{
			WithReader(reader =>
			{
				reader.Set_IO(0xC0);
				Assert.Equal(0, reader.TELID2IO_SetOut_2());
				Assert.Equal(0, reader.TELID2IO_ReadIn_4());
				// 0xE8 is the field's inputs 0x28 plus the 0xC0 that was set.
				Assert.Equal(0xE8, reader.Get_IO());

				reader.Set_IO(0x02);
				Assert.Equal(0, reader.iIDL_SetOut_2());
				Assert.Equal(0, reader.iIDL_ReadIn_2());
				// 0x03 is the field's 0x01 plus the 0x02 that was set.
				Assert.Equal(0x03, reader.Get_IO());

				reader.Reader_CloseInterface();
				// Once the interface is closed, the read fails.
				Assert.NotEqual(0, reader.iIDL_ReadIn_2());
			});
		}
	}
}
