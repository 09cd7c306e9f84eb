using System;

namespace Borland.Vcl
{
	/// <summary>
	/// The help system as the application sees it (Application.HelpSystem): shows help by
	/// keyword, context or topic in a help file, and passes WinHelp-style commands through Hook.
	/// </summary>
	public interface IHelpSystem
	{
		void ShowHelp([System.Runtime.InteropServices.In()] string HelpString, [System.Runtime.InteropServices.In()] string HelpFileName);
		void ShowContextHelp(int ContextID, [System.Runtime.InteropServices.In()] string HelpFileName);
		void ShowTopicHelp([System.Runtime.InteropServices.In()] string Topic, [System.Runtime.InteropServices.In()] string HelpFileName);
		bool Hook(int Handle, [System.Runtime.InteropServices.In()] string HelpFile, ushort Comand, int Data);
	}
}
