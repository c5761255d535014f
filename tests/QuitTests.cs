/*
 * Checks that Quit in the tray menu disposes the main form, sets the static quit flag, leaves
 * bgwPollStatus idle and turns the polling timer off. The class has its own fixture, so no other
 * class uses the program after it quits.
 */
using System.ComponentModel;
using Xunit;

namespace ConnectionMgr.Tests
{
    /// <summary>Quitting ends the program: it runs on a program of its own</summary>
    public class QuitTests : IClassFixture<AppFixture>
    {
        private readonly AppFixture m_app;

        public QuitTests(AppFixture app)
        {
            m_app = app;
        }

        [Fact]
        public void TrayQuitClosesTheWindowAndStopsTheWorkers()
        {
            m_app.Click("tsmiQuit");
            AppFixture.WaitFor(() => m_app.Form.IsDisposed);
            Assert.True(MainForm.m_quitApplication);
            Assert.False(m_app.Field<BackgroundWorker>("bgwPollStatus").IsBusy);
            Assert.False(m_app.Field<System.Windows.Forms.Timer>("tPollingTimer").Enabled);
        }
    }
}
