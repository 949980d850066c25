/*
 * Entry point derived from Mastercam.CMCNETApp. Run initializes classVcHookDll with the startup
 * path, shows TorveVia.Form1, then frees the memory, while Init and Close just report success.
 */
using System;
using Mastercam;

namespace PELLEFENNETHook
{
//use "MC_RETURN" instead of "int"
	public class PELLEFEN : Mastercam.CMCNETApp
	{
		public override MC_RETURN Init(int param)
		{
			return MC_RETURN.MC_NOERROR;
		}

		public override MC_RETURN Run(int param)
		{
			int nResult;

			// load Mastercam resource manager dll
			System.Text.StringBuilder strMessage = new System.Text.StringBuilder(1024);
			string fullpath = System.Windows.Forms.Application.StartupPath;
			string errorText;
			try
			{
				//load Mastercam resource file
				nResult = classVcHookDll.vcInit(fullpath, strMessage);
				// A nonzero result shows vcInit's message. A positive one aborts with MC_ERROR,
				// and a negative one carries on.
				if(nResult != 0)
				{
					System.Windows.Forms.MessageBox.Show(strMessage.ToString());
					if(nResult > 0)
					{
						return MC_RETURN.MC_ERROR;
					}
				}

				// The finally calls vcFreeMem whether Form1 returns or throws; a positive vcInit
				// result returns before reaching it.
				try
				{
					new TorveVia.Form1();
				}
				finally
				{
					//free Mastercam resource file memory
					classVcHookDll.vcFreeMem();
				}
			}
			catch(Exception e)
			{
				errorText = string.Format("PELLEFEN Exception - {0}\n{1}", e.Message, e.StackTrace);
				System.Windows.Forms.MessageBox.Show(errorText, "PELLEFEN Exception");
				return MC_RETURN.MC_ERROR;
			}
			return MC_RETURN.MC_NOERROR;
		}

		public override MC_RETURN Close(int param)
		{
			return MC_RETURN.MC_NOERROR;
		}
	} //public class PELLEFEN : Mastercam.CMCNETApp
}
