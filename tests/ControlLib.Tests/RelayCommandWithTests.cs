/*
 * Checks that RelayCommandWith hands the Execute argument straight to its action and reports
 * CanExecute true even for a null parameter.
 */
using ControlLib.Commands;
using Xunit;

namespace ControlLib.Tests
{
    public class RelayCommandWithTests
    {
        [Fact]
        public void ExecuteRunsTheActionWithItsParameterAndCanAlwaysExecute()
        {
            object received = null;
            var command = new RelayCommandWith(arg => received = arg);

            command.Execute(7);

            Assert.Equal(7, received);
            Assert.True(command.CanExecute(null));
        }
    }
}
