using System;

namespace GALVEFEN
{
	internal struct rec_1
	{
		// first record_-- with code 1, always on its own, always 64 bytes
		// used for identifying the file type, index file, data file etc.	
		private ushort num_files;		// num_data files
		private ushort file_num;		// file number
		
		private char[] zeroes;			// reserved	

		/// <summary>
		/// Only allocates the array; nothing is read into this record.
		/// </summary>
		public void init()
		{
				zeroes = new char[49];
		}
	};

	internal struct rec_2to255
	{
		// forthcoming records_-- all of these are code 2 to 255
		// there can be:  1 to 2 records_-- with code 2 to 81
		private char file_num;			// file number, 2
		private char[] file_type;		// file type,  '1E', 'or '2'
		private char rec_len;			// record length, always %20
		private char num_fields;		// number of fields in the records:  2, 4, 6
		private char[] reserved1;		// 2 bytes, always 00 00

		private char[] issue_name;		// limited to 16 chars
		private char reserved2;			// mostly, padded with nulls, 1 needs to be id'ed
		private char CT_v2_8_flag;		// comma-tab, version 2.8 flag
		private string first_date;		// at least 16 bytes, actually an m$ b-float.
										// x = (b1-$80)~ b2~b3~b4;
										// if x > 0 then x= x * 10^-5;
										// if x < 0 then x= (-x) * 10^-5;
		private string last_date;		// as in first_data

		private char time_frame;		// 43~ in this example:
										// %A: Natural, End of day data
										// %21: 5  minutes
										// %31: 30 minutes
										// %23: Tick data
										// %03: not listed in documnentation
										// %2E: 15 minutes
		private ushort ida_time;		// time setting for IDA (type&ata) data.
		
		private char[] symbol;			// 14 bytes, symbol for issue
		private char reserved3;			// padding, char %00 unless string is 14 bytes
		private char flag;				// const 0 = no data available? 1 = data available
		private char reserved4;			// reserved, always a null
	
		/// <summary>
		/// Only allocates the arrays; no bytes are read into these fields.
		/// </summary>
		public void init()
		{
			file_type	=	new char[2];
			reserved1	=	new char[2];
			issue_name	=	new char[16];
			symbol		=	new char[14];
		}
	};

	internal struct	emashdr
	{	
				// header record for index.era
				// -----------------
		private ushort num_files;
		private ushort file_num;
		private char[] stuff;
		/// <summary>
		/// Reads 2+2+188 = 192 bytes from startOffset and returns the offset just past them.
		/// </summary>
		public int init(byte[] byteStream, int startOffset)
		{
			stuff	=	new char[188];
			int		bytePosition	=	startOffset;
			// Only the first byte of each 2-byte count is kept before the position skips both, so
			// the values read run from 0 to 255.
			this.num_files			=	byteStream[bytePosition];bytePosition+=2;
			this.file_num			=	byteStream[bytePosition];bytePosition+=2;
			for(int i=0; i<188; i++)
			{
				stuff[i]			=	(char)byteStream[bytePosition];bytePosition++;
			}
			return bytePosition;
		}
	};

	internal struct emasdat
	{ 		
					// index record
		private char[]	asc30;
		public  char	file_num;
		private char[]	fill1;
		public  char	num_fields;
		private	char[]	fill2;
		private	char	flag;
		private	char	fill3;
		public	char[]	symbol;
		private char	[]fill4;
		public	char	[]issue_name;
		private	char	[]fill5;
		public	char	time_frame;
		private	char	[]fill6;
		public	string	first_date;
		private	char	[]fill7;
		public	string	last_date;
		private	char	[]fill8;

