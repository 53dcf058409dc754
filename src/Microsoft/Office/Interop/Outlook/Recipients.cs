/*
 * Declares Outlook's recipient collection as an embedded COM interface with one call.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
  [TypeIdentifier]
  [Guid("0006303B-0000-0000-C000-000000000046")]
  [DefaultMember("Item")]
  [ComImport]
  public interface Recipients : IEnumerable
  {
    /// <summary>
    /// Asks Outlook to resolve every recipient, and true means all of them resolved.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(126)]
    bool ResolveAll();
  }
}
