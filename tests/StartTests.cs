/*
 * Checks through the shared app fixture that, after start-up, the registration and SIM labels
 * report a found device and Connect becomes enabled.
 */
using Xunit;

namespace ConnectionMgr.Tests
{
    [Collection("app")]
    public class StartTests
    {
        private readonly AppFixture m_app;

        public StartTests(AppFixture app)
        {
            m_app = app;
        }

        [Fact]
        public void StartFindsDeviceAndShowsRegistration()
        {
            Assert.Equal("Registered", m_app.Text("lcregStatus"));
            Assert.Equal("SIM inserted", m_app.Text("lUsimStatus"));
            // The Enabled read is handed to WaitFor as a delegate.
            AppFixture.WaitFor(() => m_app.Ui(() => m_app.Field<System.Windows.Forms.Button>("bConnect").Enabled));
            Assert.Equal("Connect", m_app.Text("bConnect"));
        }
    }
}
