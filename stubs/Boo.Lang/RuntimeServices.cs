// Stand-in for the UnityScript runtime (Boo.Lang and Boo.Lang.Runtime) that scripts converted from
// UnityScript name. Only what src/ calls: RuntimeServices.op_Addition joins two strings.
namespace Boo.Lang
{
	internal static class Namespace { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
	}
}
