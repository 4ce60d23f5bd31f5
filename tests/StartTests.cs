/*
 * Checks that opening the main form starts a search by itself, lists all five devices in order,
 * and re-enables the search button.
 */
using Xunit;

namespace NCOM_CONFIG.Tests
{
    public class StartTests
    {
        [Fact]
        public void ShowingTheFormSearchesByItselfAndEnablesSearchAgain()
        {
            using (var app = new App())
            {
                Assert.Equal(new[] { "Line-A", "Can-B", "Air-C", "Air-E", "Far-D" }, app.Devices.ConvertAll(d => d.Name));
                Assert.True(app.Enabled("button_search"));
            }
        }
    }
}
