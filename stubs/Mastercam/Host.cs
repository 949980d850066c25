// Mastercam stand-in: the host program. It does Mastercam's part and no more:
// it opens a part file, loads a NET-Hook add-in assembly, creates its CMCNETApp
// and calls Init, Run and Close.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Mastercam
{
	public static class Host
	{
		[DllImport("mcpart")]
		static extern int mcOpenPart(string path);

		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: Mastercam.exe PART [ADDIN]");
				return 2;
			}
			string addin = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PELLEFEN.dll");
			return (int)RunAddIn(args[0], addin);
		}

		public static MC_RETURN RunAddIn(string part, string addin)
		{
			if (mcOpenPart(Path.GetFullPath(part)) == 0)
			{
				Console.Error.WriteLine("Can't open part " + part);
				return MC_RETURN.MC_ERROR;
			}
			foreach (Type type in Assembly.LoadFrom(addin).GetTypes())
			{
				if (type.IsSubclassOf(typeof(CMCNETApp)) && !type.IsAbstract)
				{
					CMCNETApp app = (CMCNETApp)Activator.CreateInstance(type);
					MC_RETURN result = app.Init(0);
					if (result == MC_RETURN.MC_NOERROR)
						result = app.Run(0);
					app.Close(0);
					return result;
				}
			}
			Console.Error.WriteLine("No NET-Hook application in " + addin);
			return MC_RETURN.MC_ERROR;
		}
	}
}
