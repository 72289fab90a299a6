// Stand-in for the Boo runtime (Boo.Lang, not served by NuGet): the calls that the scripts compiled
// from Boo make.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
        public static bool ToBool(object value) => value is bool b ? b : value != null;
    }
}
