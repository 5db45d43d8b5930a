// Stand-in for the UnityScript runtime (Boo.Lang.Runtime): the string concatenation that
// UnityScript's + compiled to.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(object lhs, object rhs) => string.Concat(lhs, rhs);
    }
}
