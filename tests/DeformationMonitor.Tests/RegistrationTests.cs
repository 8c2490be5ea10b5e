using Encryption;
using Xunit;

namespace DeformationMonitor.Tests
{
    public class RegistrationTests
    {
        // The stand-in finds no hardware key, so the dialog shows no key ID.
        [Fact]
        public void FrmRegShowsNoKey()
        {
            using (frmReg f = new frmReg())
            {
                f.Show();
                Assert.Equal("Invalid", f.Controls["lbDogID"].Text);
                Assert.Equal(Checking.GetStatus(), f.Controls["lbInfo"].Text);
            }
        }
    }
}
