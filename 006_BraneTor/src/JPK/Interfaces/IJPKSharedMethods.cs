/*
 * A single-method contract whose DocumentsFill takes no input and returns nothing.
 */
using BraneTor.Okna;

namespace BraneTor.JPK.Interfaces
{
	public interface IJPKSharedMethods
	{
		void DocumentsFill();
	}
}
