// Stand-in for UnityScript's runtime (UnityScript.Lang.Array), as House Rush's scripts call it.
namespace UnityScript.Lang
{
	public class Array
	{
		object[] items;

		public Array(params object[] items)
		{
			this.items = items;
		}

		public System.Array ToBuiltin(System.Type type)
		{
			System.Array builtin = System.Array.CreateInstance(type, items.Length);
			items.CopyTo(builtin, 0);
			return builtin;
		}
	}
}
