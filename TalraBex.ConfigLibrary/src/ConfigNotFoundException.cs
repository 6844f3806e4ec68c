/*
 * Exception type that adds only a message-taking constructor to Exception.
 */
using System;

namespace TalraBex.ConfigLibrary
{
	public class ConfigNotFoundException : Exception
	{
		public ConfigNotFoundException(string xiMessage)
			: base(xiMessage)
		{
		}
	}
}
