// Stand-in for DevExpress.XtraEditors.Mask: an editor's input mask. A regular-expression mask is matched against the
// whole text; an editor keeps no text that does not match it.
using System.Text.RegularExpressions;

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType
    {
        None,
        RegEx,
        Numeric,
        DateTime
    }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }

        public string EditMask { get; set; } = "";

        public bool UseMaskAsDisplayFormat { get; set; }

        public bool SaveLiteral { get; set; } = true;

        public bool ShowPlaceHolders { get; set; } = true;

        public bool IgnoreMaskBlank { get; set; } = true;

        /// <summary>
        /// Whether the text may stand in the editor: an empty text, or any text when there is no regular-expression mask.
        /// </summary>
        public bool IsMatch(string text)
        {
            return MaskType != MaskType.RegEx || string.IsNullOrEmpty(text)
                || Regex.IsMatch(text, "^(?:" + EditMask + ")$");
        }
    }
}
