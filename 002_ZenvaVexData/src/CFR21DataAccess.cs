extern alias jet;
using System;
using System.Collections;
using System.Data;
using jet::System.Data.OleDb;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;
using Welbeto.Security;
using Welbeto.TPDataTier;

namespace ZenvaVex.Data
{
	/// <summary>
	/// 21 CFR Part 11 signatures of the samples, from the Access database, and the saving of one.
	/// </summary>
	public class CFR21DataAccess : DemoAccess, IGetData, ICFR21
	{
		private const string mQuery = "SELECT C.Id, C.SampleID, C.SignDate, C.Meaning, U.UserName AS [SignedBy]"
			+ " FROM 21CFR_Signature C INNER JOIN Users U ON C.UserID = U.UserID WHERE ";

		public CFR21DataAccess(OleDbConnection connection): base(connection, "21CFR_Signature", "Id")
		{
		}

		//Signatures of the samples already in the DataSet
		public override void GetSessionData(DataSet dataSet, ISetupParams brParam)
		{
			LoadOfSamples(dataSet, mQuery + "C.SampleID IN");
		}

		/// <summary>
		/// Adds the saved signature with this id to the DataSet's signature table.
		/// </summary>
		public void AppendNewRecord(DataSet dataSet, int id)
		{
			ArrayList values = new ArrayList();
			values.Add(id);
			LoadDataSet(dataSet, Command(mQuery + "C.Id = @P0", values));
		}

		/// <summary>
		/// Stores the signature of the sample by the user; returns its new id.
		/// </summary>
		public int SaveSignature(int sampleID, int userID, CFR21 cfr21)
		{
			ArrayList values = new ArrayList();
			values.Add(sampleID);
			values.Add(userID);
			values.Add(cfr21.SignDate);
			values.Add(cfr21.Meaning);
			ExecuteNonQuery(Command("INSERT INTO 21CFR_Signature (SampleID, UserID, SignDate, Meaning) VALUES (@P0, @P1, @P2, @P3)", values));

			DataTable table = new DataTable();
			LoadDataTable(table, Command("SELECT MAX(Id) FROM 21CFR_Signature", new ArrayList()));
			return Convert.ToInt32(table.Rows[0][0]);
		}
	}
}
