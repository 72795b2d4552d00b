// Plain stand-in for the Boo runtime, written from the scripts' calls: RuntimeServices.NormalizeArrayIndex.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static int NormalizeArrayIndex(System.Array array, int index) { return index < 0 ? index + array.Length : index; }
	}
}
