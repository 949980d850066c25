// Mastercam stand-in: the NET-Hook API that an add-in compiles against.
// Mastercam itself can't be had; this holds only what the PELLEFEN add-in uses.
namespace Mastercam
{
	public enum MC_RETURN
	{
		MC_NOERROR = 0,
		MC_ERROR = 1
	}

	public abstract class CMCNETApp
	{
		public abstract MC_RETURN Init(int param);
		public abstract MC_RETURN Run(int param);
		public abstract MC_RETURN Close(int param);
	}
}
