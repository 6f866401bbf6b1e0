/*
 * Declares a COM event handler delegate, type-equivalent by scope and name, that takes one
 * IDispatch-marshalled object.
 */
using System.Runtime.InteropServices;

namespace SHDocVw
{
    [TypeIdentifier("eab22ac0-30c1-11cf-a7eb-0000c05bae0b", "SHDocVw.DWebBrowserEvents2_PrintTemplateTeardownEventHandler")]
    public delegate void DWebBrowserEvents2_PrintTemplateTeardownEventHandler([InAttribute()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pDisp);

}
