/*
 * Local copies of two Office core enumerations whose integer values cross COM to Office, so each
 * value has to equal Office's own.
 */
namespace Microsoft.Office.Core
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    /// <summary>
    /// Values run 1 to 0x1b (27) without gaps; hex and decimal literals are mixed, so msoTextBox at
    /// 0x11 is 17, right after msoMedia at 16.
    /// </summary>
    public enum MsoShapeType
    {
        msoShapeTypeMixed = -2,
        msoAutoShape = 1,
        msoCallout = 2,
        msoChart = 3,
        msoComment = 4,
        msoFreeform = 5,
        msoGroup = 6,
        msoEmbeddedOLEObject = 7,
        msoFormControl = 8,
        msoLine = 9,
        msoLinkedOLEObject = 10,
        msoLinkedPicture = 11,
        msoOLEControlObject = 12,
        msoPicture = 13,
        msoPlaceholder = 14,
        msoTextEffect = 15,
        msoMedia = 16,
        msoTextBox = 0x11,
        msoScriptAnchor = 0x12,
        msoTable = 0x13,
        msoCanvas = 20,
        msoDiagram = 0x15,
        msoInk = 0x16,
        msoInkComment = 0x17,
        msoSmartArt = 0x18,
        msoSlicer = 0x19,
        msoWebVideo = 0x1a,
        msoContentApp = 0x1b
    }

    public enum MsoTriState
    {
        /// <summary>
        /// True is -1 (all bits set), not 1; msoCTrue holds 1, so comparing against 1 does not
        /// match msoTrue.
        /// </summary>
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1,
        msoTriStateToggle = -3,
        msoTriStateMixed = -2
    }
}
