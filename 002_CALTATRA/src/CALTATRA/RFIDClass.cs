using System; 
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Collections;
using CALTATRA.ClassTest;

namespace CALTATRA
{
namespace RFIDReader
{
	public class RFIDClass
	{
		#region enums
		public enum DriverCommunicationInfo:int
		{
			INFO_NO_TAG_FOUND = 0, 
			INFO_READING_FAILS = 1, 
			INFO_WRITING_FAILS = 2, 
			INFO_NO_ANTICOL_UID = 3, 
			INFO_TAG_FOUND = 4,
			INFO_NO_OPERATION_STARTED = 5,
			INFO_READING_SUCCESSFUL = 6,
			INFO_WRITING_SUCCESSFUL = 7,
			INFO_ILLEGAL_DATA = 8,
		}

		public enum DriverInterfaceType:int 
		{
			TYPE_125kHz			=	125 ,
			TYPE_1356kHz		=	1356,
			TYPE_PEN_BT_WITH_MEM_SUPPORT	= 16,
		}

		public struct DriverPortName
		{
			public const string NAME_NONE	=	"NONE:"	; 
			public const string NAME_COM1	=	"COM1:"	; 
			public const string NAME_COM2	=	"COM2:"	; 
			public const string NAME_COM3	=	"COM3:"	; 
			public const string NAME_COM4	=	"COM4:"	; 
			public const string NAME_COM5	=	"COM5:"	; 
			public const string NAME_COM6	=	"COM6:"	; 
			public const string NAME_COM7	=	"COM7:"	; 
			public const string NAME_COM8	=	"COM8:"	; 
			public const string NAME_COM9	=	"COM9:"	; 
			public const string NAME_COM10	=	"COM10:"	; 
			public const string NAME_COM11	=	"COM11:"	; 
			public const string NAME_COM12	=	"COM12:"	; 
			public const string NAME_COM13	=	"COM13:"	; 
			public const string NAME_COM14	=	"COM14:"	; 
			public const string NAME_COM15	=	"COM15:"	;
			public const string NAME_USB	=	"USB:"		; 
		};

		public enum DriverPortType:int 
		{
			TYPE_CF_OR_SERIAL	= 0x00,
			TYPE_CF_VIA_ELSERIAL= 0x01, 
			TYPE_BT_SERIAL		= 0x02, 
			TYPE_USB			= 0x04,
		}

		public enum DriverRFIDSystems:int 
		{
			GROUP_ISO15693		= 0x0001,
			GROUP_IIDL			= 0x0002,
			GROUP_IIDD			= 0x0004,
			GROUP_IIDG			= 0x0008,
			GROUP_64BITRO		= 0x0010,
			GROUP_ICODEUID		= 0x0020,
			GROUP_LEGICUID		= 0x0040,
			GROUP_ICODE1		= 0x0080,
			GROUP_MIFAREUL		= 0x0100,
			DEFAULT				= 0x01ff,
		}

		public enum DriverReaderState:int 
		{
			STATE_PORT_NOT_VALID = 0, 
			STATE_NO_READER_CONNECTED = 1, 
			STATE_READER_CONNECTED = 2
		}

		public enum DriverThreadType:int 
		{
			TYPE_SCAN_TAG	=	0, 
			TYPE_READ_TAG	=	1, 
			TYPE_WRITE_TAG	=	2, 
			TYPE_NONE		=	3
		}

		public enum DriverTimeOut:int
		{
			TIMEOUT_DEFAULT =	50,
			TIMEOUT_10 = 10, 
			TIMEOUT_20 = 20, 
			TIMEOUT_30 = 30, 
			TIMEOUT_40 = 40, 
			TIMEOUT_50 = 50, 
			TIMEOUT_100 = 100, 
			TIMEOUT_150 = 150, 
			TIMEOUT_200 = 200, 
			TIMEOUT_250 = 250, 
			TIMEOUT_300 = 300, 
			TIMEOUT_350 = 350, 
			TIMEOUT_400 = 400, 
			TIMEOUT_450 = 450, 
			TIMEOUT_500 = 500,
		} 
		#endregion

		#region constants
		public const int	INVALID_HANDLE_VALUE = -1;
		public const string DRIVER_NAME = "iiddrv30_pro.dll";
		#endregion 

		#region private dll imports
		//------- import driver pro up to v2.4
		//------- driver basic functions
		[DllImport(DRIVER_NAME)] 
		private static extern byte c_initialize();

		[DllImport(DRIVER_NAME)] 
		private static extern byte c_terminate();

		//------- identification
		[DllImport(DRIVER_NAME)] 
		private static extern byte c_identify( [MarshalAs(UnmanagedType.LPArray, SizeConst = 9)] byte[] Data);

		//------- read-write
		[DllImport(DRIVER_NAME)] 
		private static extern byte c_readbytes( 
			[MarshalAs(UnmanagedType.LPArray, SizeConst = 9)] byte[] Identifier, 
			int from, 
			int length, 
			[MarshalAs(UnmanagedType.LPArray, SizeConst = 256)] byte[] Data);

		[DllImport(DRIVER_NAME)] 
		private static extern byte c_writebytes( 
			[MarshalAs(UnmanagedType.LPArray, SizeConst = 9)] byte[] Identifier, 
			int from, 
			int length, 
			[MarshalAs(UnmanagedType.LPArray, SizeConst = 256)] byte[] Data, 
			bool locked);

		//------- reader ID for info / configuration / reader present
		[DllImport(DRIVER_NAME)] 
		private static extern byte c_read_reader_id(ref int reader_id, 
			[MarshalAs(UnmanagedType.LPArray, SizeConst = 8)] byte[] Data );
		
		//------- TELID temperature reading
		[DllImport(DRIVER_NAME)] 
		private static extern byte c_get_temperature(ref double TELID_Temperature, 
			[MarshalAs(UnmanagedType.LPArray, SizeConst = 8)] byte[] Data);
		//TELID2IO
		[DllImport(DRIVER_NAME)]
		private static extern int c_get_port_state(int ActualPort);
		
		//------- functions
		//-------- driver information
		[DllImport(DRIVER_NAME)] 
		private static extern byte c_get_driver_version(ref int ver_main, ref int ver_sub);

		//-------- driver configuration
		[DllImport(DRIVER_NAME)] 
		private static extern byte c_set_port_type(byte PortType, String PortName);

		[DllImport(DRIVER_NAME)] 
		private static extern byte c_set_system_mask(int newmask);

		[DllImport(DRIVER_NAME)] 
		private static extern int  c_get_system_mask();

		[DllImport(DRIVER_NAME)] 
		private static extern byte c_set_timeout(int newtimeout);

		[DllImport(DRIVER_NAME)] 
		private static extern int c_get_timeout();

		[DllImport(DRIVER_NAME)] 
		private static extern byte c_set_interface_type(int frequency);

		[DllImport(DRIVER_NAME)] 
		private static extern int c_get_handle();

		//-------- transponder information
		[DllImport(DRIVER_NAME)] 
		private static extern int c_get_transponder_parameters(
			ref int p_TagType, 
			ref int p_MaxLength, 
			ref int p_TagSystems, 
			ref int p_XtraParam, 
			[MarshalAs(UnmanagedType.LPArray, SizeConst = 16)] byte[] p_iIDByteArray);

		[DllImport(DRIVER_NAME)] 
		private static extern byte c_set_handle(int p_iPortHandle); 

