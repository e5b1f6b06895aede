/*
 * Extension methods formatting colors as lowercase "#rrggbbaa" strings; Color is first converted
 * to Color32 bytes.
 */
using UnityEngine;


namespace Velvero
{
    public static class HtmlColorExtensions
    {
        public static string toHtmlColor(this Color32 self)
        {
            return string.Format("#{0:x02}{1:x02}{2:x02}{3:x02}", self.r, self.g, self.b, self.a);
        }

        public static string toHtmlColor(this Color self)
        {
            Color32 c = self;
            return string.Format("#{0:x02}{1:x02}{2:x02}{3:x02}", c.r, c.g, c.b, c.a);
        }

        //! convert colorcode to html color code ( string type )
        public static string toHtmlColor(this int self)
        {
            // Reads 0xRRGGBB, ignores the top byte and forces alpha ff: 0x336699 gives
            // "#336699ff".
            return string.Format("#{0:x02}{1:x02}{2:x02}ff", (self & 0x00ff0000) >> 16, (self & 0x0000ff00) >> 8, (self & 0x000000ff) >> 0);
        }

        //! convert colorcode to html color code ( string type )
        public static string toHtmlColor(this uint self)
        {
            // Reads 0xAARRGGBB and writes alpha last: 0x80FF0000 gives "#ff000080".
            return string.Format("#{0:x02}{1:x02}{2:x02}{3:x02}", (self & 0x00ff0000) >> 16, (self & 0x0000ff00) >> 8, (self & 0x000000ff) >> 0, (self & 0xff000000) >> 24);
        }
    }
}
