// Stand-in for the hardware key library's hidden-string decoder: it decodes nothing.
namespace CoordSetCE
{
    public static class rand
    {
        public static string Decrypt(string s, int key)
        {
            return string.Empty;
        }
    }
}