		/*
	Name: c_identify_all
	Parameters: iByteArray	: UID Array     (in), max UID count 31
			iHold	: hold state	(in), values: 0 -> off
										1 -> on
			iCompare: the compare array	(in), has to be initialized

	RETURN
	byte value:			COM-ERROR	
		0			no error occured
				 
	comments
		Identification mode "Search all transponders and hold them quiet", like ISO
	*/
		[DllImport(DRIVER_NAME)] 
		private static extern byte c_identify_all( 
			[MarshalAs(UnmanagedType.LPArray, SizeConst = 256)] byte[] p_iByteArray, 
			byte p_iHold, 
			[MarshalAs(UnmanagedType.LPArray, SizeConst = 256)] byte[] p_iCompare);

		[DllImport(DRIVER_NAME)] 
		private static extern byte iso15693_read_uid_all(
			int p_iPortHandle, 
			ref byte p_iNrOfFound, 
			[MarshalAs(UnmanagedType.LPArray, SizeConst = 256)] byte[] p_iByteArray, 
			byte p_iHold, 
			[MarshalAs(UnmanagedType.LPArray, SizeConst = 256)] byte[] p_iCompare);

		[DllImport(DRIVER_NAME)] 
		private static extern byte iso15693_stop_read_uid_all(
			int p_iPortHandle);

		//------- addressed read/write
		[DllImport(DRIVER_NAME)] 
		private static extern byte iso15693_read_block_addressed(
			int p_iPortHandle, 
			ref byte p_iIdentifier,
			int p_iBlockAddress, 
			[MarshalAs(UnmanagedType.LPArray, SizeConst = 9)] byte[] p_iByteArray);

		[DllImport(DRIVER_NAME)] 
		private static extern byte iso15693_write_block_addressed(
			int p_iPortHandle, 
			ref byte p_iIdentifier,
			int p_iBlockAddress,        
			[MarshalAs(UnmanagedType.LPArray, SizeConst = 9)] byte[] p_iByteArray);
		#endregion

		#region IOExtender dll imports
		[DllImport(DRIVER_NAME)] 
		private static extern int iidl_c_read_in2(
			int Port, 
			ref byte param);
	
		[DllImport(DRIVER_NAME)] 
		private static extern int iidl_c_set_out2(
			int Port, 
			byte param);
		[DllImport(DRIVER_NAME)] 
		private static extern int telid2io_c_read_in(
			int Port, 
			ref byte param);
	
		[DllImport(DRIVER_NAME)] 
		private static extern int telid2io_c_set_out(
			int Port, 
			byte param);
		#endregion
		#region members
		//------- workspace and configuration variables
		protected DriverPortType		m_iPortType ;
		protected String				m_sPortName ;
		protected DriverInterfaceType	m_iInterfaceType;
		protected DriverTimeOut			m_iDriverTimeout ;
		protected DriverRFIDSystems		m_iDriverSystemMask ;
		protected int					m_iPortHandle;
		protected bool					m_bAnticolOn;
		public object lockobj = new object();
		//-------- Thread and running variables
		protected bool					m_bThread_Is_Running ;
		protected ThreadPriority		m_tpPriority;
		protected bool					m_bStop_Thread;
		protected String				m_sIdentifier;
		protected byte					m_iUIDCount;
		protected String				[] m_sIdentifiers;
		protected String				m_sSelected_UID;
		protected bool					m_bDisposing;
		protected DriverReaderState		m_Reader_State; //in oder to get the status of the MainThread...
		protected int					m_iReaderID;

		protected DriverThreadType		m_ttActiveThread;	//which thread is running now??

		protected System.Collections.ArrayList m_DataArray;
		//------- background thread to reconnect the reader
		protected Thread				ThreadCheckReader;
		protected Thread				ThreadPower;
		//-------- data variables
		protected bool					m_bOperation_successful;

		protected int					m_iRW_From;		//from and length from read and write
		protected int					m_iRW_Length;
		protected DriverCommunicationInfo	m_dcInformation;
		protected double TELID_Temperature = 0;//TELID
		protected bool OneTimeConnect;	//TELID2IO only one connect per reader
		protected byte ByteParam = 0;	//read byteparam
		#endregion

		#region telid to io, ask for temperature/ p5.1, set IO

		//1. TELID->Temperature
		//get temperature return const value
		public decimal Get_Temperature()
		{
			return Convert.ToDecimal(this.TELID_Temperature); //const value from dll import
		}

		//read temperature return error code
		public int ReadTELIDTemperature()
		{
			// The 9-byte buffer exceeds the 8 bytes declared for the import. The temperature
			// itself comes back through the TELID_Temperature field.
			byte[] Data = new byte[8+1]; //compiler needs
			return c_get_temperature(ref TELID_Temperature, Data);
		}

		//3. Get_IO
		public byte Get_IO()
		{
			return ByteParam;
		}

		public void Set_IO(byte Param)
		{
			ByteParam = Param;
		}
				
		public int TELID2IO_SetOut_2()
		{
			return telid2io_c_set_out(c_get_handle(), ByteParam);
		}

		public int TELID2IO_ReadIn_4()
		{
			// The read-in result is stored in ByteParam, the same field that Set_IO feeds to the
			// set-out calls. A read therefore replaces any pending output value.
			return telid2io_c_read_in(c_get_handle(), ref ByteParam);
		}

		//2. IIDL->IOExtender
		public int iIDL_SetOut_2()
		{
			return iidl_c_set_out2(c_get_handle(), ByteParam);
		}

		public int iIDL_ReadIn_2()
		{
			return iidl_c_read_in2(c_get_handle(), ref ByteParam);
		}
		#endregion

		#region constructor
		public RFIDClass()
		{
			//---- Configuration variables
			m_iPortType				= DriverPortType.TYPE_CF_OR_SERIAL;
			m_sPortName				= "COM2:";
			m_iInterfaceType		= DriverInterfaceType.TYPE_1356kHz;
			m_iDriverTimeout		= DriverTimeOut.TIMEOUT_DEFAULT;
			m_iDriverSystemMask		= DriverRFIDSystems.DEFAULT;
			m_iPortHandle			= INVALID_HANDLE_VALUE;
			m_bAnticolOn			= false;
			//-------- Thread and running variables
			m_bThread_Is_Running	= false;
			m_tpPriority			= ThreadPriority.Normal ;
			m_bStop_Thread			= false;
			m_sIdentifier			= "";
			m_iUIDCount				= 0;
			m_sIdentifiers			= new String[10];
			m_sSelected_UID			= "";
			m_bDisposing			= false;
			m_Reader_State			= DriverReaderState.STATE_PORT_NOT_VALID;
			m_iReaderID				= 0;
			m_ttActiveThread		= DriverThreadType.TYPE_NONE;
			m_DataArray 			= new ArrayList();
			//-------- transponder information variables
			m_bOperation_successful = false;
			m_iRW_From				= 0;
			m_iRW_Length			= 16;
			m_dcInformation			= DriverCommunicationInfo.INFO_NO_OPERATION_STARTED;
			
			OneTimeConnect = false; //reset TELID2IO
			//starting the Reader CHECKING-Thread at the beginning
			//this thread observes the state of the reader all the time
			ThreadCheckReader = new Thread (new ThreadStart(this.ThreadFunction_CheckReader));
			// The check thread starts in the constructor and runs until Dispose or the finalizer
			// sets m_bDisposing. It is not a background thread, so it keeps the process alive
			// until then.
			ThreadCheckReader.Priority = ThreadPriority.BelowNormal;
			ThreadCheckReader.Start();
		}
		#endregion

