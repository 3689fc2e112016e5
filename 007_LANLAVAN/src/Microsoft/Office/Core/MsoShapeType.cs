/*
 * Office shape type codes that mirror the COM enumeration, so a value read from a shape can be
 * compared directly against these members.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Core
{
    public enum MsoShapeType
    {
        /// <summary>
        /// Mixed is set to -2, outside the positive run that follows.
        /// </summary>
        msoShapeTypeMixed = -2,
        /// <summary>
        /// Numbering restarts at 1 here. Each later member takes the next integer, so msoCallout is
        /// 2 and msoContentApp is 27. Inserting or reordering members would shift every later
        /// value.
        /// </summary>
        msoAutoShape = 1,
        msoCallout,
        msoChart,
        msoComment,
        msoFreeform,
        msoGroup,
        msoEmbeddedOLEObject,
        msoFormControl,
        msoLine,
        msoLinkedOLEObject,
        msoLinkedPicture,
        msoOLEControlObject,
        msoPicture,
        msoPlaceholder,
        msoTextEffect,
        msoMedia,
        msoTextBox,
        msoScriptAnchor,
        msoTable,
        msoCanvas,
        msoDiagram,
        msoInk,
        msoInkComment,
        msoSmartArt,
        msoSlicer,
        msoWebVideo,
        msoContentApp
    }
}
