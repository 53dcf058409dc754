using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
  /// <summary>
  /// Embedded interop view of an Outlook attachment, as Attachments.Add returns it. No member is
  /// called, so none is declared.
  /// </summary>
  [TypeIdentifier]
  [Guid("00063007-0000-0000-C000-000000000046")]
  [ComImport]
  public interface Attachment
  {
  }
}
