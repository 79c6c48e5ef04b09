using TALDANEX.TALDANEXClient.ClientStorage;
using Xunit;

namespace ProductiveClip.Tests
{
    /// <summary>
    /// The machine ID, which the library builds from the registry and WMI.
    /// </summary>
    [Collection("Host")]
    public class WindowsHostTests
    {
        [Fact]
        public void MachineIdIsProcessorIdInstallDateAndProductIdHash()
        {
            string id = DataStore.CreateUniqueMachineID();
            Assert.Matches("^[0-9A-F]{16}_[0-9]{14}_[0-9a-f]{32}$", id);
            Assert.Equal(id, DataStore.CreateUniqueMachineID());
        }
    }
}
