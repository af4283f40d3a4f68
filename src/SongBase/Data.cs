/*
 * Runs the SQL text held in Selectsql against the stored connection string, using SqlClient
 * classes when sa is 1 and OLE DB classes for any other value. Every method reads that shared
 * field, and the constructor leaves it null, so callers set Selectsql before each call. sqlset
 * returns the filled DataSet, sqlsatrt returns only the named table, sqladd executes a statement
 * that returns no rows, and sqladp hands back an OLE DB adapter. Each call opens its own
 * connection and closes it before returning.
 */
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace SongBase
{
	public class Data
	{
		/// <summary>
		/// Read at each call rather than at construction, so a change made through
		/// ConnecttoDatastring applies to the next query.
		/// </summary>
		private string _connecttoDatastring;
		/// <summary>
		/// Command text used by every method; null until Selectsql is set.
		/// </summary>
		private string _selectsql;

		public Data(string con)
		{
			_connecttoDatastring=con;
			_selectsql=null;
		}

		public string ConnecttoDatastring 
		{
			set
			{
				_connecttoDatastring=value;
			}
			get
			{
				return _connecttoDatastring;
			}
		}
		public string Selectsql
		{
			set
			{
				_selectsql=value;
			}
			get
			{
				return _selectsql;
			}
		}


		/// <summary>
		/// Fills a new DataSet with the rows from Selectsql, stored under the given table name.
		/// </summary>
		public DataSet sqlset(string tablename,int sa)
		{
			if (sa==1)
			{
				SqlConnection ssqlConnection= new SqlConnection(_connecttoDatastring);
				ssqlConnection.Open();
				SqlCommand    ssqlCommand=ssqlConnection.CreateCommand(); 
				ssqlCommand.CommandText=_selectsql;
				SqlDataAdapter  SqlDA_cust=new SqlDataAdapter();
				SqlDA_cust.SelectCommand=ssqlCommand; 
				DataSet ssqlDS_cust=new DataSet();
				// Errors here propagate, and the connection is closed all the same.
				try{SqlDA_cust.Fill(ssqlDS_cust,tablename);}finally{ssqlConnection.Close();}
				return ssqlDS_cust;
			}
			else
			{
				OleDbConnection ssqlConnection= new OleDbConnection(_connecttoDatastring);
				ssqlConnection.Open();
				OleDbCommand    ssqlCommand=ssqlConnection.CreateCommand(); 
				ssqlCommand.CommandText=_selectsql;
				OleDbDataAdapter  SqlDA_cust=new OleDbDataAdapter();
				SqlDA_cust.SelectCommand=ssqlCommand; 
				DataSet ssqlDS_cust=new DataSet();
				try{SqlDA_cust.Fill(ssqlDS_cust,tablename);}finally{ssqlConnection.Close();}
				return ssqlDS_cust;
			}
		}

		/// <summary>
		/// Runs the same query as sqlset but returns only the table found under tablename. The
		/// outer catch turns any exception, from Open as well as Fill, into null, so callers must
		/// test for null instead of catching.
		/// </summary>
		public DataTable sqlsatrt(string tablename,int sa)
		{
			try
			{
				if (sa==1)
				{
					SqlConnection ssqlConnection= new SqlConnection(_connecttoDatastring);
					ssqlConnection.Open();
					SqlCommand    ssqlCommand=ssqlConnection.CreateCommand(); 
					ssqlCommand.CommandText=_selectsql;
					SqlDataAdapter  SqlDA_cust=new SqlDataAdapter();
					SqlDA_cust.SelectCommand=ssqlCommand; 
					DataSet ssqlDS_cust=new DataSet();
					try{SqlDA_cust.Fill(ssqlDS_cust,tablename);}finally{ssqlConnection.Close();}
					return ssqlDS_cust.Tables[tablename];
				}
				else
				{
					OleDbConnection ssqlConnection= new OleDbConnection(_connecttoDatastring);
					ssqlConnection.Open();
					OleDbCommand    ssqlCommand=ssqlConnection.CreateCommand(); 
					ssqlCommand.CommandText=_selectsql;
					OleDbDataAdapter  SqlDA_cust=new OleDbDataAdapter();
					SqlDA_cust.SelectCommand=ssqlCommand; 
					DataSet ssqlDS_cust=new DataSet();
					try{SqlDA_cust.Fill(ssqlDS_cust,tablename);}finally{ssqlConnection.Close();}
					return ssqlDS_cust.Tables[tablename];
				}
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// The adapter's connection is already closed when it is returned; a later Fill on the
		/// adapter opens and closes that connection itself.
		/// </summary>
		public OleDbDataAdapter sqladp()
		{
			OleDbConnection ssqlConnection= new OleDbConnection(_connecttoDatastring);
			ssqlConnection.Open();
			OleDbCommand    ssqlCommand=new OleDbCommand(_selectsql,ssqlConnection); 
			OleDbDataAdapter  SqlDA_cust=new OleDbDataAdapter();
			SqlDA_cust.SelectCommand=ssqlCommand; 		
			ssqlConnection.Close();
			return SqlDA_cust;
		}

		/// <summary>
		/// Executes Selectsql as a statement that returns no rows, such as an insert or update, and
		/// discards the affected-row count.
		/// </summary>
		public void sqladd(int sa)
		{
			if (sa==1)
			{
				SqlConnection ssqlConnection= new SqlConnection(_connecttoDatastring);
				ssqlConnection.Open();
				SqlCommand    ssqlCommand=ssqlConnection.CreateCommand(); 
				ssqlCommand.CommandText=_selectsql;
				// A failed statement throws to the caller, as a failure in Open above does; the
				// connection is closed either way.
				try{ssqlCommand.ExecuteNonQuery();}finally{ssqlConnection.Close();}
			}
			else
			{
				OleDbConnection ssqlConnection= new OleDbConnection(_connecttoDatastring);
				ssqlConnection.Open();
				OleDbCommand    ssqlCommand=ssqlConnection.CreateCommand(); 
				ssqlCommand.CommandText=_selectsql;
				try{ssqlCommand.ExecuteNonQuery();}finally{ssqlConnection.Close();}
			}
		}
	
	}
}