		#region destructor
		/// <summary>
		/// The finalizer only raises m_bDisposing. The check thread notices it at its next loop
		/// check and exits.
		/// </summary>
		~RFIDClass() 
		{
			m_bDisposing = true;
			Dispose();
		}
		#endregion

		#region internal functions, not called out of the class
		//---------- reader commands
		protected bool Reader_ReadId(ref int p_iReader_ID, byte[] p_ReaderIDArray)
		{
			Set_ActualClassParameter() ;
			int iResult				=	255;
			for(int i=0; i <=7; i++) 
			{
				p_ReaderIDArray[i] = 0 ;
			}

			iResult = c_read_reader_id(ref p_iReader_ID,  p_ReaderIDArray);

			if (iResult ==  0)
			{
				this.m_iReaderID	= p_iReader_ID;
			}

			return ( iResult == 0 ) ;
		}

		protected bool Transponder_Identify(byte[] p_iIdentifier)
		{
			//Checks, if there is a RFID transponder available. In case of success
			//the identifier, size depends of the RF system, will be returned.

			Set_ActualClassParameter() ;
			
			int iResult	= 255;

			byte[]		temp_uid_array = new byte [9];
			int i;
			iResult		=	c_identify(temp_uid_array);

			if(iResult == 0) 
			{
				// This clears 8 bytes, so the caller's array must be at least 8 long. A shorter
				// UID then leaves trailing zeros.
				for(i=0; i <=7; i++) 
				{
					p_iIdentifier[i] = 0 ;
				}

				// temp_uid_array[0] is the UID length reported by the driver. The copy is also
				// bounded by the 8 payload bytes and by the caller's array, so a bad length byte
				// cannot overrun either buffer.
				for(i=0; i < temp_uid_array[0] && i < temp_uid_array.Length - 1 && i < p_iIdentifier.Length; i++) 
				{
					p_iIdentifier[i] = temp_uid_array[i+1] ;
				}
			}
			return (iResult == 0);
		}

		protected bool Transponder_Identify_Anticol(byte p_iHold, byte[] p_iUIDToCompare, 
			ref byte p_iUIDCount, byte[] p_iIdentifiers)
		{
			Set_ActualClassParameter() ;
			int iResult				= 255;
			byte[]  temp_uid_array ;
			temp_uid_array			= new byte [256];
			int i;
			
			iResult = c_identify_all(temp_uid_array, p_iHold, p_iUIDToCompare);
			
			if (iResult == 0)
			{
				//driver call succesfull: delete array and put the identifiers in

				int iCount = temp_uid_array[0];
				if (iCount > 31)
					iCount = 31;

				for(i=0; i<=255 && i < p_iIdentifiers.Length; i++)
				{
					p_iIdentifiers[i] = 0;
				}

				// This copies iCount*8 bytes of UIDs, packed back to back starting at index 0. Tag
				// n occupies bytes n*8 to n*8+7.
				for(i=0; i < (iCount * 8) && i < p_iIdentifiers.Length; i++)
				{
					p_iIdentifiers[i] = temp_uid_array[i+1];
				}
			
				p_iUIDCount	=	(byte)iCount;
			}

			return (iResult == 0);
		}

		//--------- read-write commands
		protected bool ReadBytes(byte[] p_iIdentifier, int p_iFrom, 
			int p_iLength, byte[] p_ReceivedBytes)
		{
			//dealing with the identifier 
			byte[]  identifier_array ;
			identifier_array = new byte [9];
			//dealing with the driver 
			int iResult		= 255;
			int maximum_length	=	0;
			int i;
			byte[] temp_recbytes = new byte[256];
			byte found=0; //pseudo identifier

			for (i = 0 ; i < 256 ; i++ )
				temp_recbytes [i] = 0;

			Set_ReadWrite_Area(p_iFrom, p_iLength);
			
			if (Get_ReaderState () != DriverReaderState.STATE_READER_CONNECTED)
				return false;

			if (!m_bAnticolOn)
			{
				//only here the tag will be identified 
				if (!Transponder_Identify (identifier_array))	
					return false;
			}
				
			else
			{
				// In anticollision mode the caller's UID is passed as the compare array with hold
				// set to 1, so only that tag answers. The found count and temp_recbytes are
				// ignored here.
				if (!Transponder_Identify_Anticol (1, p_iIdentifier, ref found, temp_recbytes )) 
					return false;
				identifier_array = p_iIdentifier;
			}

			//time to check the length of the Transponders memory
			if (!Get_TransponderMaxLength(ref maximum_length)) 
				return false;
				//can not determine the maximum length. Therefore reading of 
				//transponder data is not possible -> FALSE

			//Checking, if the transponders memory is large enough to hold all
			//requested bytes. In case of memory overflow the length will be
			//limited to the maximum length of transponders memory. 
			if (p_iLength > maximum_length) 
			{
				p_iLength	= 	maximum_length ;
			}

			//time to call the driver:
			byte[] temp = new byte[p_iLength+1];
	
			iResult = c_readbytes(identifier_array, p_iFrom, p_iLength, temp);
				
			// The driver puts the byte count in temp[0] and the data after it, so read[0] ends up
			// holding a count, not tag data. Copying stops at temp[0] or when the destination runs
			// out, whichever comes first.
			for (int j = 0 ; j < p_ReceivedBytes.Length && j <= temp[0] ; j++ )
			{
				p_ReceivedBytes[j] = temp [j];
			}

			// Clamps the count prefix so that callers who loop from 1 to read[0] stay inside the
			// array. With a 17-byte buffer and a count of 40, read[0] becomes 16.
			if (p_ReceivedBytes.Length < p_ReceivedBytes[0] + 1)
				p_ReceivedBytes[0] = (byte)(p_ReceivedBytes.Length - 1);

			return (iResult == 0);
		}
		
		protected bool WriteBytes(byte[] p_iIdentifier, int p_iFrom, 
			int p_iLength, byte[] p_BytesToWrite, bool p_bLock)
		{

			Set_ActualClassParameter();
			byte[]			identifier_array;	
			identifier_array	= new byte [9];
			int iResult		= 255;
			int maximum_length =	0;
			byte[] temp_recbytes = new byte[256];
			byte found=0; //pseudo identifier

			Set_ReadWrite_Area(p_iFrom, p_iLength);

			if (Get_ReaderState() != DriverReaderState.STATE_READER_CONNECTED)
				return false;
			
			if (!m_bAnticolOn)
			{
				if (!Transponder_Identify (identifier_array))
					return false;
			}
				
			else
			{
				if (!Transponder_Identify_Anticol (1, p_iIdentifier, ref found, temp_recbytes )) 
					return false;
				identifier_array = p_iIdentifier;
			}

			if (!Get_TransponderMaxLength(ref(maximum_length)))
				return false;

			if (p_iLength > maximum_length) 
				p_iLength = maximum_length;
			// A source array shorter than the clamped length is zero-padded to p_iLength. The
			// driver therefore never reads past the caller's data. For example, 3 bytes with a
			// length of 8 are written as the 3 bytes followed by 5 zeros.
			if (p_iLength > p_BytesToWrite.Length)
			{
				byte[] temp = new byte [p_iLength];
				for (int l = 0 ; l < p_iLength ; l ++)
				{
					if (l < p_BytesToWrite.Length)
					{
						temp[l] = p_BytesToWrite[l];
					}
					else
					{
						temp[l] = 0;
					}
				}
				iResult = c_writebytes(identifier_array, p_iFrom, p_iLength, temp, p_bLock);
			}
			else
				iResult = c_writebytes(identifier_array, p_iFrom, p_iLength, p_BytesToWrite, p_bLock);

			return (iResult == 0);
		}
		protected bool Get_TransponderParameters(ref int p_TagType, ref int p_MaxLength, 
			ref int p_TagSystem, byte[] p_iIDByteArray)
		{
			Set_ActualClassParameter();
			
			int xtra_param = 0;
			int iResult;
			iResult = c_get_transponder_parameters(ref p_TagType, ref p_MaxLength, ref p_TagSystem, ref xtra_param, p_iIDByteArray);
			if (iResult != 0)
				return false;
			else
				return true;
		}

