// Stand-in for the System.Data.Odbc types ImportClass uses with the "Microsoft Visual FoxPro
// Driver" (not available here): OdbcConnection and OdbcDataAdapter. They take the place of
// System.Data's (CS0436). Fill reads the table "SELECT * FROM <name>" as the file <name>.dbf in
// the connection's SourceDB folder (dBASE III / FoxPro table: header, field descriptors, records).
using System.Globalization;
using System.IO;
using System.Text;

namespace System.Data.Odbc
{
	public class OdbcConnection
	{
		public string ConnectionString;
		private bool open=false;

		public OdbcConnection(string connectionString)
		{
			ConnectionString=connectionString;
		}

		public void Open()
		{
			open=true;
		}

		public void Close()
		{
			open=false;
		}

		/// <summary>The value of a key=value; item of the connection string ("" when absent).</summary>
		internal string Get(string key)
		{
			foreach(string item in ConnectionString.Split(';'))
			{
				int i=item.IndexOf('=');
				if(i>0 && string.Compare(item.Substring(0,i).Trim(),key,true)==0)
					return item.Substring(i+1).Trim();
			}
			return "";
		}

		internal bool IsOpen { get { return open; } }
	}

	public class OdbcDataAdapter
	{
		private string sql;
		private OdbcConnection connection;

		public OdbcDataAdapter(string selectCommandText, OdbcConnection selectConnection)
		{
			sql=selectCommandText;
			connection=selectConnection;
		}

		public int Fill(DataSet dataSet)
		{
			if(!connection.IsOpen)
				throw new InvalidOperationException("The connection is not open.");
			int from=sql.ToUpperInvariant().LastIndexOf(" FROM ");
			if(from<0)
				throw new NotSupportedException("Only SELECT * FROM <table> is supported: "+sql);
			string name=sql.Substring(from+6).Trim().TrimEnd(';').Trim('[',']','"');
			if(Path.GetExtension(name)==string.Empty)
				name+=".dbf";
			string file=Path.Combine(connection.Get("SourceDB"),name);
			if(!File.Exists(file))
				throw new FileNotFoundException("File '"+file+"' does not exist.",file);
			DataTable table=ReadDbf(File.ReadAllBytes(file));
			dataSet.Tables.Add(table);
			return table.Rows.Count;
		}

		/// <summary>Header: record count at 4, header length at 8, record length at 10, code page
		/// mark at 29; 32-byte field descriptors from 32 up to 0x0D (name 0-10, type 11, length 16,
		/// decimals 17); then the records, each led by a deletion flag ('*' = deleted).</summary>
		private static DataTable ReadDbf(byte[] b)
		{
			int count=BitConverter.ToInt32(b,4);
			int headerLength=BitConverter.ToInt16(b,8);
			int recordLength=BitConverter.ToInt16(b,10);
			Encoding encoding=Encoding.GetEncoding(CodePage(b[29]));
			DataTable table=new DataTable("Table");
			System.Collections.Generic.List<int> lengths=new System.Collections.Generic.List<int>();
			System.Collections.Generic.List<char> types=new System.Collections.Generic.List<char>();
			for(int p=32;p+32<=headerLength && b[p]!=0x0D;p+=32)
			{
				int end=Array.IndexOf(b,(byte)0,p,11);
				string name=encoding.GetString(b,p,(end<0?p+11:end)-p).Trim();
				char type=(char)b[p+11];
				types.Add(type);
				lengths.Add(b[p+16]);
				Type columnType=typeof(string);
				if(type=='N' || type=='F')
					columnType=typeof(decimal);
				else if(type=='D')
					columnType=typeof(DateTime);
				else if(type=='L')
					columnType=typeof(bool);
				else if(type=='I')
					columnType=typeof(int);
				table.Columns.Add(name,columnType);
			}
			for(int r=0;r<count;r++)
			{
				int p=headerLength+r*recordLength;
				if(p>=b.Length || b[p]==0x1A)
					break;
				if(b[p]=='*')
					continue;
				p++;
				DataRow row=table.NewRow();
				for(int c=0;c<types.Count;p+=lengths[c],c++)
				{
					string text=types[c]=='I'?null:encoding.GetString(b,p,lengths[c]).TrimEnd(' ','\0');
					object value=DBNull.Value;
					switch(types[c])
					{
						case 'N':
						case 'F':
							decimal d;
							if(decimal.TryParse(text.Trim(),NumberStyles.Float,CultureInfo.InvariantCulture,out d))
								value=d;
							break;
						case 'D':
							DateTime t;
							if(DateTime.TryParseExact(text.Trim(),"yyyyMMdd",CultureInfo.InvariantCulture,DateTimeStyles.None,out t))
								value=t;
							break;
						case 'L':
							if(text.Trim()!=string.Empty && text.Trim()!="?")
								value="TtYy".IndexOf(text.Trim()[0])>=0;
							break;
						case 'I':
							value=BitConverter.ToInt32(b,p);
							break;
						case 'M':
						case 'G':
							break;
						default:
							value=text;
							break;
					}
					row[c]=value;
				}
				table.Rows.Add(row);
			}
			return table;
		}

		/// <summary>Code page from the language driver mark; GB2312/GBK (936) when unmarked.</summary>
		private static int CodePage(byte mark)
		{
			switch(mark)
			{
				case 0x01: return 437;
				case 0x02: return 850;
				case 0x03: case 0x57: return 1252;
				case 0x4F: case 0x78: return 950;
				case 0x7B: return 932;
				case 0xC8: return 1250;
				case 0xC9: return 1251;
				default: return 936;
			}
		}
	}
}
