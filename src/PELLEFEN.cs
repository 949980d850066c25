/*
 * Exposes functions of the native PellefenSupport.dll to managed code as static P/Invoke
 * declarations; the class keeps no fields, so any state shared between calls lives on the native
 * side. Text goes in as string parameters and comes back through caller-allocated StringBuilder
 * buffers, most of them paired with a maxlen argument, while numeric settings cross as plain
 * 32-bit ints. No CharSet is given, so strings are marshalled as ANSI, and the default Winapi
 * calling convention applies.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;


/// <summary>
/// Every member is static extern, so the class is used without an instance. The DLL is loaded on
/// the first call to any member: if it is not found, that call throws DllNotFoundException, and a
/// missing export throws EntryPointNotFoundException.
/// </summary>
public class       classVcHookDll
{
	/// <summary>
	/// The int array is blittable, so it is pinned and passed as a pointer to its first element,
	/// and native writes into it are visible afterwards. buf has no length argument, so the caller
	/// must give it enough Capacity before the call. The text is copied back up to the first null
	/// character.
	/// </summary>
	[DllImport("PellefenSupport.dll")]
  public static extern int vcOutputProjectFiles (int [] selected, StringBuilder buf);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcRun ();
  /// <summary>
  /// StartupPath reaches native code as a null-terminated ANSI copy that exists only for the call.
  /// buf has no length argument either, so the Capacity rule above applies here too.
  /// </summary>
  [DllImport("PellefenSupport.dll")]
  public static extern int vcInit (string StartupPath, StringBuilder buf);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcFini ();
  /// <summary>
  /// Same buffer rule as vcInit: outbuf must already have enough Capacity, because its size is not
  /// passed.
  /// </summary>
  [DllImport("PellefenSupport.dll")]
  public static extern int vcGetNativeText (string inbuf, StringBuilder outbuf);
  /// <summary>
  /// Flags cross as int rather than bool, so callers compare against zero themselves. For example,
  /// a return of 1 read as value != 0 gives true.
  /// </summary>
  [DllImport("PellefenSupport.dll")]
  public static extern int vcGetVerifyNCI ();
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetVerifyNCI (int ival);
  [DllImport("PellefenSupport.dll")]
  public static extern int vcGetAllOps ();
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetAllOps (int ival);
  [DllImport("PellefenSupport.dll")]
  public static extern int vcGetOpsInSingleSetup ();
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetOpsInSingleSetup (int ival);
  /// <summary>
  /// Pattern for every Get method that takes (buf, maxlen): create the StringBuilder with Capacity
  /// at least maxlen, for example new StringBuilder(260) with maxlen 260. The marshaller allocates
  /// only Capacity + 1 native characters, so a larger maxlen lets native writes run past that
  /// buffer.
  /// </summary>
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetWorkDir (StringBuilder buf, int maxlen);
  /// <summary>
  /// Set methods that take string pass a temporary ANSI copy. Characters that cannot be represented
  /// in the system code page are replaced during conversion.
  /// </summary>
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetWorkDir (string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetFilename (StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetFilename (string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetProjectTemplate (StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetProjectTemplate (string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern int vcGetRetainSetups ();
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetRetainSetups (int ival);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetSetupTemplate (StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetSetupTemplate (string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetStkStlFil (StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetStkStlFil (string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetPrtStlFil (StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetPrtStlFil (string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetFxtStlFil (StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetFxtStlFil (string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetStkDeltaX (StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetStkDeltaX (string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetStkDeltaY (StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetStkDeltaY (string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetStkDeltaZ (StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetStkDeltaZ (string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern int vcGetAppMPZero ();
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetAppMPZero (int ival);
  [DllImport("PellefenSupport.dll")]
  public static extern int vcGetUseRefLib ();
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetUseRefLib (int ival);
  [DllImport("PellefenSupport.dll")]
  public static extern int vcGetUseRefViw ();
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetUseRefViw (int ival);
  /// <summary>
  /// Returns an int as well as filling buf, and init_flg is an int. The same Capacity and maxlen
  /// rule applies to buf.
  /// </summary>
  [DllImport("PellefenSupport.dll")]
  public static extern int vcGetNextMachineGroup(StringBuilder buf, int maxlen, int init_flg);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetOperationIndex (int ival);
  [DllImport("PellefenSupport.dll")]
  public static extern int  vcInitComponentList();
  /// <summary>
  /// idx is passed through unchanged, and no range check happens on the managed side.
  /// </summary>
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetComponent(int idx, StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern int vcGetNumAttachComponents();
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetAttachComponent(int idx, StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern int vcInitProgramZeroToList();
  /// <summary>
  /// Returns an int in addition to writing buf, so both results are available to the caller.
  /// </summary>
  [DllImport("PellefenSupport.dll")]
  public static extern int vcGetProgramZeroToItem(int idx, StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcFreeMem();

  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetOutputNCP (int ival);
  [DllImport("PellefenSupport.dll")]
  public static extern int vcGetRunType ();
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetRunType (int ival);
  [DllImport("PellefenSupport.dll")]
  public static extern int vcGetCutMode ();
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetCutMode (int ival);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetAttachName(StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetAttachName(string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetTableName(StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetTableName(string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetRegisterNum(StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetRegisterNum(string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetProgramZeroFrom(StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetProgramZeroFrom(string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetProgramZeroTo(StringBuilder buf, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetProgramZeroTo(string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcSetNumNCPrograms(int n);
  /// <summary>
  /// buf is converted for this call only, so the managed string is not retained by the marshaller
  /// after the call returns.
  /// </summary>
  [DllImport("PellefenSupport.dll")]
  public static extern void vcStoreNCProgram(int i, string buf);
  [DllImport("PellefenSupport.dll")]
  public static extern int vcGetNumNCPrograms();
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetNCProgram(int i, StringBuilder sb, int maxlen);
  /// <summary>
  /// Takes an ANSI string and returns an int, with no buffer involved.
  /// </summary>
  [DllImport("PellefenSupport.dll")]
  public static extern int vcGetenvInt(string buf);
  /// <summary>
  /// Returns an int and fills sb. As with the other Get methods, sb's Capacity must cover maxlen.
  /// </summary>
  [DllImport("PellefenSupport.dll")]
  public static extern int vcBrowseModelCsys(StringBuilder sb, int maxlen);
  [DllImport("PellefenSupport.dll")]
  public static extern void vcClearModelCsys();
  [DllImport("PellefenSupport.dll")]
  public static extern void vcGetModelCsys(StringBuilder sb, int maxlen);
}
