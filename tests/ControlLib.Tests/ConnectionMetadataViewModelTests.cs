/*
 * Checks that each bound property set raises PropertyChanged with that property's name, in set
 * order.
 */
using System.Collections.Generic;
using Xunit;

namespace ControlLib.Tests
{
    public class ConnectionMetadataViewModelTests
    {
        [Fact]
        public void EachBoundPropertyRaisesItsOwnNameOnEverySet()
        {
            var model = new ConnectionMetadataViewModel();
            var raised = new List<string>();

            // No handler attached yet: a set must not throw.
            model.DatabaseName = "Sales";

            model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            // This is the same value as before, yet a notification is still expected, so the model
            // must not skip unchanged values.
            model.DatabaseName = "Sales";
            model.IsDefault = false;
            model.MegaBytesFree = 512.25;
            model.ServerName = "localhost";
            model.TotalCases = 1200;
            model.CurrentDbSizeMb = 1234.5;
            model.GrowByValue = 0;
            model.GrowByUom = "MB";

            // The sequences are compared in order, so any extra, missing or misnamed notification
            // fails.
            Assert.Equal(new[] { "DatabaseName", "IsDefault", "MegaBytesFree", "ServerName", "TotalCases",
                "CurrentDbSizeMb", "GrowByValue", "GrowByUom" }, raised);
        }
    }
}