		//---------- classinterface commands
		protected void Set_ActualClassParameter()
		{
			Set_PortHandle(m_iPortHandle);
			Set_Timeout(m_iDriverTimeout, true);
			Set_SystemMask(m_iDriverSystemMask, true);
			Set_PortName_PortType(m_sPortName, m_iPortType, true	);
			Set_InterfaceType(m_iInterfaceType, true);
		}

		protected bool Set_SystemMask(DriverRFIDSystems p_iDriverSystemMask, bool p_bExtern)
		{
			//----- call setup always.
			if (p_iDriverSystemMask == 0)
				p_iDriverSystemMask |= DriverRFIDSystems.GROUP_ISO15693;
			m_iDriverSystemMask		=	p_iDriverSystemMask;

			if (!p_bExtern)
				return true;

			int iResult =	255;

			iResult		=	c_set_system_mask((int)p_iDriverSystemMask);

			return (iResult == 0);
		}

		protected bool Set_Timeout(DriverTimeOut p_iDriverTimeout, bool p_bExtern)
		{
			// A zero timeout falls back to the default of 50.
			if(p_iDriverTimeout == 0) 
				p_iDriverTimeout =	DriverTimeOut.TIMEOUT_DEFAULT;

			m_iDriverTimeout		=	p_iDriverTimeout;

			if(!p_bExtern)
				return true;

			int iResult				=	255;

			iResult		=	c_set_timeout((int)m_iDriverTimeout);

			return (iResult == 0);
		}

		protected bool Set_PortHandle(int p_iPortHandle)
		{
			int iResult				=	255;

			iResult = c_set_handle(p_iPortHandle);
			
			return (iResult == 0);
		}

		//------ we need some parsing done:
		protected int Get_ReaderID(byte[] p_ID_Array)
		{
			//------ Variables
			int iReader_ID	=	0;

			//------ first read the reader id
			Reader_ReadId(ref iReader_ID, p_ID_Array);

			return (iReader_ID);
		}
		//----------------------------------------------------
		protected static byte[] ConvertFromHex(String s)
		{
			byte[] bytes;
			int byteCount;
			int bytesLen;
			int i;

			s = s.ToUpper ();

			// A string containing a space is read as "XX XX ..." with 3 characters per byte,
			// otherwise as "XXXX..." with 2. A single space anywhere switches the whole string to
			// the 3-character stride.
			if(s.IndexOf (" ") == -1) 
				byteCount = 2;
			else 
				byteCount = 3;

			// A trailing partial group still gets a byte. For example, "E0 04 01" has 8
			// characters, which gives 3 bytes.
			if(s.Length % byteCount != 0) 
				bytesLen = (s.Length / byteCount) + 1;
			else 
				bytesLen = s.Length / byteCount;

			bytes = new byte [bytesLen];

			i = 0;
			while ( i < s.Length ) 
			{
				try 
				{
					// Substring(i, 2) throws on a lone final character. The catch then stores 0
					// for that byte, as it also does for non-hex characters.
					bytes [i / byteCount] = Byte.Parse(s.Substring(i, 2), NumberStyles.HexNumber);
				}

				catch ( Exception ) 
				{
					bytes[i / byteCount] = 0;
				}
				i += byteCount;
			}

			return bytes;
		}

		//---------- communication with driver
		protected bool Get_ReaderState ( bool p_bCheckPortInitialization, 
			bool p_bCheckReaderConnection ) 
		{
			//---- get actual config settings		
			Set_ActualClassParameter()	;
			
			//------ Variables for reader id
			int			iReaderID =	0;
			byte[]		ID_Array = new byte[9];

			int iHandle = c_get_handle();
			if (iHandle == INVALID_HANDLE_VALUE) 
				return false ;
				

			// A connection (Port or Reader) is won´t be checked!
			if ( p_bCheckPortInitialization == true && p_bCheckReaderConnection == false ) 
				return true ;

			// A connection of a valid reader is won´t be checked!
			if ( Reader_ReadId( ref iReaderID, ID_Array ) ) 
				return true ;

			return false;
		}
		#endregion
		
		#region public functions to control class

		#region class commands
		protected bool Set_Handle(int Port_Handle) 
		{
			m_iPortHandle = Port_Handle;
			int iResult = c_set_handle(m_iPortHandle);

			if (iResult == 0)
				return true;

			return false;
		}

		public void Set_ThreadPriority(ThreadPriority p_tpPriority) 
		{
			m_tpPriority = p_tpPriority;
		}
			
		public bool Set_PortName_PortType
			(String p_sPortName, DriverPortType p_iPortType, bool p_bExtern) 
		{
			m_sPortName		= p_sPortName;
			m_iPortType		= p_iPortType;

			if(!p_bExtern)
				return true;

			//----- call setup always.
			int iResult			=	255;

			//--------------------------------
			iResult =  c_set_port_type((byte)p_iPortType, p_sPortName);

			// c_set_port_type reports success by returning the port type value itself, not 0. The
			// comparison therefore uses the requested type.
			if (iResult == (int)p_iPortType)
			{
				m_sPortName = p_sPortName;
				m_iPortType = p_iPortType;
			}
			return (iResult == ((int)p_iPortType));

		}
		//this should only called at initialize or if the reader type was 
		//changed
		public bool Set_InterfaceType
			(DriverInterfaceType p_iInterfaceType, bool p_bExtern)
		{
			m_iInterfaceType		= p_iInterfaceType;

			if(!p_bExtern)
				return true;

			//----- call setup always.
			int iResult			=	255;

			iResult		=	c_set_interface_type((int)p_iInterfaceType);
			//-- set it to settings variable only when successful
			if (iResult == 0)
			{
				m_iInterfaceType	= p_iInterfaceType;
			}
			return (iResult == 0);
		}

