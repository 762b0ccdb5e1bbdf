// Part of the stand-in for the native video engine (Qualeno.EngineFacade): writes a title into, and reads it
// from, the XML of the project and template files.
using System.Xml.Linq;
using Qualeno.DataSource.TemplateData;

namespace Qualeno.EngineFacade
{
    internal static class TitleXml
    {
        #region Methods
        /// <summary>The title as an XML element</summary>
        internal static XElement Write(XName name, ITitle title)
        {
            Title full = title as Title;
            TitleEx ex = title.TitleEx;
            return new XElement(name,
                new XAttribute("id", title.Id ?? string.Empty),
                new XAttribute("name", title.Name ?? string.Empty),
                new XAttribute("description", title.Description ?? string.Empty),
                new XAttribute("font", title.Font ?? string.Empty),
                new XAttribute("comment", null == full ? string.Empty : full.Comment ?? string.Empty),
                new XAttribute("used", null != full && full.IsUsed),
                new XAttribute("textColor", ex.TextColor),
                new XAttribute("textSize", ex.TextSize),
                new XAttribute("edgeColor", ex.EdgeColor),
                new XAttribute("edgeSize", ex.EdgeSize),
                new XAttribute("shadowColor", ex.ShadowColor),
                new XAttribute("shadowBlur", ex.ShadowBlur),
                new XAttribute("shadowOffsetX", ex.ShadowOffsetX),
                new XAttribute("shadowOffsetY", ex.ShadowOffsetY),
                new XAttribute("bold", ex.IsBold),
                new XAttribute("italic", ex.IsItalic),
                new XAttribute("over", ex.IsOver),
                new XAttribute("unused", ex.TitleUnused),
                new XAttribute("in", ex.InOut.InPoint),
                new XAttribute("out", ex.InOut.OutPoint),
                new XAttribute("inSec", ex.InOutSec.InPoint),
                new XAttribute("outSec", ex.InOutSec.OutPoint));
        }

        /// <summary>A new title from an XML element</summary>
        internal static Title Read(XElement element)
        {
            Title title = new Title();
            Apply(element, title);
            return title;
        }

        /// <summary>Sets the title from the attributes the element has</summary>
        internal static void Apply(XElement element, ITitle title)
        {
            TitleEx ex = title.TitleEx;
            title.Id = Text(element, "id", title.Id);
            title.Name = Text(element, "name", title.Name);
            title.Description = Text(element, "description", title.Description);
            title.Font = Text(element, "font", title.Font);
            Title full = title as Title;
            if (null != full)
            {
                full.Comment = Text(element, "comment", full.Comment);
                full.IsUsed = Flag(element, "used", full.IsUsed);
            }
            ex.TextColor = Number(element, "textColor", ex.TextColor);
            ex.TextSize = Number(element, "textSize", ex.TextSize);
            ex.EdgeColor = Number(element, "edgeColor", ex.EdgeColor);
            ex.EdgeSize = Number(element, "edgeSize", ex.EdgeSize);
            ex.ShadowColor = Number(element, "shadowColor", ex.ShadowColor);
            ex.ShadowBlur = Number(element, "shadowBlur", ex.ShadowBlur);
            ex.ShadowOffsetX = (long)Number(element, "shadowOffsetX", (ulong)ex.ShadowOffsetX);
            ex.ShadowOffsetY = (long)Number(element, "shadowOffsetY", (ulong)ex.ShadowOffsetY);
            ex.IsBold = Flag(element, "bold", ex.IsBold);
            ex.IsItalic = Flag(element, "italic", ex.IsItalic);
            ex.IsOver = Flag(element, "over", ex.IsOver);
            ex.TitleUnused = Flag(element, "unused", ex.TitleUnused);
            ex.InOut.InPoint = Number(element, "in", ex.InOut.InPoint);
            ex.InOut.OutPoint = Number(element, "out", ex.InOut.OutPoint);
            ex.InOutSec.InPoint = Number(element, "inSec", ex.InOutSec.InPoint);
            ex.InOutSec.OutPoint = Number(element, "outSec", ex.InOutSec.OutPoint);
        }

        internal static string Text(XElement element, string name, string fallback)
        {
            XAttribute attribute = element.Attribute(name);
            return null == attribute ? fallback : attribute.Value;
        }

        internal static ulong Number(XElement element, string name, ulong fallback)
        {
            XAttribute attribute = element.Attribute(name);
            if (null == attribute)
            {
                return fallback;
            }
            long signed;
            return long.TryParse(attribute.Value, out signed) ? unchecked((ulong)signed) : ulong.Parse(attribute.Value);
        }

        internal static bool Flag(XElement element, string name, bool fallback)
        {
            XAttribute attribute = element.Attribute(name);
            return null == attribute ? fallback : (bool)attribute;
        }
        #endregion
    }
}
