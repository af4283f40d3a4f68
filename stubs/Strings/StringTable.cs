// Stand-in for the obfuscator's hidden string store. It decodes nothing: every id answers the
// placeholder "s<id>", and the predicates answer so that the code they guard runs.
namespace Localization
{
    public static class StringTable
    {
        public static string Get(int id)
        {
            return "s" + id;
        }

        public static string GetString(int id)
        {
            return Get(id);
        }

        public static string GetText(int id)
        {
            return Get(id);
        }

        /// <summary>
        /// True, except for the two ids whose guarded code runs when the flag is clear
        /// (ScreenRenderer's overlays and list panel).
        /// </summary>
        public static bool IsFlagSet(int id)
        {
            return id != 300 && id != 308;
        }

        public static bool IsValid(int id)
        {
            return true;
        }

        public static bool wDev3Bbdkm(int id)
        {
            return false;
        }
    }
}

namespace GARVEVAN
{
    // The same store under the names Xmlset uses: cmp6 gives the placeholder, Fsod3 hands it back.
    public static class Login
    {
        public static string cmp6(int id)
        {
            return Localization.StringTable.Get(id);
        }

        public static string Fsod3(string text)
        {
            return text;
        }

        public static bool TestData(int id)
        {
            return true;
        }
    }
}
