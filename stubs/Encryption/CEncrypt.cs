// Stand-in for the hardware key (dongle) library: no key is ever found, so nothing is written.
namespace Encryption
{
    public class CEncrypt
    {
        public string strDogName;
        public string m_strManagerPassword;
        public string m_strUserPassWord;

        public bool DogCheck()
        {
            return false;
        }

        public bool WriteSecretInfo(int a, int b, int c, byte[] data)
        {
            return false;
        }
    }
}
