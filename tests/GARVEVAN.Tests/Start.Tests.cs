using System.Threading;
using GARVEVAN;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GARVEVAN.Tests
{
    public class StartTests
    {
        // The program's own start with the shipped settings: the window opens, the settings load,
        // the dongle stand-in finds no dongle, the licence check shows its message and exits, and
        // nothing past it (FirstLoadData) runs.
        [Fact]
        public void StartStopsAtTheLicenceRefusal()
        {
            string caption = null;
            PriviRa.SongData = null;
            Thread thread = new Thread(() =>
            {
                PriviRa game = new PriviRa();
                caption = Terminal.ClosingModals(game.Run);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(60000), "the terminal did not exit");
            Assert.Equal(1600, PriviRa.set.ScreenWidth);
            Assert.Equal("s4260", caption);
            Assert.False(PriviRa.Dongle.Verification());
            Assert.Null(PriviRa.SongData);
        }
    }
}
