using System;
using System.IO;
using FenveTix;
using TALDANEX.TALDANEXClient.ClientStorage;
using Xunit;

namespace ProductiveClip.Tests
{
    /// <summary>
    /// The Windows-host stand-ins seen through the library: the registry file and WMI.
    /// </summary>
    [Collection("Host")]
    public class WindowsHostTests
    {
        private readonly HostFixture m_fixture;

        public WindowsHostTests(HostFixture fixture)
        {
            m_fixture = fixture;
        }

        [Fact]
        public void RegistryValuesComeFromTheRegistryFile()
        {
            string file = m_fixture.Root + "test-registry.txt";
            File.WriteAllText(file, "# names match in any case\n" +
                "HKLM\\Software\\Test\tName\tREG_SZ\tgrüße\r\n" +
                "HKLM\\Software\\Test\tPath\tREG_EXPAND_SZ\t%HOME%/x\n" +
                "HKLM\\Software\\Test\tCount\tREG_DWORD\t0x2A\n");
            string previous = Environment.GetEnvironmentVariable("WINHOST_REGISTRY");
            Environment.SetEnvironmentVariable("WINHOST_REGISTRY", file);
            try
            {
                var lm = PDRegHelper.RegistryHive.LocalMachine;
                Assert.Equal("grüße", PDRegHelper.ReadRegString(lm, @"SOFTWARE\test", "name"));
                Assert.Equal(Environment.GetEnvironmentVariable("HOME") + "/x", PDRegHelper.ReadRegString(lm, @"Software\Test", "Path"));
                Assert.Equal(42, PDRegHelper.ReadRegistry(lm, @"Software\Test", "Count"));
                Assert.Null(PDRegHelper.ReadRegistry(lm, @"Software\Missing", "Name"));
                Assert.Null(PDRegHelper.ReadRegistry(lm, @"Software\Test", "Missing"));
                Assert.Null(PDRegHelper.ReadRegistry(PDRegHelper.RegistryHive.CurrentUser, @"Software\Test", "Name"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("WINHOST_REGISTRY", previous);
            }
        }

        [Fact]
        public void MachineIdIsProcessorIdInstallDateAndProductIdHash()
        {
            string id = DataStore.CreateUniqueMachineID();
            Assert.Matches("^[0-9A-F]{16}_[0-9]{14}_[0-9a-f]{32}$", id);
            Assert.Equal(id, DataStore.CreateUniqueMachineID());
        }
    }
}
