// Stand-in for the hardware key (dongle) library: no key is ever found, so nothing passes.
using System.Text;

namespace Encryption
{
    public static class Checking
    {
        // -1: no key found.
        public static int GetDogID()
        {
            return -1;
        }

        public static string GetStatus()
        {
            return "未检出硬件狗";
        }

        // No key, so no registration code is accepted.
        public static bool VerifyCRC(string code)
        {
            return false;
        }

        public static byte[] String2Bytes(string s)
        {
            return Encoding.ASCII.GetBytes(s);
        }
    }
}
