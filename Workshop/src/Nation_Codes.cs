/*
 * Maps the one-byte nation codes a tachograph records to their alphabetic codes through a fixed
 * list and a lookup by number.
 */
using System.Collections.Generic;

namespace Workshop
{
    /// <summary>
    /// A nation as the tachograph records it: the numeric code and its alphabetic code.
    /// </summary>
    public class TNation_Code
    {
        /// <summary>
        /// NationNumeric is a public field, not a property, so tools that work through properties,
        /// such as WinForms data binding, see only NationAlpha.
        /// </summary>
        public byte NationNumeric;
        public string NationAlpha { get; set; }

        public TNation_Code(byte NationNumeric, string NationAlpha)
        {
            this.NationNumeric = NationNumeric;
            this.NationAlpha = NationAlpha;
        }
    }

    /// <summary>
    /// The nation code table of the EU tachograph regulation (NationNumeric and NationAlpha).
    /// </summary>
    public static class Nation_Codes
    {
        /// <summary>
        /// Entries run in ascending numeric order from 0x00 to 0x37, then jump to 0xFD to 0xFF;
        /// codes in the gap, such as 0x40, have no entry. Code 0x00 maps to two spaces rather than
        /// an empty string. The list is public and can be changed at run time, and every lookup
        /// reads its current contents.
        /// </summary>
        public static List<TNation_Code> Codes = new List<TNation_Code>
        {
            new TNation_Code(0x00, "  "),
            new TNation_Code(0x01, "A"),
            new TNation_Code(0x02, "AL"),
            new TNation_Code(0x03, "AND"),
            new TNation_Code(0x04, "ARM"),
            new TNation_Code(0x05, "AZ"),
            new TNation_Code(0x06, "B"),
            new TNation_Code(0x07, "BG"),
            new TNation_Code(0x08, "BIH"),
            new TNation_Code(0x09, "BY"),
            new TNation_Code(0x0A, "CH"),
            new TNation_Code(0x0B, "CY"),
            new TNation_Code(0x0C, "CZ"),
            new TNation_Code(0x0D, "D"),
            new TNation_Code(0x0E, "DK"),
            new TNation_Code(0x0F, "E"),
            new TNation_Code(0x10, "EST"),
            new TNation_Code(0x11, "F"),
            new TNation_Code(0x12, "FIN"),
            new TNation_Code(0x13, "FL"),
            new TNation_Code(0x14, "FR"),
            new TNation_Code(0x15, "UK"),
            new TNation_Code(0x16, "GE"),
            new TNation_Code(0x17, "GR"),
            new TNation_Code(0x18, "H"),
            new TNation_Code(0x19, "HR"),
            new TNation_Code(0x1A, "I"),
            new TNation_Code(0x1B, "IRL"),
            new TNation_Code(0x1C, "IS"),
            new TNation_Code(0x1D, "KZ"),
            new TNation_Code(0x1E, "L"),
            new TNation_Code(0x1F, "LT"),
            new TNation_Code(0x20, "LV"),
            new TNation_Code(0x21, "M"),
            new TNation_Code(0x22, "MC"),
            new TNation_Code(0x23, "MD"),
            new TNation_Code(0x24, "MK"),
            new TNation_Code(0x25, "N"),
            new TNation_Code(0x26, "NL"),
            new TNation_Code(0x27, "P"),
            new TNation_Code(0x28, "PL"),
            new TNation_Code(0x29, "RO"),
            new TNation_Code(0x2A, "RSM"),
            new TNation_Code(0x2B, "RUS"),
            new TNation_Code(0x2C, "S"),
            new TNation_Code(0x2D, "SK"),
            new TNation_Code(0x2E, "SLO"),
            new TNation_Code(0x2F, "TM"),
            new TNation_Code(0x30, "TR"),
            new TNation_Code(0x31, "UA"),
            new TNation_Code(0x32, "V"),
            new TNation_Code(0x33, "YU"),
            new TNation_Code(0x34, "MNE"),
            new TNation_Code(0x35, "SRB"),
            new TNation_Code(0x36, "UZ"),
            new TNation_Code(0x37, "TJ"),
            new TNation_Code(0xFD, "EC"),
            new TNation_Code(0xFE, "EUR"),
            new TNation_Code(0xFF, "WLD")
        };

        /// <summary>
        /// Returns the entry for a numeric code, or null when the table does not hold it.
        /// </summary>
        public static TNation_Code Get_Nation(byte NationNumeric)
        {
            // Find scans the list in order and returns the first match, or null when nothing
            // matches: Get_Nation(0x2B) gives the entry "RUS", while Get_Nation(0x40) gives null,
            // so callers must check before reading NationAlpha.
            return Codes.Find(x => x.NationNumeric == NationNumeric);
        }
    }
}
