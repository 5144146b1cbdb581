using Xunit;

namespace LORDETRA.Tests
{
    public class LicensingTests
    {
        [Fact]
        public void CodeThatUnlockCodeOKRefusesEnablesNothing()
        {
            // An empty code is refused by UnlockCodeOK before the drive serial number (kernel32, not under Mono) is read.
            // A refused code never reaches SetValues, so nothing is written to the licence file.
            modMain.ClearFeatures();
            bool enabled = true;
            var shown = Dialogs.Dismissing(() => enabled = new Licensing().EnableSoftware("", 820250101, true));
            Assert.False(enabled);
            Assert.Empty(shown);
            Assert.False(modMain.IsFull());
            Assert.False(modMain.HasPlanner());
            Assert.False(modMain.HasPlus());
        }
    }
}
