// Stand-in for the Microsoft Word interop assembly (Microsoft.Office.Interop.Word, Word itself is
// not available here): only the members cProtocolCalibrationFile uses. Text lives in plain strings;
// Find.Execute replaces every occurrence in the text it belongs to.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveOptions { wdDoNotSaveChanges = 0, wdSaveChanges = -1, wdPromptToSaveChanges = -2 }

    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }

    public class Range
    {
        public string Text = "";
        public Find Find => new Find(this);
    }

    public class Selection : Range
    {
    }

    public class Find
    {
        private readonly Range range;

        public Find(Range range)
        {
            this.range = range;
        }

        public void ClearFormatting()
        {
        }

        public bool Execute(object FindText = null, object ReplaceWith = null, object Replace = null)
        {
            string find = FindText as string;
            if (string.IsNullOrEmpty(find) || !range.Text.Contains(find))
                return false;
            if (Replace is WdReplace mode && mode != WdReplace.wdReplaceNone)
                range.Text = range.Text.Replace(find, ReplaceWith as string ?? "");
            return true;
        }
    }

    public class TextFrame
    {
        public Range TextRange = new Range();
    }

    public class Shape
    {
        public string Name = "";
        public TextFrame TextFrame = new TextFrame();
        public List<Shape> CanvasItems = new List<Shape>();
    }

    public class Document
    {
        public List<Shape> Shapes = new List<Shape>();
    }

    public class Application
    {
        public Selection Selection = new Selection();
    }
}