		/// <summary>
		/// Consumes 2+1+3+1+2+1+1+14+7+16+12+1+3+4+4+4+116 = 192 bytes and returns the next offset;
		/// a buffer shorter than that makes the array indexing throw.
		/// </summary>
		public int init(byte[] byteStream, int startOffset)
		{
			asc30		= new char[2];
			fill1		= new char[3];
			fill2		= new char[2];
			symbol      = new char[14];
			fill4		= new char[7];
			issue_name	= new char[16];
			fill5		= new char[12];
			fill6		= new char[3];
			fill7		= new char[4];
			fill8		= new char[116];
			
			int bytePosition=startOffset;
			for (int i=0; i<2; i++)
			{
				asc30[i]	=	(char)byteStream[bytePosition];
				bytePosition++;
			}
			this.file_num	=	(char)byteStream[bytePosition];
			bytePosition++;
			
			for (int i=0; i<3; i++)
			{
				fill1[i]	=	(char)byteStream[bytePosition];
				bytePosition++;
			}
			this.num_fields	=	(char)byteStream[bytePosition];
			bytePosition++;
			
			for (int i=0; i<2; i++)
			{
				fill2[i]	=	(char)byteStream[bytePosition];
				bytePosition++;
			}
			this.flag	=	(char)byteStream[bytePosition];
			bytePosition++;
			
			this.fill3	=	(char)byteStream[bytePosition];
			bytePosition++;
			
			for (int i=0; i<14; i++)
			{
				symbol[i]	=	(char)byteStream[bytePosition];
				bytePosition++;
			}
			for (int i=0; i<7; i++)
			{
				fill4[i]	=	(char)byteStream[bytePosition];
				bytePosition++;
			}
			for (int i=0; i<16; i++)
			{
				issue_name[i]	=	(char)byteStream[bytePosition];
				bytePosition++;
			}
			for (int i=0; i<12; i++)
			{
				fill5[i]	=	(char)byteStream[bytePosition];
				bytePosition++;
			}
			
			this.time_frame	=	(char)byteStream[bytePosition];
			bytePosition++;
			
			for (int i=0; i<3; i++)
			{
				fill6[i]	=	(char)byteStream[bytePosition];
				bytePosition++;
			}
			byte[] bytes	=	new byte[4];
			for (int i=0; i<4; i++)
			{
				bytes[i]	=	byteStream[bytePosition];
				bytePosition++;
			}
			// BitConverter reads the 4 bytes in the machine's byte order.
			float dataFLOAT	=	BitConverter.ToSingle(bytes, 0);
			// Convert.ToString uses the current culture, so the text passed to MetaDate2DateTime
			// follows the local number format.
			first_date		=	Convert.ToString(dataFLOAT);
			// time1 and time2 are not kept; only the date strings are stored.
			DateTime time1=MetaHelper.MetaDate2DateTime(first_date);
			
			for (int i=0; i<4; i++)
			{
				fill7[i]	=	(char)byteStream[bytePosition];
				bytePosition++;
			}
			
			for (int i=0; i<4; i++)
			{
				bytes[i]	=	byteStream[bytePosition];
				bytePosition++;
			}
			dataFLOAT	=	BitConverter.ToSingle(bytes, 0);
			last_date	=	Convert.ToString(dataFLOAT);
			DateTime time2=MetaHelper.MetaDate2DateTime(last_date);
			for (int i=0; i<116; i++)
			{
				fill8[i]	=	(char)byteStream[bytePosition];
				bytePosition++;
			}
			return bytePosition;
		}

	};

	//.MAX DATA STRUCTURES

	//MetaStock DATA----------------------------------------------------------

	internal struct dathdr7					// date header record
	{
		private ushort max_recs;
		private ushort last_rec;
		private char [] zeroes;
		/// <summary>
		/// Advances the caller's offset by 2+2+24 = 28 bytes; zeroes is allocated but never filled.
		/// </summary>
		public void init(byte[] byteStream, ref int startOffset)
		{
			zeroes		=	new char[24];
			// Only the first byte of each 2-byte count is kept, so these hold 0 to 255.
			max_recs	=	byteStream[startOffset];
			startOffset+=2;
			last_rec	=	byteStream[startOffset];
			startOffset+=2;
			startOffset+=24;
		}
	}

	internal struct ctdata7					// datafile containing time-date fields + some data
	{
		public DateTime	date;
		public float open;
		public float high;
		public float low;
		public float close;
		public float volume;
		public float op_int;
		/// <summary>
		/// Values are read in file order: date, open, high, low, close, volume, open interest.
		/// Reordering these lines changes which field gets which value. The ref offset leaves the
		/// caller at the next record.
		/// </summary>
		public void init(byte[] byteStream, ref int startOffset)
		{
			float	dataFLOAT	=	MetaHelper.ReadFloat(byteStream, ref startOffset);
			string	tempDateStr	=	Convert.ToString(dataFLOAT);
			date				=	MetaHelper.MetaDate2DateTime(tempDateStr);

			open	=	MetaHelper.ReadFloat(byteStream, ref startOffset);
			high	=	MetaHelper.ReadFloat(byteStream, ref startOffset);
			low		=	MetaHelper.ReadFloat(byteStream, ref startOffset);
			close	=	MetaHelper.ReadFloat(byteStream, ref startOffset);
			volume	=	MetaHelper.ReadFloat(byteStream, ref startOffset);
			op_int	=	MetaHelper.ReadFloat(byteStream, ref startOffset);
		}
	};

	//MetaStock5DATA----------------------------------------------------------


	internal struct dathdr5					// date header record
	{
		private ushort max_recs;
		private ushort last_rec;
		private char [] zeroes;
		/// <summary>
		/// Same layout as dathdr7 but with 16 reserved bytes, so the offset advances by 20.
		/// </summary>
		public void init(byte[] byteStream, ref int startOffset)
		{
			zeroes		=	new char[16];
			max_recs	=	byteStream[startOffset];
			startOffset+=2;
			last_rec	=	byteStream[startOffset];
			startOffset+=2;
			startOffset+=16;
		}
	}

	internal struct ctdata5						// datafile containing time-date fields + some data
	{
		public DateTime	date;
		public float high;
		public float low;
		public float close;
		public float volume;

		/// <summary>
		/// This layout has no open or open interest; the order is date, high, low, close, volume.
		/// </summary>
		public void init(byte[] byteStream, ref int startOffset)
		{
			float	dataFLOAT	=	MetaHelper.ReadFloat(byteStream, ref startOffset);
			string	tempDateStr	=	Convert.ToString(dataFLOAT);
			date				=	MetaHelper.MetaDate2DateTime(tempDateStr);

			high				=	MetaHelper.ReadFloat(byteStream, ref startOffset);
			low					=	MetaHelper.ReadFloat(byteStream, ref startOffset);
			close				=	MetaHelper.ReadFloat(byteStream, ref startOffset);
			volume				=	MetaHelper.ReadFloat(byteStream, ref startOffset);
		}
	};
}
