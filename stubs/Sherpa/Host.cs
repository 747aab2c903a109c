// Stand-in for the host's small types: exceptions, database types, the connection, the registry,
// the OS user, users and signatures. Not the host itself.
using System;
using System.Data;
using Microsoft.Win32;
using Welbeto.DatabaseTypes;
using Welbeto.Security;
using Welbeto.TPDataTier;
using Welbeto.WelbetoExceptions;

namespace Welbeto.WelbetoExceptions
{
	public class BSTierException : Exception
	{
		public BSTierException(string message) : base(message) { }
		public BSTierException(string message, Exception inner) : base(message, inner) { }
		public BSTierException(string message, string causes, Exception inner) : base(message + "\n" + causes, inner) { }
	}
}

namespace Welbeto.SherpaExceptions
{
	public class ViewException : Exception
	{
		public ViewException(string message, Exception inner) : base(message, inner) { }
	}
}

namespace Welbeto.DatabaseTypes
{
	public enum ProviderType { OleDb, DemoOracleTest }
	public enum SourceHandler { SourceFromUser, SourceFromRegistry }
	public enum StorageType { StorageIsDatabase, StorageIsFile }
}

namespace Welbeto.SessionTypes
{
	public enum ViewDataState { Init, Requery, Refresh }
}

namespace Welbeto.TPDBConnection
{
	public class DBConnection
	{
		public DBConnection(ProviderType provType, SourceHandler handler, string connectionString)
		{
			ProvType = provType;
			ConnectionHandler = handler;
			ConnectionString = connectionString;
		}
		public ProviderType ProvType { get; private set; }
		public SourceHandler ConnectionHandler { get; private set; }
		public string ConnectionString { get; set; }
	}

	/// <summary>The connection string kept under the current user's registry (Mono keeps one in ~/.mono).</summary>
	public class DBRegistry
	{
		public const string KeyName = @"Software\Sherpa\Database";

		public static void InitDBConnFromRegistry(DBConnection dbCon)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName))
			{
				object value = key == null ? null : key.GetValue("ConnectionString");
				if (value == null)
					throw new BSTierException("No database connection in the registry key " + KeyName);
				dbCon.ConnectionString = (string)value;
			}
		}
	}
}

namespace Welbeto.Utilities
{
	public class Utils
	{
		public static string Username { get { return Environment.UserName; } }
	}
}

namespace Welbeto.Security
{
	public class User
	{
		public User(bool isCurrentUser) { UserID = -1; }
		public int UserID { get; set; }
		public string UserName { get; set; }
	}

	/// <summary>A 21 CFR Part 11 signature.</summary>
	public class CFR21
	{
		public CFR21(string meaning) { Meaning = meaning; SignDate = DateTime.Now; }
		public string Meaning { get; private set; }
		public DateTime SignDate { get; private set; }
	}
}

namespace Welbeto.TPBSTSecurity
{
	public class BSTUser
	{
		private Provider mProvider;

		public BSTUser(Provider provider, object owner) { mProvider = provider; }

		/// <summary>Finds the user's id by name in the provider's Users getter; -1 when not there.</summary>
		public void LoadUser(User user, string userName)
		{
			DataSet dataSet = new DataSet();
			mProvider.GetDataUser().GetSessionData(dataSet, null);
			user.UserName = userName;
			user.UserID = -1;
			foreach (DataRow row in dataSet.Tables[0].Rows)
				if (userName == Convert.ToString(row[0]))
					user.UserID = Convert.ToInt32(row[1]);
		}
	}

	public class BSTCFR21
	{
		private Provider mProvider;
		private CFR21 mCFR21;

		public BSTCFR21(Provider provider, CFR21 cfr21) { mProvider = provider; mCFR21 = cfr21; }

		public int SaveCFR21Signature(int sampleID, int userID)
		{
			return mProvider.Get21CFR().SaveSignature(sampleID, userID, mCFR21);
		}
	}
}