		public bool Reader_OpenInterface
			(DriverInterfaceType p_iInterfaceType, 
			DriverPortType p_iPortType, String p_sPortName ) 
		{
			Set_ActualClassParameter() ;
			bool result			=	false;

			if ( this.Reader_IsInitialized() || this.Reader_IsConnected() ) 
			{
				//------ is in use. Call close interface
				result = Reader_CloseInterface();
				if ( !result ) 
					return false;

			}

			// Under lockobj, so that the check thread cannot push the old port and interface to
			// the driver, or write them back, between the setup and c_initialize.
			lock (lockobj)
			{
				result =  this.Set_PortName_PortType(p_sPortName, p_iPortType, true) 
					&& Set_InterfaceType(p_iInterfaceType, true);

				// c_initialize runs even if the port or interface setup failed, because it sits on the
				// left of &&. Success requires all three to succeed.
				result =	 (c_initialize () == 0) && result;
			}

			if ( result ) 
			{
				// The handle is taken from the driver after initialization so that later
				// Set_ActualClassParameter calls push back a valid handle.
				m_iPortHandle		=	c_get_handle();
				m_Reader_State		=	DriverReaderState.STATE_NO_READER_CONNECTED;
			}
			else 
			{
				m_iPortHandle		=	INVALID_HANDLE_VALUE;
				m_Reader_State		=	DriverReaderState.STATE_PORT_NOT_VALID;
				return false;
			}

			//-------- Check, if a reader is connected -> NO ERROR!
			if ( Reader_IsConnected() ) 
			{
				m_Reader_State		=	DriverReaderState.STATE_READER_CONNECTED	;
				// Auto-reopen in the check thread happens only after a reader has been seen
				// connected at least once. Reader_CloseInterface clears this flag again.
				OneTimeConnect = true; //indicator to reconnect Telid2IO
				Class_CommonFunc.SuccessBeep();
			}

			return (this.m_Reader_State == DriverReaderState.STATE_READER_CONNECTED);
		}

		//The OpenInterface-function always initializes a communication on 
		//driver driver level. This could be called with invalid parameters.
		//Use IsConnected function to check for state "port valid, no reader
		//present".
		public bool Reader_OpenInterface(DriverInterfaceType p_iInterfaceType, 
			DriverPortType p_iPortType, String p_sPortName, DriverRFIDSystems p_iDriverSystemMask, 
			DriverTimeOut p_iDriverTimeOut) 
		{
			if ( Reader_OpenInterface(p_iInterfaceType, p_iPortType, p_sPortName  ) )
			{
				if (Set_DriverParameters(p_iDriverSystemMask, p_iDriverTimeOut) )
					return true;
			}
			return false;
		}

		protected bool Reader_ReOpen_Port ()
		{
			//is the port of the reader available again?
			if (c_get_port_state(m_iPortHandle) != -1)
			{
				m_Reader_State		= DriverReaderState.STATE_NO_READER_CONNECTED ;
				return true;
			}

			m_iPortHandle		= c_get_handle();
			return Reader_OpenInterface(m_iInterfaceType, m_iPortType, m_sPortName);
		}

		public bool Reader_CloseInterface()
		{
			OneTimeConnect = false;
			Set_ActualClassParameter ();
			
			if (c_terminate () == 0)
					m_iPortHandle		=	c_get_handle();
			
			return ( !this.Reader_IsInitialized()	&& !this.Reader_IsConnected() ) ;			// No initialized interface and no reader connected!
		}
		public bool Reader_WriteBytes(byte[] p_iUID, int p_iFrom,
			int p_iLength, byte[] p_BytesToWrite, bool p_bLock)
		{
			Set_ReadWrite_Area (p_iFrom, p_iLength);
			return WriteBytes(p_iUID, p_iFrom, p_iLength, p_BytesToWrite, p_bLock);
		}
		
		public bool Reader_WriteBytes(String p_sUID, int p_iFrom, 
			int p_iLength, byte[] p_BytesToWrite, bool p_bLock)
		{
			byte[] identifier;
			if (m_bAnticolOn)
				identifier = ConvertFromHex(p_sUID); 
			else 
				identifier = new byte [8];
			return Reader_WriteBytes(identifier, p_iFrom, p_iLength, 
				p_BytesToWrite, p_bLock);
		}
		public bool Reader_ReadBytes(byte[] p_iUID, int p_iFrom, 
			int p_iLength, byte[] p_ReceivedBytes)
		{
			Set_ReadWrite_Area (p_iFrom, p_iLength);
			return ReadBytes(p_iUID, p_iFrom, p_iLength, p_ReceivedBytes ) ;
		}
		public bool Reader_ReadBytes
			( String p_sUID, int p_iFrom, int p_iLength, byte[] p_ReceivedBytes) 
		{
			byte [] identifier;
			if (m_bAnticolOn)
				identifier = ConvertFromHex (p_sUID);
			else 
				identifier = new byte [8];
			return Reader_ReadBytes(identifier, p_iFrom, p_iLength, p_ReceivedBytes);
		}
		
		public bool Reader_IsInitialized()
		{
			return Get_ReaderState(true, false);
		}
		public  bool Reader_IsConnected()
		{
			return Get_ReaderState(true, true);
		}

		public int Get_ReaderID()
		{
			// The cached ID is returned only while the state is connected. Otherwise the result is
			// -1.
			if (this.Get_ReaderState() == DriverReaderState.STATE_READER_CONNECTED)
				return this.m_iReaderID;
			else return -1;
		}
		
		public bool Set_DriverParameters(DriverRFIDSystems p_iDriverSystemMask, 
			DriverTimeOut p_iDriverTimeOut)
		{
			// The check thread pushes these values to the driver and writes them back under
			// lockobj, so they are changed under it too, or the change can be lost.
			lock (lockobj)
			{
				return Set_SystemMask (p_iDriverSystemMask, false)
					&& Set_Timeout (p_iDriverTimeOut, false);
			}
		}

		public void Set_SelectedUID (String p_sSelectedUID)
		{
			m_sSelected_UID = p_sSelectedUID;
		}
		#endregion

		#region info commands
		
		public int Get_DriverMainVersion()
		{
			//Returns the main version of the used driver.

			int		iVersion	=	0;
			int		iSubVersion	=	0;

			c_get_driver_version(ref (iVersion), ref (iSubVersion) ) ;

			return (iVersion);
		}

		public int Get_DriverSubVersion()
		{
			//Returns the sub version of the used driver.

			int		iVersion	=	0;
			int		iSubVersion	=	0;

			c_get_driver_version(ref (iVersion), ref (iSubVersion) ) ;

			return (iSubVersion);
		}
		#endregion
		
		#region configuration commands
		public DriverPortType Get_DriverPortType()
		{
			return (this.m_iPortType);
		}

		public String Get_DriverPortName()
		{
			return (this.m_sPortName);
		}
		
		public DriverInterfaceType Get_DriverInterfaceType ()
		{
			return (this.m_iInterfaceType);
		}
		
		public DriverRFIDSystems Get_DriverSystemMask()
		{
			return (this.m_iDriverSystemMask);
		}

		public DriverTimeOut Get_DriverTimeout()
		{
			return (this.m_iDriverTimeout);
		}
		#endregion
		
