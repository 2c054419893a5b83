/*
 * An empty public class; its constructor takes nothing and does nothing.
 */
namespace LorraVex
{
	public class PlatformClass1
	{
		public PlatformClass1()
		{
		}
	}
}
