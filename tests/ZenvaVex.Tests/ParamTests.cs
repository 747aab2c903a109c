/*
 * Checks that setup params survive a save followed by a tier's LoadSetupParams, including streams
 * written by version 1 of the params. It also checks that a tier refuses params of a type it does
 * not save, without building them. OldParams writes a serialization record under the real params
 * type, so reading it runs that type's deserialization constructor with only the old entries
 * present. OtherParams records in a static flag whether its constructor ran.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Sherpa.DataTierInterface;
using Sherpa.SherpaBSTier;
using Welbeto.WelbetoExceptions;
using Xunit;
using ZenvaVex.Data;

namespace ZenvaVex.Tests
{
	public class ParamTests
	{
		/// <summary>Writes the entries of an older version of a params type, as that version did.</summary>
		[Serializable]
		private class OldParams : ISerializable
		{
			private Type mType;
			private object[] mEntries;

			public OldParams(Type type, params object[] entries) { mType = type; mEntries = entries; }

			public void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				// SetType makes the stream name the given params type instead of OldParams, so the
				// reader builds that type from these entries.
				info.SetType(mType);
				info.AddValue("StartDate", new DateTime(2020, 1, 1));
				info.AddValue("EndDate", new DateTime(2020, 2, 1));
				info.AddValue("SampleIDs", new ArrayList());
				info.AddValue("RefreshNewSamples", false);
				// The version entry is 1. The tests below show that entries absent from this
				// record come back with their defaults.
				info.AddValue("SampleBrowserVersion", 1);
				info.AddValue("DateSelectType", "Weeks");
				info.AddValue("DaysSelected", 3);
				info.AddValue("WeeksSelected", 2);
				// Entries arrive as name and value pairs, so the list must have an even length.
				for (int i = 0; i < mEntries.Length; i += 2)
					info.AddValue((string)mEntries[i], mEntries[i + 1]);
			}
		}

		/// <summary>Params of a type that no tier saves; notes when a stream makes one.</summary>
		[Serializable]
		private class OtherParams : SampleBrowserParam
		{
			/// <summary>
			/// The flag is static, so each test resets it before reading the stream.
			/// </summary>
			public static bool Made;
			public OtherParams() { }
			protected OtherParams(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { Made = true; }
		}

		/// <summary>Saves the params, then reads them back as the tier reads a session.</summary>
		private static T RoundTrip<T>(BSTier tier, object saved)
		{
			MemoryStream stream = new MemoryStream();
			// BrowserParam values go through their own Save. Anything else, such as OldParams, is
			// written directly with BinaryFormatter.
			if (saved is BrowserParam)
				((BrowserParam)saved).Save(stream);
			else
				new BinaryFormatter().Serialize(stream, saved);
			// Rewinding is required, or LoadSetupParams would start reading at the end of the
			// stream.
			stream.Position = 0;
			return (T)tier.LoadSetupParams(stream);
		}

		private static ArrayList List(params object[] items) { return new ArrayList(items); }

		[Fact]
		public void SampleParamsComeBackAsSaved()
		{
			SampleBrowserParam p = new SampleBrowserParam();
			p.QCs = false;
			p.GetRepeats = false;
			p.GetMethodData = true;
			p.CFR21SamplesOnly = true;
			p.FolderList.Add("Research");
			p.SampleIDs.Add(7);
			p.RefDateTimeParams.Select = DateSelect.Days;
			p.RefDateTimeParams.Days = 9;
			p.InitStartEndDates();

			SampleBrowserParam r = RoundTrip<SampleBrowserParam>(new BSTSample(), p);
			Assert.False(r.QCs);
			// Flags not changed above keep their true defaults through the round trip.
			Assert.True(r.Unknowns && r.CalStandards && r.GetElements && r.GetMethodData && r.CFR21SamplesOnly);
			Assert.False(r.GetRepeats);
			Assert.Equal(List("Research"), r.FolderList);
			Assert.Equal(List(7), r.SampleIDs);
			Assert.Equal(p.StartDate, r.StartDate);
			Assert.Equal(DateSelect.Days, r.RefDateTimeParams.Select);
			Assert.Equal(9, r.RefDateTimeParams.Days);
		}

		[Fact]
		public void SampleParamsOfVersion1KeepTheNewerDefaults()
		{
			// Unk, CalStd, QC, UserNames and MethodNames fill Unknowns, CalStandards, QCs,
			// UserList and MethodList. GetElements and GetRepeats, absent here, come back true,
			// while GetMethodData and CFR21SamplesOnly come back false.
			SampleBrowserParam r = RoundTrip<SampleBrowserParam>(new BSTSample(), new OldParams(typeof(SampleBrowserParam),
				"Unk", true, "CalStd", false, "QC", true, "UserNames", List("analyst"), "FolderNames", List(),
				"InstNames", List(), "MethodNames", List("Metals")));
			Assert.True(r.Unknowns && r.QCs && r.GetElements && r.GetRepeats);
			Assert.False(r.CalStandards || r.GetMethodData || r.CFR21SamplesOnly);
			Assert.Equal(List("analyst"), r.UserList);
			Assert.Equal(List("Metals"), r.MethodList);
			// The date choice comes from DateSelectType and WeeksSelected, and the start date from
			// StartDate.
			Assert.Equal(DateSelect.Weeks, r.RefDateTimeParams.Select);
			Assert.Equal(2, r.RefDateTimeParams.Weeks);
			Assert.Equal(new DateTime(2020, 1, 1), r.RefDateTimeParams.StartDate);
		}

		[Fact]
		public void JournalParamsComeBackAsSaved()
		{
			JournalBrowserParam p = new JournalBrowserParam();
			p.InfoSeverity = false;
			p.DebugSeverity = true;
			p.UserList.Add("supervisor");
			p.RefDateTimeParams.Select = DateSelect.Weeks;

			JournalBrowserParam r = RoundTrip<JournalBrowserParam>(new BSTJournal(), p);
			Assert.False(r.InfoSeverity);
			Assert.True(r.AlertSeverity && r.ErrorSeverity && r.DebugSeverity);
			Assert.Equal(List("supervisor"), r.UserList);
			Assert.Equal(DateSelect.Weeks, r.RefDateTimeParams.Select);
		}

		[Fact]
		public void JournalParamsOfVersion1TakeTheOldDateChoice()
		{
			JournalBrowserParam r = RoundTrip<JournalBrowserParam>(new BSTJournal(), new OldParams(typeof(JournalBrowserParam),
				"Info", true, "Alert", false, "Error", true, "Debug", false, "UserNames", List()));
			Assert.True(r.InfoSeverity && r.ErrorSeverity);
			Assert.False(r.AlertSeverity || r.DebugSeverity);
			Assert.Equal(DateSelect.Weeks, r.RefDateTimeParams.Select);
			// The Weeks choice comes from DateSelectType, and Days reads 3 from DaysSelected.
			Assert.Equal(3, r.RefDateTimeParams.Days);
		}

		[Theory]
		[InlineData(typeof(BSTSample))]
		[InlineData(typeof(BST21CFR))]
		[InlineData(typeof(BSTJournal))]
		public void SessionOfAnotherParamsTypeIsRefusedUnread(Type tierType)
		{
			MemoryStream stream = new MemoryStream();
			// OtherParams derives from SampleBrowserParam, but no tier saves that type.
			new OtherParams().Save(stream);
			stream.Position = 0;
			OtherParams.Made = false;
			BSTier tier = (BSTier)Activator.CreateInstance(tierType);
			Assert.Throws<BSTierException>(() => tier.LoadSetupParams(stream));
			// Made stays false, so the type is refused before the stream builds an object.
			Assert.False(OtherParams.Made);
		}
	}
}