		#region transponder commands
		/// <summary>
		/// This returns the UIDs as hex strings. Without anticollision it always reports a count of
		/// 1.
		/// </summary>
		public bool Get_TransponderUID(ref byte p_iUIDCount, String[] p_sUID)
		{
			byte[] temp = new byte[256];
			String	key = "";
			String	sub	= "";
			//All transponder identifiers will be returned, in case of RFID
			//systems with anticollision command capability. The others will
			//return a single identifier.
			// REMARK: The return identifiers will be limited to 31 
			bool result = false;
			// temp must hold up to 31 UIDs of 8 bytes each, which is 248 bytes. The 256-byte
			// buffer covers that.
			result = Get_TransponderUID(ref p_iUIDCount, temp);
			if (!result)
				return result;
			//first limit count to array size
			int iCount = p_iUIDCount;
			// The count is capped by the caller's array and by 31. Entries beyond the count keep
			// whatever they held before.
			if (p_sUID.Length < iCount)
				iCount = p_sUID.Length;
			if (iCount > 31) iCount = 31;
			//copy returned bytes to callers output array
			for (int i=0; i<iCount; i++) 
			{
				//clear key (for reading raw identifier)
				key  = "";
				for (int b=0; b<=7; b++) 
				{
					//copy both bytes into mother of all identifiers 
					//put a blank
					sub = temp[i*8+b].ToString("X");
					if (sub.Length < 2)
							sub = "0" + sub;
					key += sub;
					if (b < 7) key += " ";
				} //for b --> edit the ident. array characters
				p_sUID[i] = key;
			} //for i --> copy all identifiers one after another
			return result;
		}

		public bool Get_TransponderUID(ref byte p_iUIDCount, byte[] p_iIdentifier)
		{
			//RF-system depending search of all existing transponders. For each 
			//transponder the device driver returns a unique identifiyer. 
			//It´s size is limited to 8 bytes.
			//
			//If no anticollision is selected the function will return the identifier
			//of the first available transponder.

			byte[] temp = new byte[8];
			// Only temp[0] is assigned. The array is zero from allocation, so it serves as an
			// all-zero compare array for the non-hold query.
			for (int i=0; i<8; i++) 
				temp[0] = 0;
			//Output array has to be zero-length to prevent "memory mismatch"
			for (int i=0; i<p_iIdentifier.Length; i++) 
				p_iIdentifier[i] = 0;
			if (!m_bAnticolOn) 
			{
				//inventory without anticollision
				p_iUIDCount = 1;
				return Transponder_Identify(p_iIdentifier);
			}
			//use anticollision query
			return Transponder_Identify_Anticol(0, temp, ref p_iUIDCount, p_iIdentifier);
		}

		public bool Get_TransponderUID(ref byte p_iUIDCount, 
			String[] p_sIdentifiers, byte p_iHold, String p_sUIDToCompare)
		{
			//Anticollision is used to search for up to 31 transponders. If the 
			//Hold flag is set the transponders will be deselected by the driver, 
			//so they will only response to this identification query.
			byte[]			temp	 = new byte[256];
			String			key = "";
			String			sub = "";
			byte[]			iUIDtoCompare;
			bool			result;

			iUIDtoCompare	=	ConvertFromHex(p_sUIDToCompare);
			result = Get_TransponderUID(ref p_iUIDCount, temp, p_iHold, iUIDtoCompare);
			if (!result)
				return false;
			//first limit count to array size
			int iCount = p_iUIDCount;

			if (p_sIdentifiers.Length < iCount) 
				iCount = p_sIdentifiers.Length;

			if (iCount > 31) iCount = 31;
			//copy returned bytes to callers output array
			for (int i=0; i<iCount; i++) 
			{
				//clear key (for reading raw identifier)
				key  = "";
				for (int b=0; b<=7; b++) 
				{
					//copy both bytes into mother of all identifiers 
					//put a blank
					sub = temp[i*8+b].ToString("X");
					if (sub.Length < 2)
							sub = "0" + sub;
					key += sub;
					if (b < 7) key += " ";
				} //for b --> edit the ident. array characters

				p_sIdentifiers[i] = key;
			} //for i --> copy all identifiers one after another
			return result;
		}

		/// <summary>
		/// Only 0 is treated as "no hold". Any other hold value is passed to the driver as 1.
		/// </summary>
		public bool Get_TransponderUID(ref byte p_iUIDCount, byte[] p_iIdentifiers, 
			byte p_iHold, byte[] p_iUIDToCompare)
		{
			if (!m_bAnticolOn) 
			{
				//inventory without anticollision
				p_iUIDCount = 1;
				return Transponder_Identify(p_iIdentifiers);
			}
			//use anticollision query
			if (p_iHold == 0)
				return Transponder_Identify_Anticol(0, p_iUIDToCompare,	
					ref p_iUIDCount, p_iIdentifiers);
			else
				return Transponder_Identify_Anticol(1, p_iUIDToCompare,	
					ref p_iUIDCount, p_iIdentifiers);
		}

		public bool Get_TransponderTagType(ref int p_iTagType)
		{
			//Returns the transponder tag type. 
			int			iMaxLength	=	0;
			int			iTagSystem	=	0;
			byte[]		rec	= new byte[16];
			return Get_TransponderParameters(ref p_iTagType, ref iMaxLength, 
				ref iTagSystem, rec);
		}

		public bool Get_TransponderMaxLength(ref int p_iMaxLength)
		{
			//Returns the user area size (MaxLength) of current transponder.

			int			iTagType	=	0;
			int			iTagSystem	=	0;
			byte[]		rec	= new byte[16];
			return Get_TransponderParameters(ref iTagType, ref p_iMaxLength , 
				ref iTagSystem, rec);
		}

		public bool Get_TransponderTagSystem(ref int p_iTagSystem) 
		{
			//Returns the memory structurs (TagSystem) of current transponder.
			int			iMaxLength	=	0;
			int			iTagType	=	0;
			byte[]		rec	= new byte[16];
			return Get_TransponderParameters(ref iTagType, 
				ref iMaxLength, ref p_iTagSystem, rec);
		}

		public bool Get_TransponderTagSystem( ref String p_sTagSystem )
		{
			//Returns the transponder internal settings.
			int			iReceivedMaxLength	=	0;
			int			iReceivedTagSystem	=	0;
			int			iReceivedTagType	=	0;
			byte[]      p_bIDByteArray = new byte[17];
			bool		bResult				=	false;
			p_sTagSystem			= 	"";

			bResult =	this.Get_TransponderParameters( ref iReceivedTagType, ref iReceivedMaxLength, ref iReceivedTagSystem, p_bIDByteArray ) ;
			if ( !bResult ) 
				return false;

			// p_bIDByteArray[0] is a length prefix. The following bytes are appended as decimal
			// numbers with no separator.
			for ( int i = 1 ; i <= p_bIDByteArray[0] ; ++i ) 
			{
					p_sTagSystem	=	p_sTagSystem + System.Convert.ToString( p_bIDByteArray[i] ) ;
			}

			return true;
		}

		public DriverReaderState 
			Get_ReaderState() 
		{
			return this.m_Reader_State;
		}
		
		public void Set_AnticollisionMode(bool p_bOn)
		{
			this.m_bAnticolOn		=	p_bOn;
		}

		public bool Get_AnticollisionMode()
		{
			return (this.m_bAnticolOn);
		}
		#endregion

		#region data commands
		public ArrayList Get_Data()
		{
			return m_DataArray;
		}

		public void Set_Data(ArrayList Data)
		{
			// This clears the old list, unless the caller hands it back, and then replaces the
			// reference with the caller's list. Later edits by the caller are therefore seen by
			// the write thread.
			if (Data != m_DataArray)
				m_DataArray.Clear();
			m_DataArray = Data;
		}

		public void Set_Data(byte[] Data)
		{
			m_DataArray.Clear();
			for (int i = 0 ; i < Data.Length ; i++)
				m_DataArray.Add(Data[i]);
		}

		public void Set_Data(String Data)
		{
			m_DataArray.Clear();
			for (int i = 0 ; i < Data.Length ; i++)
				m_DataArray.Add(System.Convert.ToByte(Data[i]));
		}

