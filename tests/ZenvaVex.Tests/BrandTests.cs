/*
 * Checks the branding helpers: finding restricted words in file names, leaving unbranded text
 * unchanged, and placing user data in a shared debug folder under common application data.
 */
using System;
using Sherpa.Branding;
using Xunit;

namespace ZenvaVex.Tests
{
	public class BrandTests
	{
		[Fact]
		public void LiteRestrictedWordIsFoundAnywhereInAnyCase()
		{
			// The match ignores case and may sit inside a longer name. The word comes back in
			// upper case, and null comes back when none matches.
			Assert.Equal("SPC", Brand.IsLiteRestrictedWords("spcdata.xml"));
			Assert.Equal("MONITOR", Brand.IsLiteRestrictedWords("Line Monitor.xml"));
			Assert.Null(Brand.IsLiteRestrictedWords("samples.xml"));
		}

		[Fact]
		public void UnbrandedStringStaysAsItIs()
		{
			Assert.Equal("LabSpeed Demo", Brand.BrandedString("LabSpeed Demo"));
		}

		[Fact]
		public void UserDataPathIsTheSharedDebugFolder()
		{
			string common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			Assert.Equal(common + "\\Northwind Instruments\\LabSpeed\\debug", Brand.GetUserDataPath());
		}
	}
}
