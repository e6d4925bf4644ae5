/*
 * Checks the license wrapper's refusal path and how LicenseParamHelper splits pipe-separated
 * key:value text into its dictionary.
 */
using NORREFENWrapperHelper.Wrapper;
using Xunit;

namespace NORREFEN.Tests.WrapperHelper
{
    public class LicenseWrapperTests
    {
        [Fact]
        public void RefusesWithoutItsNativeHelper()
        {
            // Without its native helper, the status check returns false and no license parameters
            // are exposed.
            var wrapper = new NORREFENLicenseWrapper(0x1234567890UL);
            Assert.False(wrapper.CheckLicenseStatus(".", "App.exe", "App.png", "{00000000-0000-0000-0000-000000000000}", false, true, ""));
            Assert.Null(wrapper.GetLicenseParams);
        }

        [Fact]
        public void ParsesKeyValuePairsAndSingleValues()
        {
            var pairs = new LicenseParamHelper("User:anna|Expiry:2027-01-01|");
            Assert.Equal(2, pairs.ParamDictionary.Count);
            Assert.Equal("anna", pairs.ParamDictionary["User"]);
            // The trailing pipe adds no empty entry, and ToString rebuilds the input text exactly.
            Assert.Equal("User:anna|Expiry:2027-01-01|", pairs.ToString());

            Assert.Equal("x", new LicenseParamHelper("Mode:x").ParamDictionary["Mode"]);
            // Text with neither a colon nor a pipe is stored whole under the key Server Result.
            Assert.Equal("denied", new LicenseParamHelper("denied").ParamDictionary["Server Result"]);
            // A pair without a colon is not parseable: the dictionary stays empty.
            Assert.Empty(new LicenseParamHelper("a:b|broken|").ParamDictionary);
        }
    }
}
