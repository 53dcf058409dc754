/*
 * Declares Outlook's attachment collection as an embedded COM interface that exposes only Add and
 * names Item as its default member.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace Microsoft.Office.Interop.Outlook
{
  [TypeIdentifier]
  [Guid("0006303C-0000-0000-C000-000000000046")]
  [DefaultMember("Item")]
  [ComImport]
  public interface Attachments : IEnumerable
  {
    /// <summary>
    /// Source is required, while Type, Position and DisplayName may be left out; all four travel as
    /// VARIANTs.
    /// </summary>
    [DispId(101)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    Attachment Add([In] [MarshalAs(UnmanagedType.Struct)] object Source, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Type, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Position, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object DisplayName);
  }
}
