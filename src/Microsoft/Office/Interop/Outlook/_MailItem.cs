/*
 * Describes the part of an Outlook mail item this program uses: its subject, its To line, its
 * attachment and recipient collections, its sent flag and showing it on screen. Each member is
 * found by its dispatch ID, so those numbers must stay as they are.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
  [Guid("00063034-0000-0000-C000-000000000046")]
  [TypeIdentifier]
  [ComImport]
  public interface _MailItem
  {
    [DispId(63509)]
    Attachments Attachments
    {
      [DispId(63509)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    [DispId(55)]
    string Subject
    {
      [DispId(55)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
      [DispId(55)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    /// <summary>
    /// Modal may be left out, and true makes the call wait until the window closes.
    /// </summary>
    [DispId(61606)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Display([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Modal);

    [DispId(63508)]
    Recipients Recipients
    {
      [DispId(63508)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    /// <summary>
    /// The property has no setter, so code can only check whether the item was sent.
    /// </summary>
    [DispId(62466)]
    bool Sent
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(62466)]
      get;
    }

    [DispId(3588)]
    string To
    {
      [DispId(3588)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
      [DispId(3588)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

  }
}