		public String Get_ConnectionInformationAsText()
		{
			switch (m_Reader_State)
			{
				case DriverReaderState.STATE_PORT_NOT_VALID:
					return "Port NOT valid!";
				case DriverReaderState.STATE_NO_READER_CONNECTED:
					return String.Format("No READER connected, driver ver 0x{0:x}.0x{1:x} ready.", 
						Get_DriverMainVersion(), Get_DriverSubVersion());
				case DriverReaderState.STATE_READER_CONNECTED:
					return String.Format("READER ID {0}, driver ver 0x{1:x}.0x{2:x} present.", 
						Get_ReaderID(), Get_DriverMainVersion(), Get_DriverSubVersion());
				default:
					return "no information...";
			}
		}
		#endregion
		
		#region thread commands

		// This functions are to provide external access to read and write bytes on a specified 
		// transponders memory. 
		protected bool GetPermissionToRunThread(bool ShowMessage)
		{
			if (m_Reader_State == DriverReaderState.STATE_READER_CONNECTED)
			{
				if (!m_bThread_Is_Running)
					return true;

				if (ShowMessage)
					MessageBox.Show("Another class operation is running. Please cancel this operation first.", "Info");
				return false;
			}

			if (ShowMessage)
				MessageBox.Show("No reader connected!", "Info");
			// When no reader is connected, any running operation is also flagged to stop.
			Stop_Running_Thread();
			return false;
		}

		public RFIDClass.DriverThreadType Get_Active_Thread()
		{
			return m_ttActiveThread;
		}

		public ThreadPriority Get_ThreadPriority()
		{
			return m_tpPriority;
		}
		
		public bool Start_Thread(DriverThreadType ThreadType, 
			ThreadPriority Priority ) 
		{
			Set_ThreadPriority(Priority);
			return Start_Thread(ThreadType);
		}
		
		public bool Start_Thread(DriverThreadType ThreadType) 
		{
			Thread			thread ;
			
			if ( !GetPermissionToRunThread(true) )
				return false;

			// The previous status is overwritten before the new thread starts, so a caller polling
			// Get_Communication_Info does not see a stale result.
			this.m_bStop_Thread = false ;
			this.m_dcInformation = DriverCommunicationInfo.INFO_NO_TAG_FOUND;
			
			switch ( ThreadType ) 
			{
				case DriverThreadType.TYPE_SCAN_TAG:
				{
					m_DataArray.Clear();
					// The running flag must be set before Start, because the worker's loop
					// condition requires it and would otherwise exit immediately.
					this.m_bThread_Is_Running = true ;
					thread				=	new Thread(new ThreadStart(this.ThreadFunction_Scan));

					thread.Priority = this.Get_ThreadPriority();
					thread.Start();
					this.m_ttActiveThread = DriverThreadType.TYPE_SCAN_TAG;
					break;
				}
				case DriverThreadType.TYPE_READ_TAG:
				{
					this.m_bThread_Is_Running = true ;

					thread				=	new Thread(new ThreadStart(this.ThreadFunction_Read));
					
					thread.Priority = this.Get_ThreadPriority();
					thread.Start();
					this.m_ttActiveThread = DriverThreadType.TYPE_READ_TAG;
					break;
				}
				case DriverThreadType.TYPE_WRITE_TAG:
				{
					this.m_bThread_Is_Running = true ;

					thread				=	new Thread(new ThreadStart(this.ThreadFunction_Write));	
				
					thread.Priority = this.Get_ThreadPriority();
					thread.Start();
					m_ttActiveThread = DriverThreadType.TYPE_WRITE_TAG;
					break;
				}
				default:
				{
					m_ttActiveThread = DriverThreadType.TYPE_NONE;
					break;
				}
			}
			
			return ( this.m_ttActiveThread != DriverThreadType.TYPE_NONE );
		}		
		
		
		public bool Stop_Running_Thread ()
		{
			if ( !this.m_bThread_Is_Running )
				return true;

			// Stopping only raises a flag. The worker exits at its next loop check and clears both
			// m_bThread_Is_Running and m_bStop_Thread itself.
			this.m_bStop_Thread = true ;
			this.m_ttActiveThread = DriverThreadType.TYPE_NONE;
			return true;
		}
		
		public void Dispose()
		{
			this.m_bDisposing = true;
		}
		
		public void Set_ReadWrite_Area (int iReadWrite_From, int iReadWrite_Length)
		{
			m_iRW_From = iReadWrite_From;
			m_iRW_Length = iReadWrite_Length;
		}

		public void Get_ReadWrite_Area (ref int iReadWrite_From, ref int iReadWrite_Length)
		{
			iReadWrite_From = m_iRW_From;
			iReadWrite_Length = m_iRW_Length;
		}

		public DriverCommunicationInfo Get_Communication_Info () 
		{
			return m_dcInformation ;
		}

		protected void FillDataArray ()
		{
			for ( int i = 0 ; i < this.m_iUIDCount && i < m_sIdentifiers.Length; ++i)
				this.m_DataArray.Add( m_sIdentifiers[i] );

		}

		//--------Thread functions
		//ThreadFunction that checks all the time the status of the reader, to get status information
		protected void ThreadFunction_CheckReader()
		{
			while ( !m_bDisposing )
			{
				lock (lockobj)
				{
//					0, m_Reader_State: port not valid
//					1, m_Reader_State: no reader connected
//					2, m_Reader_State: reader connected						
					try
					{
						// When the port is invalid, the continue skips the state probe and the 500
						// ms sleep. This loop therefore spins without pausing while no port is
						// open.
						if ( this.m_Reader_State == DriverReaderState.STATE_PORT_NOT_VALID ) 
						{
							if(OneTimeConnect) //only first time we connected!
								Reader_ReOpen_Port(); //so once after disconnect its no auto reconnect anymore
							continue;
						}
						else if ( this.m_Reader_State != DriverReaderState.STATE_READER_CONNECTED ) 
						{
							Thread.Sleep(500);
						}
					}
					catch(ObjectDisposedException)
					{
						break;
					}
				}
				
				
				lock (lockobj)
				{
					try
					{
						// The reader state is re-derived under the lock on each pass: no handle
						// means port not valid, a readable reader ID means connected, and anything
						// else means port valid with no reader.
						if (!Reader_IsInitialized()) 
						{
								m_Reader_State			= DriverReaderState.STATE_PORT_NOT_VALID;
						}
						else if ( Reader_IsConnected() ) 
						{
							m_Reader_State		= DriverReaderState.STATE_READER_CONNECTED ;
						}
						else 
						{
							m_Reader_State		= DriverReaderState.STATE_NO_READER_CONNECTED ;
						}
					}
					catch(ObjectDisposedException)
					{
						break;
					}
				}
				
				
				// While a worker thread is succeeding with a reader present, state probing pauses
				// so that the check thread does not compete for the driver.
				while ( !m_bDisposing && this.m_bThread_Is_Running && 
					this.m_bOperation_successful &&	m_Reader_State != DriverReaderState.STATE_NO_READER_CONNECTED )
					{
						Thread.Sleep (500) ;
					}
			}
		}		
		//----alright threaded
		protected void ThreadFunction_Scan()
		{
			//-----
			bool bResult;
			int iLastResultNegativ = 0;

			while( !this.m_bStop_Thread && this.m_bThread_Is_Running && !m_bDisposing ) 
			{
				lock (this.lockobj)
				{
				//---trying to identifiy
					if ( this.m_sIdentifier == "" ||  !this.m_bAnticolOn )
					{
						bResult	=	this.Get_TransponderUID(ref this.m_iUIDCount, this.m_sIdentifiers );
					}
					else
					{
						bResult	=	this.Get_TransponderUID(ref this.m_iUIDCount, this.m_sIdentifiers, 1, m_sIdentifier);
					}
				
					if( bResult ) 
					{					
						// FillDataArray appends on every successful pass. m_DataArray is cleared
						// only when a scan starts, so it keeps growing while the scan runs.
						this.FillDataArray() ;	

						if ( m_sSelected_UID != "" )
						{
							for ( int i = 0; i < m_iUIDCount && i < m_sIdentifiers.Length ; i ++ )
							{
								if ( this.m_sIdentifiers[i] == m_sSelected_UID )
									Class_CommonFunc.SuccessBeep();
							}
						}
						else
							Class_CommonFunc.SuccessBeep();
						//Initialize counter...
						iLastResultNegativ = 0;

						this.m_bOperation_successful = true;
						this.m_dcInformation = DriverCommunicationInfo.INFO_TAG_FOUND;
					}
					else if (!bResult ) //Only if the operation throws an error, we test if we really should say there is no tag
					{
						//increase counter...
						++ iLastResultNegativ;
						// A "no tag" result is published only after 5 consecutive failures, so one
						// missed read does not clear INFO_TAG_FOUND.
						if ( iLastResultNegativ % 5 == 0 )
						{
							this.m_bOperation_successful = false;
							//ERROR INFO...
							this.m_dcInformation = DriverCommunicationInfo.INFO_NO_TAG_FOUND;
							iLastResultNegativ=0;

							//only a little pause...
							Thread.Sleep(200);
						}
					}
				}
				Thread.Sleep(10);
			}
			//--------
			this.m_bThread_Is_Running = false;
			this.m_bStop_Thread = false;
		}
		
