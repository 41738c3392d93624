/*
 * Holds what parsing one command-line switch found: whether it appeared, its minus form, its
 * trailing strings and a character index.
 */
using System.Collections;

namespace SevenZip.CommandLineParser
{
	public class SwitchResult
	{
		public bool ThereIs;

		public bool WithMinus;

		public ArrayList PostStrings = new ArrayList();

		public int PostCharIndex;

		public SwitchResult()
		{
			this.ThereIs = false;
		}
	}
}
