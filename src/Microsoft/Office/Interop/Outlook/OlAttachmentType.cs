/*
 * Lists Outlook's attachment kinds with the numbers its type library uses, so these values must
 * not be renumbered.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
  [Serializable]
  [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlAttachmentType")]
  public enum OlAttachmentType
  {
    olByValue = 1,
    olByReference = 4,
    olEmbeddeditem = 5,
    olOLE = 6
  }
}