		protected void ThreadFunction_Read()
		{
			byte counter = 0;

			String[] temp = new String[1];

			// In anticollision mode the target tag must be chosen beforehand through
			// Set_SelectedUID, because a scan may see several tags.
			if ( this.m_bAnticolOn  && m_sSelected_UID == "" )
			{
				m_bStop_Thread = true;
				m_bThread_Is_Running = false;
				this.m_dcInformation = DriverCommunicationInfo.INFO_NO_ANTICOL_UID;
				MessageBox.Show("Please select an Identifier!"); 
				return;
			}
			while( !m_bDisposing && !this.m_bStop_Thread && this.m_bThread_Is_Running ) 
			{
				//array that gets read bytes from tag...
				byte[]			 read = null;
				
				lock (this.lockobj)
				{
					try
					{
						if ( this.Get_TransponderUID( ref counter , temp) ) 
						{
							//copy uid, when not anticol
							if (!m_bAnticolOn) 
								this.m_sSelected_UID = temp[0];
							this.m_dcInformation = DriverCommunicationInfo.INFO_TAG_FOUND; //uid found
							read = new byte [m_iRW_Length+1];
							// m_iRW_Length+1 leaves room for the count prefix that ReadBytes puts
							// in read[0]. The data loop below therefore starts at index 1.
							if(this.Reader_ReadBytes(this.m_sSelected_UID, m_iRW_From, m_iRW_Length, read)) 
							{
								Class_CommonFunc.SuccessBeep();
								//fill datagrid:
								this.m_DataArray.Clear();
								for ( int i = 1 ; i < read.Length ; ++ i )
									this.m_DataArray.Add(read[i]);

								if (!m_bAnticolOn)
									this.m_sSelected_UID = ""; //only when read again
								//if read operation was successful --> info
								this.m_dcInformation = DriverCommunicationInfo.INFO_READING_SUCCESSFUL;

								break; //one time read is enough for normal operation
							}
							else //transponder found but reading failed
							{ 
								// When reading fails, continue restarts the loop without reaching
								// the INFO_NO_TAG_FOUND assignment, so the failure status stays
								// visible.
								this.m_dcInformation = DriverCommunicationInfo.INFO_READING_FAILS;
								Thread.Sleep(100);
								continue;
							}
						}
					}
					catch(ObjectDisposedException)
					{
						break;
					}
				}
				//no transponder found
				this.m_dcInformation = DriverCommunicationInfo.INFO_NO_TAG_FOUND;
					Thread.Sleep(100);
			}

				this.m_bThread_Is_Running = false;
			this.m_bStop_Thread				=	false;
		}
		protected void ThreadFunction_Write()
		{
			byte counter = 0;

			String[] temp = new String[1];

			if ( this.m_bAnticolOn  && m_sSelected_UID == "" )
			{
				m_bStop_Thread = true;
				this.m_bThread_Is_Running = false;
				this.m_dcInformation = DriverCommunicationInfo.INFO_NO_ANTICOL_UID;
				MessageBox.Show("Please select an Identifier!"); 
				return;
			}
			while( !m_bDisposing && !this.m_bStop_Thread && this.m_bThread_Is_Running ) 
			{
				lock (this.lockobj)
				{
					try
					{
						if ( this.Get_TransponderUID( ref counter , temp) ) 
						{
							if (!m_bAnticolOn) 
								this.m_sSelected_UID = temp[0];
							this.m_dcInformation = DriverCommunicationInfo.INFO_TAG_FOUND; //uid found
							byte[] write = new byte [m_iRW_Length];
							try//the bytes we take from the data array here:
								{
									// Data items come from m_DataArray and are unboxed as byte.
									// Any non-byte element throws, which the catch reports as
									// INFO_ILLEGAL_DATA. Positions beyond the data are
									// zero-filled.
									for (int i = 0 ; 
										i < m_DataArray.Count && i < m_iRW_Length ; 
										i ++)
									{
										write[i] = (byte)m_DataArray[i];
									}
									for (int i = m_DataArray.Count ; 
										i < m_iRW_Length ; 
										i++)
									{
										write[i] = 0;
									}
								}
							catch//conversion not possible
								{
									//byte error
									this.m_dcInformation = DriverCommunicationInfo.INFO_ILLEGAL_DATA;
									this.Stop_Running_Thread();
									break;
								}
							// The write always passes lock=false, so tag blocks are never locked
							// from this thread.
							if(this.Reader_WriteBytes(this.m_sSelected_UID, m_iRW_From, m_iRW_Length, write, false)) 
							{
								Class_CommonFunc.SuccessBeep();
								if (!m_bAnticolOn)
									this.m_sSelected_UID = "";
								//if write operation was successful --> info...
								this.m_dcInformation = DriverCommunicationInfo.INFO_WRITING_SUCCESSFUL;
								break; //one time write is enough
							}
							else 
							{ 
								this.m_dcInformation = DriverCommunicationInfo.INFO_WRITING_FAILS;
								Thread.Sleep(100);
								continue;
							}
						}
					}
					catch(ObjectDisposedException)
					{
						break;
					}
				}
				this.m_dcInformation = DriverCommunicationInfo.INFO_NO_TAG_FOUND;
				Thread.Sleep(100);
			}
			this.m_bThread_Is_Running = false;
			this.m_bStop_Thread				=	false;
		}

		#endregion
		#endregion
	}
}
}
