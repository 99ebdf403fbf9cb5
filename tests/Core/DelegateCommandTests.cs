/*
 * Checks that DelegateCommand remembers its last CanExecute answer and raises CanExecuteChanged
 * only when a call returns a different one, and that Execute hands its parameter to the action.
 */
using Syncfusion.UI.Xaml.Core;
using Xunit;

namespace Syncfusion.WinUI.Tests.Core
{
    public class DelegateCommandTests
    {
        [Fact]
        public void CanExecuteRaisesChangedOnlyWhenTheAnswerChanges()
        {
            bool allowed = true;
            object executed = null;
            var command = new DelegateCommand(p => executed = p, p => allowed);
            int raised = 0;
            command.CanExecuteChanged += (s, e) => raised++;

            // The answers run true, false, false, true: the first call raises nothing, and only
            // the two changes raise, giving the count of two.
            Assert.True(command.CanExecute(null));
            allowed = false;
            Assert.False(command.CanExecute(null));
            Assert.False(command.CanExecute(null));
            allowed = true;
            Assert.True(command.CanExecute(null));
            command.Execute("x");

            Assert.Equal(2, raised);
            Assert.Equal("x", executed);
        }
    }
}
