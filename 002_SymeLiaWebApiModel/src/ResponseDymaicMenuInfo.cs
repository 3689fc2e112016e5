/*
 * Holds the server's dynamic menu version and button list, and renders the buttons as a customUI
 * menu XML fragment for Excel or WPS; DymaicButtonInfo describes one button.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SymeLia.WebApi.Model
{
    public class ResponseDymaicMenuInfo
    {
        public ResponseDymaicMenuInfo()
        {
            // Starting with an empty list lets the render methods run on a fresh instance, which
            // then yields only the opening and closing menu tags.
            DymaicButtonInfos = new List<DymaicButtonInfo>();
        }
        public bool HasUpdate { get; set; }
        public string CurrentServerDymaicMenuVersion { get; set; }
        public List<DymaicButtonInfo> DymaicButtonInfos { get; set; }
        public string ToExcelXmlStringModel()
        {
            var strBuilder = new StringBuilder();
            strBuilder.AppendLine(@"<menu xmlns=""http://schemas.microsoft.com/office/2006/01/customui"">");
            foreach (var dymaicButton in DymaicButtonInfos)
            {
                // Each button id is eh plus a new Guid, so ids differ on every call; every button
                // calls back getOpenLink and carries its Tag.
                strBuilder.AppendLine(string.Format(@"<button id=""{0}"" onAction=""getOpenLink"" label=""{1}"" imageMso=""{2}"" tag=""{3}"" />", "eh" + Guid.NewGuid().ToString(),dymaicButton.Label,dymaicButton.imageMso,dymaicButton.Tag));
            }
            strBuilder.AppendLine("</menu>");

            return strBuilder.ToString();
        }

        public string ToWpsXmlStringModel()
        {
            var strBuilder = new StringBuilder();
            strBuilder.AppendLine(@"<menu xmlns=""http://schemas.microsoft.com/office/2006/01/customui"">");
            foreach (var dymaicButton in DymaicButtonInfos)
            {
                // The WPS form drops imageMso and asks for images through the getImage callback,
                // so the tag moves to placeholder {2}.
                strBuilder.AppendLine(string.Format(@"<button id=""{0}"" onAction=""getOpenLink"" label=""{1}"" getImage=""getImage"" tag=""{2}"" />", "eh" + Guid.NewGuid().ToString(), dymaicButton.Label, dymaicButton.Tag));
            }
            strBuilder.AppendLine("</menu>");

            return strBuilder.ToString();
        }

    }

    public class DymaicButtonInfo
    {
        public string Tag { get; set; }
        public string Label { get; set; }
        public string imageMso { get; set; }

        public object Clone()
        {
            // MemberwiseClone gives a shallow copy; since all three properties are strings,
            // changing the copy's properties leaves the original untouched.
            return this.MemberwiseClone();
        }
    }
}
