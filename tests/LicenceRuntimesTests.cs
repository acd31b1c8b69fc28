using System;
using System.ComponentModel;
using System.Web.Services.Protocols;
using LicenceActivation;
using Licensing;
using LicenseProviders;
using Xunit;

namespace MediaLibrarian.Tests
{
    [LicenseProvider(typeof(LicenseKeyProvider))]
    internal sealed class KeyLicensedComponent
    {
    }

    [LicenseProvider(typeof(ActivationLicenseProvider))]
    internal sealed class ActivationLicensedComponent
    {
    }

    /// <summary>
    /// The two licence runtimes (LicenseRuntimes) grant nothing and decode nothing.
    /// </summary>
    public class LicenceRuntimesTests
    {
        [Fact]
        public void RuntimeProviders_RefuseTheTypesThatNameThem()
        {
            Assert.Throws<LicenseException>(() => System.ComponentModel.LicenseManager.Validate(typeof(KeyLicensedComponent)));
            Assert.Throws<LicenseException>(() => System.ComponentModel.LicenseManager.Validate(typeof(ActivationLicensedComponent)));
        }

        [Fact]
        public void ActivationProvider_RefusesTheReentrantCall_AndClearsItsFlag()
        {
            var provider = new ActivationLicenseProvider();
            LicenseContext context = System.ComponentModel.LicenseManager.CurrentContext;
            provider.ersrecIYTb = true;
            Assert.Null(provider.GetLicense(context, typeof(ActivationLicensedComponent), null, false));
            provider.ersrecIYTb = false;
            Assert.Null(provider.GetLicense(context, typeof(ActivationLicensedComponent), null, false));
            Assert.False(provider.ersrecIYTb);
        }

        [Fact]
        public void HiddenStringDecoders_Throw()
        {
            Assert.Throws<NotSupportedException>(() => FlowCheck.StringDecoder.Decode(4734));
            Assert.Throws<NotSupportedException>(() => FlowCheck.StringDecoder.eKC6YYNwo(10764));
            Assert.Throws<NotSupportedException>(() => FlowCheck.StringDecoder.Unwrap("x"));
            Assert.Throws<NotSupportedException>(() => ProcessPatching.MemoryPatcher.DecryptText(43706));
            Assert.Throws<NotSupportedException>(() => edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(33554592));
            Assert.Throws<NotSupportedException>(() => g.SLV0fFIsptsZtjvFft17());
            Assert.Throws<NotSupportedException>(() => ActivationLicenseProvider.BuildLicenseMessage("x"));
        }

        [Fact]
        public void ActivationService_StandIn_RefusesTheActivation()
        {
            using (var service = new ActivationServiceStandIn())
            {
                var activator = new ActivationLicenseProvider.LicenseActivator(service.URL);
                SoapException fault = Assert.Throws<SoapException>(() => activator.Activate2(new byte[] { 1, 2, 3 }));
                Assert.Contains("refuses every activation", fault.Message);
            }
        }
    }
}
