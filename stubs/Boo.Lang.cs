// Stand-in of Boo.Lang's runtime, which no registry serves here: only the one member that buy.cs.cs calls.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Boo's + with a string on the left: the string joined with the value.
        public static string op_Addition(object lhs, object rhs)
        {
            return "" + lhs + rhs;
        }
    }
}
