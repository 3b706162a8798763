// Stand-in for the Boo language runtime: the two operators that compiled scripts call.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool EqualityOperator(object a, object b) => Equals(a, b);
        public static string op_Addition(object a, object b) => string.Concat(a, b);
    }
}
